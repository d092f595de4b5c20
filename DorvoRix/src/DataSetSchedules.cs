/*
 * Shows the schedules of one dataset of this data agent and lets the user add one, start the
 * selected one now, or delete it. The caller sets DSID, DSName and AgentID before showing the
 * form. Load, Add and Delete all end in LoadSchedules, which refetches the list and rebuilds the
 * rows in the same order as the schedules list, so a row's index picks its schedule.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelriVan;
using CynoFen;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>The schedules of one dataset: list, add, run now, delete.</summary>
    public class DataSetSchedules : Form
    {
        /// <summary>
        /// Load reads DSID and DSName, and Add builds the new schedule's dataset from all three, so
        /// they must be set first.
        /// </summary>
        public string DSID { get; set; }
        public string DSName { get; set; }
        public string AgentID { get; set; }

        private readonly RSDataAgentConsoleMain owner;
        private readonly ListView lvschedules = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Size = new Size(560, 200) };
        /// <summary>
        /// Index-aligned with the rows of lvschedules.
        /// </summary>
        private List<RX_sched> schedules = new List<RX_sched>();

        public DataSetSchedules(RSDataAgentConsoleMain owner)
        {
            this.owner = owner;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            lvschedules.Columns.Add(SiteCredentialsForm.Localized("Name"), 220);
            lvschedules.Columns.Add(SiteCredentialsForm.Localized("Recurrence"), 120);
            lvschedules.Columns.Add(SiteCredentialsForm.Localized("Next Run Time"), 200);
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { Command("Add", btadd_Click), Command("Run It Now", btrun_Click), Command("Delete", btdelete_Click), Command("Close", (s, e) => Close()) });
            flow.Controls.AddRange(new Control[] { lvschedules, buttons });
            Controls.Add(flow);
            Load += (s, e) => LoadSchedules();
        }

        private static Button Command(string text, EventHandler click)
        {
            var button = new Button { Text = SiteCredentialsForm.Localized(text), AutoSize = true };
            button.Click += click;
            return button;
        }

        private void LoadSchedules()
        {
            Text = SiteCredentialsForm.Localized("DataSet Schedule") + " - " + DSName;
            lvschedules.Items.Clear();
            // Asks for schedules of every type, filtered to this data agent and DSID.
            string xml = new Comm.RSSchedule().getScheduleList(null, RX_sched.schedtypeValue.NotSpecicified, Program.dataagent_id, null, DSID, 0);
            schedules = RX_sched.fromXml2List(xml);
            foreach (RX_sched sched in schedules)
            {
                int type;
                // A missing or non-numeric sched_type or next_time leaves 0 in the variable.
                int.TryParse(sched.GetAttribute("sched_type"), out type);
                long next;
                long.TryParse(sched.GetAttribute("next_time"), out next);
                // The recurrence is the RSC_schedtype member name with underscores turned to
                // spaces, then localized; a value with no member shows as its number. next_time is
                // a Unix timestamp shown as yyyy-MM-dd HH:mm, and it is blank when not positive.
                lvschedules.Items.Add(new ListViewItem(new[] { sched.GetAttribute(RX_sched.AttributeKey.s_name.ToString()),
                    SiteCredentialsForm.Localized(((RSC_schedtype)type).ToString().Replace("_", " ")),
                    next > 0 ? RSWinUtil.UnixTimeStampConvert.Parse(next).ToString("yyyy-MM-dd HH:mm") : "" }));
            }
            // The placeholder row has no schedule behind it; Selected rejects it because its index
            // 0 is not below Count 0.
            if (schedules.Count == 0)
                lvschedules.Items.Add(new ListViewItem(SiteCredentialsForm.Localized("Noschedulestodisplay")));
        }

        private RX_sched Selected()
        {
            if (lvschedules.SelectedIndices.Count == 0 || lvschedules.SelectedIndices[0] >= schedules.Count) return null;
            return schedules[lvschedules.SelectedIndices[0]];
        }

        private void btadd_Click(object sender, EventArgs e)
        {
            // The dialog gets the cloud host and port, the data agent, a dataset built from this
            // form's ids, its agent, and one preset parameter. That parameter is the local backup
            // folder, typed as a string and passed through FormatXml.
            var form = new SchedulePropertiesForm();
            form.CloudHostname = Program.getCloudHostName();
            form.CloudPort = Program.getCloudPort();
            form.DataAgent = Program.dataagent;
            form.DataSet = new RX_dataset { P_id = DSID, P_name = DSName, P_agent_id = AgentID };
            form.Agent = AgentLoader.GetAgent(Program.dataagent_id, AgentID);
            RX_sched_param folder = new RX_sched_param();
            folder.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.localbackupfolder.ToString());
            folder.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            folder.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), RX_base.FormatXml(Program.originallocalbackupfolder));
            form.SchedParams = new List<RX_sched_param> { folder };
            form.ShowDialog(this);
            // The list is reloaded whatever the dialog returned.
            form.Dispose();
            LoadSchedules();
        }

        private void btrun_Click(object sender, EventArgs e)
        {
            RX_sched sched = Selected();
            if (sched == null) return;
            // The result is shown for success as well as failure, and the list is not reloaded.
            int err = new Comm.RSSchedule().startSchedule(sched);
            MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK,
                err == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void btdelete_Click(object sender, EventArgs e)
        {
            RX_sched sched = Selected();
            if (sched == null) return;
            if (MessageBox.Show(RSResource.GetText("Areyousuretodeletethisschedule"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Only a failure gets a message, and the list reloads either way.
            int err = new Comm.RSSchedule().deleteSchedule(sched);
            if (err != 0)
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            LoadSchedules();
        }
    }
}
