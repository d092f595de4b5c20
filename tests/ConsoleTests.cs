/*
 * Checks what the console shows at start and how it deletes datasets, against the agent's initial
 * state. The first test reads the dataset grid, dataset count, agent list, licence labels and
 * licence message, then waits up to 40 seconds for the polled job grid. The second test clicks the
 * delete column on each dataset row.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleTests
    {
        [Fact]
        public void StartListsTheAgentsDatasetsLicenceAndJobs()
        {
            new ConsoleDriver().Run(c =>
            {
                var datasets = c.Control<DataGridView>("gvdatasets");
                Assert.Equal(new[] { "Documents", "Sales Database" }, datasets.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["DataSetName"].Value));
                Assert.Equal("File Backup", datasets.Rows[0].Cells["Agent"].Value);
                // The size is shown already formatted, such as "1.5 GB".
                Assert.Equal("1.5 GB", datasets.Rows[0].Cells["Size"].Value);
                Assert.Contains(": 2", c.Control<Label>("lbTotalDataSets").Text);
                Assert.Equal(3, c.Control<ComboBox>("cbAgents").Items.Count);
                Assert.StartsWith("Critical", c.Control<Label>("lblicensetype").Text);
                Assert.Equal("Backup and restore are disabled", c.Control<Label>("lbexpire").Text);
                Assert.Contains(c.Messages, m => m.Contains("Fail to load license key"));

                var jobs = c.Control<DataGridView>("gvtasks");
                Assert.True(c.WaitFor(() => jobs.Rows.Count == 3, 40));
                Assert.Contains(jobs.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["TaskState"].Value == "Failed");
            });
        }

        [Fact]
        public void DeletingADatasetRemovesItUnlessATaskRunsForIt()
        {
            new ConsoleDriver().Run(c =>
            {
                var datasets = c.Control<DataGridView>("gvdatasets");
                // Column 3 is the delete column. Row 0 has a running task, so its deletion is
                // refused and both rows remain.
                c.Call("gvdatasets_CellClick", new DataGridViewCellEventArgs(3, 0));
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(BelriVan.RSC_errorcode.console_fail_to_delete_dataset_task_running)));
                Assert.Equal(2, datasets.Rows.Count);

                c.Call("gvdatasets_CellClick", new DataGridViewCellEventArgs(3, 1));
                Assert.Equal(new[] { "Documents" }, datasets.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["DataSetName"].Value));
                // The deletion must reach the agent's state, not only the grid.
                Assert.Null(c.Agent.State.Elements("dataset").FirstOrDefault(d => (string)d.Attribute("id") == "DS-SALES"));
            });
        }
    }
}
