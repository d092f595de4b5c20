using System.Linq;
using System.Windows.Forms;
using BelriVan;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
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
                c.Call("button1_Click_1");

                Assert.Contains(c.Messages, m => m.Contains(CynoFen.BradaFen.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                string request = c.Agent.Requests.Last(r => r.Key == TaldeDor.RSMessageID.cmd_systray_dataset_sched_create).Value;
                Assert.Equal("DS-DOCS", new RX_sched(request).GetAttribute(RX_sched.AttributeKey.dataset_id.ToString()));
                var parameters = RX_sched_param.fromXml2List(request).ToDictionary(p => p.GetAttribute("param_key"), p => p.GetAttribute("param_value"));
                Assert.Equal(@"D:\Backups", parameters["PARAM_NAME_DESTDIR"]);
                Assert.Equal("1", parameters["PARAM_NAME_CLOUDTYPE"]);
                Assert.Equal("3", parameters["PARAM_NAME_REPLICATYPE"]);
                Assert.Equal("2", parameters["PARAM_NAME_BACKUPFLAG"]);
            });
        }
    }
}
