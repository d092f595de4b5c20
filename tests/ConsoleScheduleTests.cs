/*
 * Creates schedules through the Backup tab's schedule dialog, then opens the schedule list from
 * the dataset grid to check its rows, run one schedule and delete one. Each dialog is handled in
 * the OnDialog callback, which the driver calls once the dialog is open. The agent's sched
 * elements are read afterwards to confirm what was kept.
 */
using System.Linq;
using System.Windows.Forms;
using BelriVan;
using Xunit;

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleScheduleTests
    {
        /// <summary>Schedules the chosen dataset's backup from the Backup tab with the name and recurrence given.</summary>
        private static void Schedule(ConsoleDriver c, string name, RSC_schedtype recurrence)
        {
            // OnDialog is set before the click because the dialog opens inside btsched_Click. The
            // callback names the schedule, picks the recurrence in the second field, presses OK
            // and closes the dialog.
            c.OnDialog = f =>
            {
                ConsoleDriver.Fill(f, name);
                ((ComboBox)ConsoleDriver.Fields(f)[1]).SelectedItem = recurrence;
                ConsoleDriver.Press(f, "OK");
                f.Close();
            };
            c.Call("btsched_Click");
        }

        private static ListView Schedules(Form dialog)
        {
            // The schedule list is found as the single ListView inside the dialog's first control.
            return dialog.Controls[0].Controls.OfType<ListView>().Single();
        }

        [Fact]
        public void SchedulesAreCreatedListedRunAndDeleted()
        {
            new ConsoleDriver().Run(c =>
            {
                c.Control<ComboBox>("cbAgents").SelectedIndex = 1;
                c.Control<ComboBox>("cbDataSets").SelectedIndex = 1;
                Schedule(c, "Nightly", RSC_schedtype.Daily);
                Schedule(c, "Sundays", RSC_schedtype.Weekly);
                // A schedule with an empty name is expected to be refused, so only two sched
                // elements exist afterwards.
                Schedule(c, "", RSC_schedtype.Daily);
                Assert.Equal(2, c.Agent.State.Elements("sched").Count());

                string[][] listed = null;
                c.OnDialog = f =>
                {
                    ListView list = Schedules(f);
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                    // Run and Delete act on the selected first row, Nightly, which leaves Sundays
                    // both in the list and in the agent's state.
                    list.Items[0].Selected = true;
                    ConsoleDriver.Press(f, "Run It Now");
                    ConsoleDriver.Press(f, "Delete");
                    Assert.Single(list.Items);
                    f.Close();
                };
                // Column 2 of the dataset grid opens the schedule list for row 0.
                c.Call("gvdatasets_CellClick", new DataGridViewCellEventArgs(2, 0));

                Assert.Equal(new[] { "Nightly", "Daily" }, listed[0].Take(2));
                Assert.Equal(new[] { "Sundays", "Weekly" }, listed[1].Take(2));
                // The third column is checked only to be non-empty on each row.
                Assert.All(listed, row => Assert.NotEqual("", row[2]));
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(RSC_errorcode.license_fail_to_load)));
                Assert.Equal(new[] { "Sundays" }, c.Agent.State.Elements("sched").Select(s => (string)s.Attribute("s_name")));
            });
        }
    }
}
