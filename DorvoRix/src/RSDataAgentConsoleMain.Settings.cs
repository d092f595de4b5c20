/*
 * Handles the task-list context menu, the retention and cloud-target settings, and several buttons
 * and links that open pages or close the form. When the task menu opens, the handler reads the
 * selected grid row's state, agent type and task type and decides which of the suspend, resume,
 * kill and detail items are visible. The retention and cloud handlers read form controls, validate
 * them, and pass the values to the rsdataagent object for Program.dataagent or the dataagent
 * field. Each of them then shows the returned code's message, where zero means success. The cloud
 * handlers match the selected combo text against localized RSResource names, and the link handlers
 * hand an address to the shell and ignore any failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using RSWinXml;
using CynoFen;
using DorvoRix.Wizard.NewDataSet;
using System.Net.Sockets;
using BelriVan;
using RSWinConnection;
using RSWinUtil;

namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        /// <summary>
        /// Public and static, so every instance and every other class reads one shared value, and
        /// any change is seen by all of them at once.
        /// </summary>
        public static string PartnerID = "DraneVel";
        private static bool licenseWarningShown = false;
        /// <summary>
        /// The cloud-combo handler unchecks this box whenever setting up a newly chosen target is
        /// abandoned or fails, so replication is not left on without a stored target.
        /// </summary>
        private CheckBox rdreplicate;


        /// <summary>
        /// Runs just before the task grid's context menu appears and sets item visibility from the
        /// selected row. The decision order is fixed: first task types 32 or 512, then database
        /// agent types, then task type 2048, then a table keyed on state alone. After that, the
        /// kill item is decided once more from the state alone, and the detail item is shown every
        /// time.
        /// </summary>
        private void gvTaskContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // With no selection, or with a selected row that has no bound object, setting e.Cancel
            // stops the menu from opening at all.
            if ((gvtasks.SelectedRows.Count <= 0) || (gvtasks.SelectedRows[0].DataBoundItem == null))
            {
                e.Cancel = true;
                return;
            }

            String id = gvtasks.SelectedRows[0].Cells["TaskID"].Value.ToString();

            // The grid cell text is parsed rather than cast. Text that does not parse leaves state
            // at 0, so for example "abc" falls into the state 0 branches below.
            String stateid = gvtasks.SelectedRows[0].Cells["TaskStateID"].Value.ToString();
            int state = 0;
            int.TryParse(stateid, out state);

            // Agent type and task type are parsed the same way. Unparsable text becomes 0, and 0
            // is what IsDataBase and the task-type tests then see.
            String agenttypeid = gvtasks.SelectedRows[0].Cells["AgentTypeID"].Value.ToString();
            int agenttype = 0;
            int.TryParse(agenttypeid, out agenttype);
            String tasktypeid = gvtasks.SelectedRows[0].Cells["TaskTypeID"].Value.ToString();
            int tasktype = 0;
            int.TryParse(tasktypeid, out tasktype);

            // Task types 32 and 512 are tested before the agent type, so a task of either type on
            // a database agent still uses this table. In this table suspend is never shown and
            // resume appears only for states 4 and 8.
            if ((tasktype == 32) || (tasktype == 512))
            {
                if (state == 1)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 4)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = true;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 8)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = true;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 2)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 512)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 2048)
                {
                    // State 2048 hides all three items in this table, and so does any state with
                    // no branch of its own, through the final else.
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = false;
                }
                else if (state == 1024)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 0)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 4096)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = false;
                }
            }
            else if(BelriVan.RSC_agenttype.IsDataBase(agenttype))
            {
                if (state == 1)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 4)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 8)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 2)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 512)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 2048)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = false;
                }
                else if (state == 1024)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 0)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else if (state == 4096)
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = true;
                }
                else
                {
                    tasklist_TaskListSuspendMenuItem.Visible = false;
                    tasklist_TaskListResumeMenuItem.Visible = false;
                    tasklist_TaskListKillMenuItem.Visible = false;
                }

            }
            else if (tasktype == 2048)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = false;
            }
            else if (state == 1)
            {
                tasklist_TaskListSuspendMenuItem.Visible = true;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 4)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = true;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 8)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = true;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 2)
            {
                tasklist_TaskListSuspendMenuItem.Visible = true;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 512)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 2048)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = false;
            }
            else if (state == 1024)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 0)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else if (state == 4096)
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            else
            {
                tasklist_TaskListSuspendMenuItem.Visible = false;
                tasklist_TaskListResumeMenuItem.Visible = false;
                tasklist_TaskListKillMenuItem.Visible = false;
            }

            // Kill visibility is set again here from the state alone, replacing whatever the
            // branches above chose. States 16, 32 and 64 hide it, and every other state shows it.
            // For example, task type 2048 in state 1 ends with kill visible even though its branch
            // hid it.
            if ((state == 32) ||
                (state == 64) ||
                (state == 16))
            {
                tasklist_TaskListKillMenuItem.Visible = false;
            }
            else
            {
                tasklist_TaskListKillMenuItem.Visible = true;
            }
            // The detail item is shown for every selected bound row; nothing in this method hides
            // it.
            tasklist_TaskListDetailMenuItem.Visible = true;

        }

        private delegate void FillTaskListDelegate();

        /// <summary>
        /// purchase page
        /// </summary>
        private void btbuy_Click(object sender, EventArgs e)
        {
            // Builds the purchase address from a resource base address plus a query carrying
            // Program.dataagent_id. It is started through the shell, so the system's default
            // handler opens it. Any failure is caught and ignored, so the click then does nothing
            // visible.
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = RSResource.GetText("idatastreambuyurl") + "/default.aspx?a=buy&id=" + Program.dataagent_id;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                // Close frees only this Process object's handle; it does not end the program that
                // was launched.
                proc.Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Shows the license update dialog modally. The main form closes only when the dialog
        /// reports success, so a cancelled or failed update leaves it open.
        /// </summary>
        private void btupdate_Click(object sender, EventArgs e)
        {
            LicenseForm.LicenseUpdateForm licenseUpdate = new LicenseForm.LicenseUpdateForm();
            licenseUpdate.ShowDialog();
            if (licenseUpdate.LicenseUpdateSuccess)
            {
                this.Close();
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gathers the local and remote retention counts into one property list and stores both
        /// with a single update call. A checked box needs a positive integer in its text box, and
        /// an unchecked box sends 0. For example, checked with "5" sends "5", unchecked sends "0",
        /// and checked with "0" or "x" shows an error and saves nothing.
        /// </summary>
        private void btupdateretention_Click(object sender, EventArgs e)
        {
            List<RX_property> oldPropertyList = new List<RX_property>();
            // The Program value is only a starting value: TryParse overwrites it on the checked
            // path, and the unchecked path sets it to 0.
            int localbversions = Program.localbackupversions;
            if (cklocalversions.Checked)
            {
                // This check returns before anything is stored, so a bad local value also keeps a
                // valid remote value from being saved.
                if (!int.TryParse(txlocalversions.Text, out localbversions) || (localbversions <= 0))
                {
                    MessageBox.Show(RSResource.GetText("Invalid version number"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                localbversions = 0;
            }
            RX_property localbversionsProperty = new RX_property();
            localbversionsProperty.P_name = RSC_dataagent_properties.localbackupversions;
            localbversionsProperty.P_value = localbversions.ToString();
            oldPropertyList.Add(localbversionsProperty);

            int remotebversions = Program.remotebackupversions;
            if (ckremote.Checked)
            {
                // Same rule as the local count: zero, negative or non-numeric text stops the whole
                // update before the call.
                if (!int.TryParse(txremoteversions.Text, out remotebversions) || (remotebversions <= 0))
                {
                    MessageBox.Show(RSResource.GetText("Invalid version number"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                remotebversions = 0;
            }
            RX_property remotebversionsProperty = new RX_property();
            remotebversionsProperty.P_name = RSC_dataagent_properties.remotebackupversions;
            remotebversionsProperty.P_value = remotebversions.ToString();
            oldPropertyList.Add(remotebversionsProperty);

            //update properties
            int err = this.rsdataagent.updateDataAgentProperty(Program.dataagent, oldPropertyList);
            if (err != 0)
            {
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same guards as the menu-opening handler, so no detail dialog opens without a
            // bound selection.
            if (gvtasks.SelectedRows.Count <= 0)
            {
                return;
            }
            if (gvtasks.SelectedRows[0].DataBoundItem == null)
            {
                return;
            }
            // The bound item is cast straight to TaskObject, so the grid has to be bound to
            // TaskObject items for this cast to succeed.
            TaskObject task = (TaskObject)gvtasks.SelectedRows[0].DataBoundItem;

            TaskDetailForm taskDetailForm = new TaskDetailForm();
            taskDetailForm.TaskObj = task;
            taskDetailForm.ShowDialog();

        }

        private void pbImportDataSets_Click(object sender, EventArgs e)
        {
            // The import dialog receives this form as its constructor argument and is shown
            // modally, so this handler waits until it closes.
            DataSetImport dataSetImport = new DataSetImport(this);
            dataSetImport.ShowDialog();
        }

        private void pbAddDataSet_MouseHover(object sender, EventArgs e)
        {
            // A new ToolTip component is created on each hover and attached to the picture box
            // with localized text.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.pbAddDataSet, RSResource.GetText("Create New DataSet"));
        }

        private void pbImportDataSets_MouseHover(object sender, EventArgs e)
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.pbImportDataSets, RSResource.GetText("RecoverDataSetMetadata"));
        }

        /// <summary>
        /// On load, when the dataset list is null or empty, asks whether to create a dataset. No
        /// leaves the form as it is, and Yes opens the new-dataset wizard.
        /// </summary>
        private void RSDataAgentConsoleMain_Load(object sender, EventArgs e)
        {
            if (this.lst_datasets == null ||
                this.lst_datasets.Count <= 0)
            {
                DialogResult dlgResult = MessageBox.Show(RSResource.GetText("nodatasetnote"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.No)
                {
                    return;
                }

                FmNewDataSet newDataSet = new FmNewDataSet();
                newDataSet.ShowDialog();

                // The configuration is reloaded after the wizard closes, whether or not a dataset
                // was actually created, so the form picks up any new dataset.
                this.LoadDataAgentConfig();
            }
        }

        /// <summary>
        /// Runs when the cloud-target selection changes. For a known target that already has a
        /// stored configuration, the handler returns without doing anything. Otherwise it shows
        /// that target's setup dialog and stores what was entered. Incomplete input or a nonzero
        /// store result sets the combo back to index 0 and unchecks rdreplicate. Setting
        /// SelectedIndex programmatically raises this handler again for the first item, which goes
        /// through the same name checks.
        /// </summary>
        private void cbcloud_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive against localized resource text, so the
            // combo items must be built from the same RSResource strings for any branch to match.
            if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
            {
                // check whether has set Amazon S3
                List<RX_property> properties = null;
                // A true result is taken to mean the target is already configured, so the dialog
                // is skipped and the selection stays.
                if (rsdataagent.getAmazonS3Property(dataagent, out properties))
                {
                    return;
                }

                // enable the replicate
                RSDataAgentAmazonS3 formAmazonS3 = new RSDataAgentAmazonS3();
                formAmazonS3.ShowDialog();
                // Both keys must be non-empty. Closing the dialog without filling them counts as
                // incomplete and resets the selection with an error message.
                if (string.IsNullOrEmpty(formAmazonS3.getAccessKey())
                    || string.IsNullOrEmpty(formAmazonS3.getSecretKey()))
                {
                    MessageBox.Show(RSResource.GetText("amazon s3 keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }

                // The keys are stored only after both are present, and a nonzero code resets the
                // selection just as missing keys do.
                int err = this.rsdataagent.updateAmazonS3Property(dataagent, formAmazonS3.getAccessKey(), formAmazonS3.getSecretKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }
            }
            else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
            {
                // check whether has set Windows Azure
                List<RX_property> properties = null;
                if (rsdataagent.getWindowsAzureProperty(dataagent, out properties))
                {
                    return;
                }

                // show the form to configure the Windows Azure
                DataAgentWindowsAzure dawindowsazure = new DataAgentWindowsAzure();
                dawindowsazure.ShowDialog();
                // Protocol, account name and account key must all be non-empty before anything is
                // stored.
                if (string.IsNullOrEmpty(dawindowsazure.getProtocol())
                    || string.IsNullOrEmpty(dawindowsazure.getAccountName())
                    || string.IsNullOrEmpty(dawindowsazure.getAccountKey()))
                {
                    MessageBox.Show(RSResource.GetText("windowsazureaccountarerequired"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }

                int err = this.rsdataagent.updateWindowsAzureProperty(dataagent, dawindowsazure.getProtocol(), dawindowsazure.getAccountName(), dawindowsazure.getAccountKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }
            }
            else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
            {
                // check whether has set Ali Yun
                List<RX_property> properties = null;
                if (rsdataagent.getAliYunProperty(dataagent, out properties))
                {
                    return;
                }

                // enable the replicate
                DataAgentAliYun dataAgentAliYun = new DataAgentAliYun();
                dataAgentAliYun.ShowDialog();
                // Both the access ID and the access key are required. The store call takes the ID
                // first and the key second.
                if (string.IsNullOrEmpty(dataAgentAliYun.getAccessKey())
                    || string.IsNullOrEmpty(dataAgentAliYun.getAccessID()))
                {
                    MessageBox.Show(RSResource.GetText("aliyun keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }

                int err = this.rsdataagent.updateAliYunProperty(dataagent, dataAgentAliYun.getAccessID(), dataAgentAliYun.getAccessKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                    return;
                }
            }
            else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
            {
                // check whether has set FTP Server
                List<RX_property> properties = null;
                if (rsdataagent.getFTPServerProperty(dataagent, out properties))
                {
                    return;
                }

                // enable the replicate
                DataAgentFTPServer dataAgentFTPServer = new DataAgentFTPServer();
                dataAgentFTPServer.ShowDialog();
                // The FTP dialog signals completion by returning a non-empty property list. A null
                // or empty list resets the selection silently, without an error message.
                if ((dataAgentFTPServer.getProperties() != null)
                    && (dataAgentFTPServer.getProperties().Count > 0))
                {
                    int err = this.rsdataagent.updateFTPServerProperty(dataagent, dataAgentFTPServer.getProperties());
                    if (err != 0)
                    {
                        MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cbcloud.SelectedIndex = 0;
                        rdreplicate.Checked = false;
                        return;
                    }
                }
                else
                {
                    cbcloud.SelectedIndex = 0;
                    rdreplicate.Checked = false;
                }
            }
        }

        /// <summary>
        /// Edits the stored configuration for the target chosen in the settings combo. The current
        /// stored properties are loaded into that target's dialog, and after it closes the values
        /// are checked and stored again. The result is shown as an error or as information.
        /// </summary>
        private void btupdatesite_Click(object sender, EventArgs e)
        {
            if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
            {
                List<RX_property> properties = null;
                // The boolean result is not checked here; the dialog gets whatever list this call
                // leaves in properties.
                this.rsdataagent.getAmazonS3Property(dataagent, out properties);

                RSDataAgentAmazonS3 formAmazonS3 = new RSDataAgentAmazonS3();
                formAmazonS3.Properties = properties;
                formAmazonS3.ShowDialog();
                // Unlike the combo handler, missing keys here only show an error; the stored
                // configuration and the selection are left untouched.
                if (string.IsNullOrEmpty(formAmazonS3.getAccessKey())
                    || string.IsNullOrEmpty(formAmazonS3.getSecretKey()))
                {
                    MessageBox.Show(RSResource.GetText("amazon s3 keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int err = this.rsdataagent.updateAmazonS3Property(dataagent, formAmazonS3.getAccessKey(), formAmazonS3.getSecretKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
            {
                List<RX_property> properties = null;
                this.rsdataagent.getWindowsAzureProperty(dataagent, out properties);
                // show the form to configure the Windows Azure
                DataAgentWindowsAzure dawindowsazure = new DataAgentWindowsAzure();
                dawindowsazure.Properties = properties;
                dawindowsazure.ShowDialog();
                // All three values are required, in the same way as when the target is first
                // chosen.
                if (string.IsNullOrEmpty(dawindowsazure.getProtocol())
                    || string.IsNullOrEmpty(dawindowsazure.getAccountName())
                    || string.IsNullOrEmpty(dawindowsazure.getAccountKey()))
                {
                    MessageBox.Show(RSResource.GetText("windowsazureaccountarerequired"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int err = this.rsdataagent.updateWindowsAzureProperty(dataagent, dawindowsazure.getProtocol(), dawindowsazure.getAccountName(), dawindowsazure.getAccountKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
            {
                List<RX_property> properties = null;
                this.rsdataagent.getAliYunProperty(dataagent, out properties);

                DataAgentAliYun dataAgentAliYun = new DataAgentAliYun();
                dataAgentAliYun.Properties = properties;
                dataAgentAliYun.ShowDialog();
                // The same two-field rule as first-time setup; an empty field stops the update.
                if (string.IsNullOrEmpty(dataAgentAliYun.getAccessKey())
                    || string.IsNullOrEmpty(dataAgentAliYun.getAccessID()))
                {
                    MessageBox.Show(RSResource.GetText("aliyun keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int err = this.rsdataagent.updateAliYunProperty(dataagent, dataAgentAliYun.getAccessID(), dataAgentAliYun.getAccessKey());
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
            {
                List<RX_property> properties = null;
                this.rsdataagent.getFTPServerProperty(dataagent, out properties);

                DataAgentFTPServer daFTPServer = new DataAgentFTPServer();
                daFTPServer.Properties = properties;
                daFTPServer.ShowDialog();
                // A null or empty list from the FTP dialog skips the update without any message.
                if ((daFTPServer.getProperties() != null)
                    && (daFTPServer.getProperties().Count > 0))
                {
                    int err = this.rsdataagent.updateFTPServerProperty(dataagent, daFTPServer.getProperties());
                    if (err != 0)
                    {
                        MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the stored configuration for the target chosen in the settings combo and shows
        /// the message for the returned code. A selection that matches none of the names does
        /// nothing.
        /// </summary>
        private void btremovesite_Click(object sender, EventArgs e)
        {
            if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
            {
                // Nonzero codes are shown as errors and zero as information. Either way the
                // handler ends here.
                int err = this.rsdataagent.removeAmazonS3Property(dataagent);
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
            {
                int err = this.rsdataagent.removeWindowsAzureProperty(dataagent);
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
            {
                int err = this.rsdataagent.removeAliYunProperty(dataagent);
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (cbcloudsettings.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
            {
                int err = this.rsdataagent.removeFTPServerProperty(dataagent);
                if (err != 0)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A fixed address is started through the shell; any failure to launch is caught and
            // ignored.
            string url = "https://groups.google.com/forum/#!forum/productforum";
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = url;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                proc.Close();
            }
            catch { }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same launch pattern as the other links: shell execute so the default handler opens
            // the address, and failures are ignored.
            string url = "http://product.example/Support.aspx";
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = url;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                proc.Close();
            }
            catch { }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://product.example/quickstart.aspx";
            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = url;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                proc.Close();
            }
            catch { }
        }

        private void button10_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // terms
            try
            {
                // The terms page is built from the same resource base address as the purchase
                // page, so changing that resource moves all three pages.
                string url = RSResource.GetText("idatastreambuyurl") + "/terms.aspx";
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = url;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                proc.Close();
            }
            catch { }
        }

        private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // docs
            try
            {
                // The manual address uses the same resource base, and a launch failure is ignored
                // in the same way.
                string url = RSResource.GetText("idatastreambuyurl") + "/usermanual.html";
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = url;
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                proc.Close();
            }
            catch { }
        }

    }
}
