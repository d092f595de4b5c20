/*
 * Shows one task read-only as a two-column list of localized captions and their values. Assigning
 * TaskObj clears the list and adds twenty rows in a fixed order, so the form stays empty until the
 * property is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorvoRix
{
    /// <summary>A task of the Recent jobs grid, read-only, with what the grid does not show.</summary>
    public class TaskDetailForm : Form
    {
        private readonly ListView lvdetails = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };

        public TaskDetailForm()
        {
            Text = SiteCredentialsForm.Localized("Task Detail");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 520);
            // Both column headers are empty text, and the widths of 180 and 320 add up to 500 of
            // the 520-pixel client width.
            lvdetails.Columns.Add("", 180);
            lvdetails.Columns.Add("", 320);
            Controls.Add(lvdetails);
        }

        public TaskObject TaskObj
        {
            // The property is set-only and the form keeps no reference to the task, so later
            // changes to the TaskObject do not show until it is assigned again.
            set
            {
                lvdetails.Items.Clear();
                Row("DataSet", value.DataSet);
                Row("Task Type", value.TaskType);
                Row("Backup Type", value.BackupType);
                Row("Agent Type", value.AgentType);
                Row("Priority", value.Priority);
                Row("Task State", value.TaskState);
                Row("Task Phase", value.TaskPhase);
                Row("Failure Reason", value.FailureReason);
                Row("Progress", value.Progress);
                Row("Start Time", value.StartTime);
                Row("End Time", value.EndTime);
                Row("Total Size", value.TotalSize);
                Row("Total Objects", value.TotalObjects);
                Row("Processed", value.ProcessedSize);
                // ProcessedObjects and NewObjects are converted with ToString, while the other
                // members are passed to Row as they are.
                Row("Processed Objects", value.ProcessedObjects.ToString());
                Row("Transmit Size", value.TransmitSize);
                Row("New Objects", value.NewObjects.ToString());
                Row("DataAgent", value.DataAgent);
                Row("User", value.User);
                Row("Task ID", value.TaskId);
            }
        }

        private void Row(string caption, string text)
        {
            // Only the caption is localized, and the value text is shown as given.
            lvdetails.Items.Add(new ListViewItem(new[] { SiteCredentialsForm.Localized(caption), text }));
        }
    }
}
