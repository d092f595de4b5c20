/*
 * Tests the console's job list. Task waits for the polled grid to hold its three rows and then
 * selects one row by TaskID, and State reads that task's TaskState from c.Agent. The tests cover
 * the details dialog, the sort order of TaskObject, and the suspend, resume and kill items as the
 * state changes. They also cover choosing files from a local backup for restore, and a licence
 * update that is refused while the console stays open.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelriVan;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleTaskTests
    {
        private static DataGridViewRow Task(ConsoleDriver c, string id)
        {
            var jobs = c.Control<DataGridView>("gvtasks");
            // Jobs arrive only through the console's poll, so the rows are waited for before any
            // lookup, and Single throws if the ID is missing or repeated.
            Assert.True(c.WaitFor(() => jobs.Rows.Count == 3, 40));
            DataGridViewRow row = jobs.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["TaskID"].Value == id);
            // The row is selected so that the menu handlers called next have a task to act on.
            row.Selected = true;
            return row;
        }

        private static string State(ConsoleDriver c, string id)
        {
            // Single requires exactly one task element with that Id, and the state comes back as
            // the numeric string the agent stores.
            return (string)c.Agent.State.Elements("task").Single(t => (string)t.Attribute("Id") == id).Attribute("TaskState");
        }

        [Fact]
        public void DetailsShowTheSelectedTask()
        {
            new ConsoleDriver().Run(c =>
            {
                Task(c, "T-3");
                string[] shown = null;
                // The values are read from the details list's second column, and the dialog is
                // closed so that the handler can return.
                c.OnDialog = f => { shown = f.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray(); f.Close(); };
                c.Call("detailsToolStripMenuItem_Click");
                Assert.Contains("Sales Database", shown);
                Assert.Contains("Failed", shown);
                // The error text for code 214 is expected among the details of this failed task.
                Assert.Contains(CynoFen.RSResource.GetErrorMessage(214), shown);
            });
        }

        [Fact]
        public void TasksSortNewestFirstAcrossAYearsEnd()
        {
            // The january object has the larger CreateTime, so after Sort it must come first, with
            // newer tasks leading.
            var december = new DorvoRix.TaskObject(RX_task.fromXml2List("<task CreateTime=\"1764590400000\"/>")[0]);
            var january = new DorvoRix.TaskObject(RX_task.fromXml2List("<task CreateTime=\"1767614400000\"/>")[0]);
            var tasks = new System.Collections.Generic.List<DorvoRix.TaskObject> { december, january };
            tasks.Sort();
            Assert.Same(january, tasks[0]);
        }

        [Fact]
        public void SuspendResumeAndKillFollowTheTasksState()
        {
            new ConsoleDriver().Run(c =>
            {
                Task(c, "T-2");
                // Opening the context menu decides which items are available, so it is called
                // again after each state change.
                c.Call("gvTaskContextMenuStrip_Opening", new CancelEventArgs());
                Assert.True(c.Control<ToolStripMenuItem>("tasklist_TaskListSuspendMenuItem").Available);
                Assert.False(c.Control<ToolStripMenuItem>("tasklist_TaskListResumeMenuItem").Available);
                c.Call("suspendToolStripMenuItem_Click");
                // Suspend is checked twice: at once in the agent's state, then in the grid once a
                // later poll brings the new state.
                Assert.Equal("4", State(c, "T-2"));

                Assert.True(c.WaitFor(() => Convert.ToString(Task(c, "T-2").Cells["TaskStateID"].Value) == "4", 40));
                c.Call("gvTaskContextMenuStrip_Opening", new CancelEventArgs());
                Assert.True(c.Control<ToolStripMenuItem>("tasklist_TaskListResumeMenuItem").Available);
                c.Call("resumeToolStripMenuItem_Click");
                Assert.Equal("1", State(c, "T-2"));
                c.Call("killToolStripMenuItem_Click");
                Assert.Equal("16", State(c, "T-2"));
            });
        }

        [Fact]
        public void FilesChosenFromALocalBackupAreRestoredFromThatBackup()
        {
            new ConsoleDriver().Run(c =>
            {
                c.OnDialog = f =>
                {
                    ((ComboBox)ConsoleDriver.Fields(f)[0]).SelectedIndex = 0;
                    // The file tree is the single TreeView in the dialog's first control, and it
                    // is expected to have two root nodes.
                    TreeView files = f.Controls[0].Controls.OfType<TreeView>().Single();
                    Assert.Equal(2, files.Nodes.Count);
                    files.SelectedNode = files.Nodes[0];
                    // Selecting the first node fills the list of backups that hold it, in this
                    // order.
                    Assert.Equal(new[] { "202612010930", "202612080930" }, f.Controls[0].Controls.OfType<ListBox>().Single().Items.Cast<string>());
                    // Both roots are checked so that both files are sent, each with the timestamp
                    // of the first listed backup.
                    foreach (TreeNode node in files.Nodes) node.Checked = true;
                    ConsoleDriver.Press(f, "OK");
                };
                c.Control<ComboBox>("cbAgentsRestore").SelectedIndex = 1;
                c.Control<ComboBox>("cbDataSetsRestore").SelectedIndex = 1;
                c.Control<ComboBox>("cbcloudrestore").SelectedItem = "Local Backup";
                c.Call("button4_Click");

                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_restore_from_local).Value;
                var files = RX_sched_fsobject.fromXml2List(request);
                Assert.Equal(new[] { @"C:\Users\alice\Documents\report.docx", @"C:\Users\alice\Documents\budget.xlsx" }, files.Select(f => f.GetAttribute("fspath")));
                Assert.All(files, f => Assert.Equal("202612010930", f.GetAttribute("timestamp")));
            });
        }

        [Fact]
        public void LicenceUpdateShowsTheRefusalAndKeepsTheConsoleOpen()
        {
            // A real temporary file is given as the licence file path, and it is deleted after Run
            // returns.
            string file = Path.GetTempFileName();
            new ConsoleDriver().Run(c =>
            {
                c.OnDialog = f =>
                {
                    // Update License is pressed once with empty fields and once after filling, so
                    // two invalid-key refusals are expected.
                    ConsoleDriver.Press(f, "Update License");
                    ConsoleDriver.Fill(f, "KEY-1234", file);
                    ConsoleDriver.Press(f, "Update License");
                    f.Close();
                };
                c.Call("btupdate_Click");
                Assert.Equal(2, c.Messages.Count(m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_invalid_key))));
                Assert.Contains(c.Agent.Requests, r => r.Key == TaldeDor.RSMessageID.cmd_console_license_update && r.Value.Contains("KEY-1234"));
                // The form must still be visible after the refusals.
                Assert.True(c.Form.Visible);
            });
            File.Delete(file);
        }
    }
}
