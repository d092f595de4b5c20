/*
 * Drives the console's Backup and Recovery tabs through ConsoleDriver. Controls are set by their
 * field names and handlers are invoked by method name, then the tests check the requests that
 * c.Agent recorded and the message box texts the driver kept. The backup tests fill the backup
 * form and press backup, and they also read one dataset's task history once the job poll has
 * filled the grid. The recovery tests cover restores from local, Amazon S3 and FTP backups, the
 * dataset grid's restore column, and retention updates, including the error shown when the agent
 * has stopped.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BelriVan;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, which these need because each
    /// ConsoleDriver sets the static Program.workingfolder and resets console statics.
    /// </summary>
    [Collection("console")]
    public class ConsoleBackupTests
    {
        [Fact]
        public void BackupNowSendsTheWholeScheduleAndShowsTheRefusal()
        {
            new ConsoleDriver().Run(c =>
            {
                c.Control<ComboBox>("cbAgents").SelectedIndex = 1;
                c.Control<ComboBox>("cbDataSets").SelectedIndex = 1;
                c.Control<TextBox>("txdefaultlocal").Text = @"D:\Backups";
                c.Control<RadioButton>("rbincrbackup").Checked = true;
                c.Control<CheckBox>("rdreplicate").Checked = true;
                c.Control<ComboBox>("cbcloud").SelectedItem = "Amazon S3";
                c.Control<CheckBox>("cbdeletelocalbackup").Checked = true;
                // The console still ends in the licence refusal, but the schedule-create request
                // is recorded, so both the shown text and the sent XML can be checked.
                c.Call("button1_Click_1");

                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                // Requests pairs each message ID with its XML body, and Last takes the newest
                // request of this kind.
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_sched_create).Value;
                Assert.Equal("DS-DOCS", new RX_sched(request).GetAttribute(RX_sched.AttributeKey.dataset_id.ToString()));
                // Each sched_param element becomes one dictionary entry, and ToDictionary throws
                // on a repeated param_key, so this also requires each key to be sent once.
                var parameters = RX_sched_param.fromXml2List(request).ToDictionary(p => p.GetAttribute("param_key"), p => p.GetAttribute("param_value"));
                Assert.Equal(@"D:\Backups", parameters["PARAM_NAME_DESTDIR"]);
                // Cloud type, replication type and backup flag are sent as numeric strings, and
                // the expected ones follow from the choices made above.
                Assert.Equal("1", parameters["PARAM_NAME_CLOUDTYPE"]);
                Assert.Equal("3", parameters["PARAM_NAME_REPLICATYPE"]);
                Assert.Equal("2", parameters["PARAM_NAME_BACKUPFLAG"]);

                // Clearing the folder and clicking again must show the missing-folder text instead
                // of sending.
                c.Control<TextBox>("txdefaultlocal").Text = "";
                c.Call("button1_Click_1");
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetText("A folder must be selected to continue")));
            });
        }

        [Fact]
        public void TaskHistoryShowsThePolledTasksOfTheChosenDataset()
        {
            new ConsoleDriver().Run(c =>
            {
                // Jobs are filled by a poll rather than at start, so the test waits up to 40
                // seconds for the 3 expected rows before the history is read.
                Assert.True(c.WaitFor(() => c.Control<DataGridView>("gvtasks").Rows.Count == 3, 40));
                c.Control<ComboBox>("cbAgents").SelectedIndex = 1;
                c.Control<ComboBox>("cbDataSets").SelectedIndex = 1;
                var history = c.Control<DataGridView>("gvtaskhistory");
                // Exactly two history rows are expected, in this order, for the chosen dataset.
                Assert.Equal(new[] { "Backup", "Completed" }, history.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["BackupTaskState"].Value));
            });
        }
    }
}

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleRecoveryTests
    {
        /// <summary>
        /// Sets the four Recovery selections in order. The agent index is passed in, the dataset
        /// and local backup are both index 1, and the location is an item text such as "Local
        /// Backup".
        /// </summary>
        private static void Choose(ConsoleDriver c, int agent, string location)
        {
            c.Control<ComboBox>("cbAgentsRestore").SelectedIndex = agent;
            c.Control<ComboBox>("cbDataSetsRestore").SelectedIndex = 1;
            c.Control<ComboBox>("cbcloudrestore").SelectedItem = location;
            c.Control<ComboBox>("cblocalbackups").SelectedIndex = 1;
        }

        [Fact]
        public void RestoreFromALocalBackupSendsTheChosenDatabaseAndBackup()
        {
            new ConsoleDriver().Run(c =>
            {
                // Agent index 2 leads to the DS-SALES dataset, whose first tree node names a
                // database rather than a folder.
                Choose(c, 2, "Local Backup");
                TreeView tree = c.Control<TreeView>("tv");
                Assert.Equal("SQL01.Sales", tree.Nodes[0].Nodes[0].Text);
                // Checking the node marks it for restore, and button4_Click then sends it.
                tree.Nodes[0].Nodes[0].Checked = true;
                c.Call("button4_Click");

                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_restore_from_local).Value;
                Assert.Equal("DS-SALES", RX_dataset.fromXml2List(request).Single().P_id);
                // Null values are skipped first, since calling Contains on a missing attribute
                // would throw.
                Assert.Contains(RX_sched_param.fromXml2List(request), p => p.GetAttribute("value") != null && p.GetAttribute("value").Contains("202612051800"));
            });
        }

        [Fact]
        public void RestoreColumnOpensTheRecoveryTabOnThatDataset()
        {
            new ConsoleDriver().Run(c =>
            {
                c.Control<ComboBox>("cbAgents").SelectedIndex = 1;
                // Column 1 of the dataset grid is the restore column, and clicking row 1 is
                // expected to switch tabMain to index 2 with that dataset chosen.
                c.Call("gvdatasets_CellClick", new DataGridViewCellEventArgs(1, 1));
                Assert.Equal(2, c.Control<TabControl>("tabMain").SelectedIndex);
                Assert.Equal("Sales Database", c.Control<ComboBox>("cbDataSetsRestore").SelectedItem);
            });
        }

        [Fact]
        public void RestoreFromAmazonS3SendsTheSiteBackup()
        {
            var driver = new ConsoleDriver();
            // The state is changed before Run so that the console sees it when it loads. The added
            // fscontent goes into the first dataset element, and the tree is still expected to
            // hold a single child node.
            driver.Agent.State.Element("dataset").Add(new XElement("fscontent", new XAttribute("fscontent_id", "FC-2"), new XAttribute("path", @"C:\Users\alice\Desktop")));
            driver.Run(c =>
            {
                Choose(c, 1, "Amazon S3");
                Assert.Single(c.Control<TreeView>("tv").Nodes[0].Nodes);
                c.Call("button4_Click");

                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_restore_from_amazons3).Value;
                Assert.Equal("DS-DOCS", RX_dataset.fromXml2List(request).Single().P_id);
                // This attribute must equal the backup text exactly, while the FTP test reads
                // P_value instead of value.
                Assert.Contains(RX_sched_param.fromXml2List(request), p => p.GetAttribute("value") == "202612020100");
            });
        }

        [Fact]
        public void RestoreFromAnFtpServerSendsTheSiteBackup()
        {
            new ConsoleDriver().Run(c =>
            {
                Choose(c, 1, "FTP Server");
                c.Call("button4_Click");
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_restore_from_ftpserver).Value;
                Assert.Contains(RX_sched_param.fromXml2List(request), p => p.GetAttribute("P_value") == "202612030100");
            });
        }

        [Fact]
        public void RetentionChangesReachTheDataAgent()
        {
            new ConsoleDriver().Run(c =>
            {
                // Retention counts are typed as text, and the agent's config is then read straight
                // through Handle, not through the console, to show they were stored.
                c.Control<TextBox>("txlocalversions").Text = "5";
                c.Control<TextBox>("txremoteversions").Text = "3";
                c.Call("btupdateretention_Click");
                string config = c.Agent.Handle(TaldeDor.RSMessageID.cmd_systray_dataagent_config_get, "<dataagent/>");
                var properties = RX_property.fromXml2List(config).ToDictionary(p => p.P_name, p => p.P_value);
                Assert.Equal("5", properties["localbackupversions"]);
                Assert.Equal("3", properties["remotebackupversions"]);

                // With the agent stopped, the same click must report the failed send as a message;
                // an exception would surface through Call and fail the test.
                c.Agent.Stop();
                c.Call("btupdateretention_Click");
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.con_fail_send_msg)));
            });
        }
    }
}
