/*
 * Collects a schedule name, a recurrence and a start time. On OK it builds an RX_sched record from
 * them, from fixed backup values and from the caller's Agent, DataSet and DataAgent, then sends it
 * with SchedParams through Comm.RSSchedule.createSchedule. The caller must set Agent, DataSet,
 * DataAgent, CloudHostname and CloudPort before OK is clicked, because btok_Click reads all of
 * them directly. The form closes only when the call returns 0. Any other code is shown as an error
 * and the form stays open for another try.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelriVan;
using CynoFen;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>
    /// Names a backup schedule and its recurrence and start, builds the RX_sched as BackupDataSets does,
    /// and creates it with the given parameters on the data agent.
    /// </summary>
    public class SchedulePropertiesForm : Form
    {
        /// <summary>
        /// CloudHostname and CloudPort go to Comm.RSBase.setCloudEndPoint just before
        /// createSchedule is called.
        /// </summary>
        public string CloudHostname { get; set; }
        public int CloudPort { get; set; }
        /// <summary>
        /// SchedParams is handed unchanged to createSchedule alongside the built record, and the
        /// form never reads or alters it.
        /// </summary>
        public List<RX_sched_param> SchedParams { get; set; }
        public RX_dataagent DataAgent { get; set; }
        public RX_dataset DataSet { get; set; }
        public RX_agent Agent { get; set; }

        private readonly TextBox txname = new TextBox { Width = 300 };
        private readonly ComboBox cbrecurrence = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly DateTimePicker dtstart = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Width = 300 };
        private readonly Button btok = new Button { AutoSize = true };

        public SchedulePropertiesForm()
        {
            Text = SiteCredentialsForm.Localized("Schedule");
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            // The items are the RSC_schedtype values themselves, so btok_Click can cast
            // SelectedItem back and store its integer value.
            foreach (RSC_schedtype type in new[] { RSC_schedtype.One_Time, RSC_schedtype.Hourly, RSC_schedtype.Daily, RSC_schedtype.Weekly, RSC_schedtype.Monthly, RSC_schedtype.Yearly })
                cbrecurrence.Items.Add(type);
            // This changes only the shown text: One_Time is shown as the localized "One Time", and
            // the stored item stays the enum value.
            cbrecurrence.Format += (s, e) => e.Value = SiteCredentialsForm.Localized(e.ListItem.ToString().Replace("_", " "));
            // Index 2 is Daily in the list above, which makes Daily the default recurrence.
            cbrecurrence.SelectedIndex = 2;
            btok.Text = SiteCredentialsForm.Localized("OK");
            btok.Click += btok_Click;
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            table.Controls.AddRange(new Control[] {
                new Label { Text = SiteCredentialsForm.Localized("Schedule Name"), AutoSize = true }, txname,
                new Label { Text = SiteCredentialsForm.Localized("Recurrence"), AutoSize = true }, cbrecurrence,
                new Label { Text = SiteCredentialsForm.Localized("Start Time"), AutoSize = true }, dtstart,
                new Label(), btok });
            Controls.Add(table);
        }

        private void btok_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty, so no schedule is built and the form stays
            // open.
            if (string.IsNullOrEmpty(txname.Text.Trim()))
            {
                MessageBox.Show(SiteCredentialsForm.Localized("Schedule Name") + "?", RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            RX_sched sched = new RX_sched();
            // A new GUID is made on every click, so a retry after a failed create sends a
            // different uk_id.
            sched.SetAttribute(RX_sched.AttributeKey.uk_id.ToString(), Guid.NewGuid().ToString());
            sched.SetAttribute(RX_sched.AttributeKey.type_flag.ToString(), Convert.ToString((int)RSSchedConstants.RSC_SCHED_TYPE.SCHED_TYPE_BACKUP));
            sched.SetAttribute(RX_sched.AttributeKey.s_name.ToString(), RX_base.FormatXml(txname.Text.Trim()));
            // sched_type is set by its literal name rather than through an AttributeKey, and its
            // value is the integer of the chosen RSC_schedtype.
            sched.SetAttribute("sched_type", Convert.ToString((int)(RSC_schedtype)cbrecurrence.SelectedItem));
            // The start time is stored as Unix milliseconds. The picker shows only minutes, but
            // its Value can still carry seconds.
            sched.SetAttribute(RX_sched.AttributeKey.P_from_time.ToString(), RSWinUtil.UnixTimeStampConvert.ToUnixTimeStampMS(dtstart.Value).ToString());
            sched.SetAttribute(RX_sched.AttributeKey.Recordtype.ToString(), Convert.ToString((int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SCHEDULE));
            // agent_id is read from Agent while origin_agent_id is read from DataSet.P_agent_id,
            // so both objects must be set.
            sched.SetAttribute(RX_sched.AttributeKey.agent_id.ToString(), Agent.GetAttribute(RX_agent.AttributeKey.agent_id.ToString()));
            sched.SetAttribute(RX_sched.AttributeKey.dataset_id.ToString(), DataSet.P_id);
            sched.SetAttribute(RX_sched.AttributeKey.origin_agent_id.ToString(), DataSet.P_agent_id);
            sched.SetAttribute(RX_sched.AttributeKey.agenttype_id.ToString(), Agent.P_agenttype_id.ToString());
            sched.SetAttribute(RX_sched.AttributeKey.priority.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PRIORITY.PRIORITY_NORMAL));
            sched.SetAttribute(RX_sched.AttributeKey.retention_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_RETENTIONTYPE.RTT_COUNT));
            // With retention_type set to RTT_COUNT (1), the retention count is fixed at 100.
            sched.SetAttribute(RX_sched.AttributeKey.retention_count.ToString(), "100");
            sched.SetAttribute(RX_sched.AttributeKey.user_id.ToString(), DataAgent.P_user_id);

            // The endpoint is set from the form's properties right before the create call, and the
            // third argument of that call is null.
            Comm.RSBase.setCloudEndPoint(CloudHostname, CloudPort);
            int err = new Comm.RSSchedule().createSchedule(sched, SchedParams, null);
            // The error text is shown either way. A return of 0 picks the information icon and
            // then closes the form.
            MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK,
                err == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            if (err == 0) Close();
        }
    }
}
