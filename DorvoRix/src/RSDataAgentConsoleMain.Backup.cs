/*
 * Runs on-demand backups of one dataset from the console form and sends the resulting schedule to
 * the data agent. Choosing an agent in cbAgents fills lst_selected_datasets and cbDataSets with
 * that agent's datasets and sets which backup-type radio buttons are available. Choosing a dataset
 * shows its task history and enables the backup and schedule buttons. The backup button saves the
 * local folder, collects schedule parameters (destination, local-backup switch, optional cloud
 * target with credential prompts, replica bits and backup flag) and passes them to BackupDataSets.
 * BackupDataSets builds the schedule record and hands it to createSchedule, which sends it over a
 * connection and returns the agent's acknowledged error code. Both combo boxes keep a placeholder
 * at index 0, so list positions are the combo index minus one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TaldeDor;
using RSWinXml;
using RSWinUtil;
using RSWinConnection;
using CynoFen;
using BelriVan;
using Microsoft.Win32;



namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        /// <summary>
        /// Builds an on-demand backup schedule for one dataset and returns the error code from
        /// createSchedule, where RSC_errorcode.success means the agent accepted it.
        /// lst_sched_params must not be null, because its Count is read without a check.
        /// </summary>
        public int BackupDataSets(Boolean islocalbackup, RX_agent agent, RX_dataset dataset, List<RX_sched_param> lst_sched_params)
        {
            int ret = 0;
            // Two fresh identifiers: uk_sid is both the schedule's uk_id and the task's su_id,
            // which links the two records, while uk_id becomes the task's own sid.
            string uk_id = Guid.NewGuid().ToString();
            string uk_sid = Guid.NewGuid().ToString();

            RX_sched sched = new RX_sched();
            sched.SetAttribute(RX_sched.AttributeKey.uk_id.ToString(), uk_sid);
            sched.SetAttribute(RX_sched.AttributeKey.type_flag.ToString(), Convert.ToString((int)RSSchedConstants.RSC_SCHED_TYPE.SCHED_TYPE_BACKUP));
            // The schedule name is the localized "On Demand" text, a dash, then the dataset name
            // escaped with FormatXml so it can sit inside an XML attribute.
            sched.SetAttribute(RX_sched.AttributeKey.s_name.ToString(),
                RSResource.GetText("On Demand") + " - " + RX_base.FormatXml(dataset.P_name));
            sched.SetAttribute(RX_sched.AttributeKey.agent_id.ToString(), agent.GetAttribute(RX_agent.AttributeKey.agent_id.ToString()));
            sched.SetAttribute(RX_sched.AttributeKey.dataset_id.ToString(), dataset.P_id);
            sched.SetAttribute(RX_sched.AttributeKey.origin_agent_id.ToString(), dataset.P_agent_id);
            sched.SetAttribute(RX_sched.AttributeKey.agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            sched.SetAttribute(RX_sched.AttributeKey.priority.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PRIORITY.PRIORITY_NORMAL));
            // Retention is count-based; with retention_count fixed at "100", the limit is 100
            // backups.
            sched.SetAttribute(RX_sched.AttributeKey.retention_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_RETENTIONTYPE.RTT_COUNT));
            sched.SetAttribute(RX_sched.AttributeKey.retention_count.ToString(), "100");
            // All pre- and post-backup and replication hooks and their timeouts are set to "0",
            // and no script is given, so the schedule runs no extra scripts.
            sched.SetAttribute(RX_sched.AttributeKey.before_backup.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.after_backup.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.before_replication.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.after_replication.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.before_backup_timeout.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.after_backup_timeout.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.before_replication_timeout.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.after_replication_timeout.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.b_execscript.ToString(), "");
            sched.SetAttribute(RX_sched.AttributeKey.user_id.ToString(), dataagent.P_user_id);

            // The task record carries the same dataset and origin agent as the schedule, is marked
            // as not coming from a schedule, and is addressed to this console's data agent host
            // and port.
            RX_task task = new RX_task();
            task.SetAttribute(RX_task.AttributeKey.sid.ToString(), uk_id);
            task.SetAttribute(RX_task.AttributeKey.task_type.ToString(), Convert.ToString((int)RSC_tasktype.Backup));
            task.SetAttribute(RX_task.AttributeKey.from_sched.ToString(), Convert.ToString((int)RSSchedConstants.RSC_YESNO.NO));
            // The task's agent_id comes from the form field dataagent_id, while the schedule's
            // agent_id comes from the agent passed in.
            task.SetAttribute(RX_task.AttributeKey.agent_id.ToString(), dataagent_id);
            task.SetAttribute(RX_task.AttributeKey.dataset_id.ToString(), dataset.P_id);
            task.SetAttribute(RX_task.AttributeKey.origin_agent_id.ToString(), dataset.P_agent_id);
            task.SetAttribute(RX_task.AttributeKey.agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            task.SetAttribute(RX_task.AttributeKey.su_id.ToString(), uk_sid);
            task.SetAttribute(RX_task.AttributeKey.backup_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_BACKUPTYPE.LOCAL_BACKUP));
            task.SetAttribute(RX_task.AttributeKey.islocalbackup.ToString(), Convert.ToString((int)RSSchedConstants.RSC_YESNO.NO));
            task.SetAttribute(RX_task.AttributeKey.media_retention_count.ToString(), "100");
            task.SetAttribute(RX_task.AttributeKey.to_hostname.ToString(), dataagent_hostname);
            task.SetAttribute(RX_task.AttributeKey.to_agentport.ToString(), port.ToString());
            task.SetAttribute(RX_task.AttributeKey.user_id.ToString(), dataagent.P_user_id);

            // The task XML is built as an open element followed by the schedule, the dataset and
            // every content record that belongs to the dataset, and then the closing element.
            string msg = task.WriteStartElement();

            msg += sched.ToXml();
            msg += dataset.ToXml();

            if (lst_fscontents != null)
            {
                for (int j = 0; j < lst_fscontents.Count; j++)
                {
                    // Dataset ids are matched case-insensitively by lowering both sides, for
                    // example "ABC-1" matches "abc-1".
                    if (lst_fscontents[j].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                    {
                        msg += lst_fscontents[j].ToXml();
                    }
                }
            }

            if (lst_bmrcontents != null)
            {
                for (int j = 0; j < lst_bmrcontents.Count; j++)
                {
                    if (lst_bmrcontents[j].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                    {
                        msg += lst_bmrcontents[j].ToXml();
                    }
                }
            }

            if (lst_dbcontents != null)
            {
                for (int i = 0; i < lst_dbcontents.Count; i++)
                {
                    if (lst_dbcontents[i].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                    {
                        msg += lst_dbcontents[i].ToXml();
                        // Each matching database content is followed directly by its own files,
                        // which are matched on dbcontent_id rather than dataset id.
                        String dbcontent_id = lst_dbcontents[i].P_id;
                        if (lst_dbcontent_files != null)
                        {
                            for (int j = 0; j < lst_dbcontent_files.Count; j++)
                            {
                                if (lst_dbcontent_files[j].P_dbcontent_id.ToLower().Equals(dbcontent_id.ToLower()))
                                {
                                    msg += lst_dbcontent_files[j].ToXml();
                                }
                            }
                        }
                    }
                }
            }

            if (lst_excontents != null)
            {
                for (int j = 0; j < lst_excontents.Count; j++)
                {
                    if (lst_excontents[j].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                    {
                        msg += lst_excontents[j].ToXml();
                    }
                }
            }

            if (lst_syscontents != null)
            {
                for (int j = 0; j < lst_syscontents.Count; j++)
                {
                    if (lst_syscontents[j].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                    {
                        msg += lst_syscontents[j].ToXml();
                    }
                }
            }


            // All schedule parameters collected by the caller are appended in the order they were
            // added.
            for (int i = 0; i < lst_sched_params.Count; i++)
            {
                msg += lst_sched_params[i].ToXml();
            }

            msg += task.WriteEndElement();
            // Only the schedule and its parameters go to createSchedule; it receives null for the
            // file-system object list.
            ret = createSchedule(sched, lst_sched_params, null);
            return ret;
        }

        /// <summary>
        /// Ends the whole application, not just this form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Rebuilds the dataset list for the chosen agent and enables the backup types that agent
        /// type supports.
        /// </summary>
        private void cbAgents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is a placeholder with no agent behind it, so lst_agents is indexed at
            // SelectedIndex - 1.
            if (cbAgents.SelectedIndex != 0)
            {
                RX_agent agent = lst_agents[cbAgents.SelectedIndex - 1];

                String agent_id = agent.P_id;
                int agenttype_id = agent.P_agenttype_id;

                if (lst_datasets != null)
                {
                    // lst_selected_datasets and cbDataSets are rebuilt together, so each dataset
                    // sits at its combo index minus one, behind the "Select a DataSet"
                    // placeholder.
                    lst_selected_datasets.Clear();
                    cbDataSets.Items.Clear();
                    cbDataSets.Items.Add(RSResource.GetText("Select a DataSet"));
                    for (int i = 0; i < lst_datasets.Count; i++)
                    {
                        // Agent ids are compared with an exact, case-sensitive Equals here.
                        if (lst_datasets[i].P_agent_id.Equals(agent_id))
                        {
                            lst_selected_datasets.Add(lst_datasets[i]);
                            cbDataSets.Items.Add(lst_datasets[i].P_name);
                        }
                    }
                    // After Items.Clear the index is -1, so setting 0 raises
                    // cbDataSets_SelectedIndexChanged, which disables the backup and schedule
                    // buttons until a real dataset is chosen.
                    cbDataSets.SelectedIndex = 0;
                }

                // Each agent type enables a fixed set of backup types and checks a default. For
                // example, a file-system agent allows full and incremental with full checked, and
                // SQL Server and Exchange allow only file level. An agent type matching none of
                // these branches leaves the radio buttons as they were.
                if (RSC_agenttype.IsBareMetal(agenttype_id))
                {
                    rdfullbackup.Enabled = true;
                    rbdiffbackup.Enabled = true;
                    rbfilelevel.Enabled = false;
                    rbincrbackup.Enabled = false;
                    rdfullbackup.Checked = true;
                }
                else if (RSC_agenttype.IsFileSystem(agenttype_id))
                {
                    rdfullbackup.Enabled = true;
                    rbdiffbackup.Enabled = false;
                    rbfilelevel.Enabled = false;
                    rbincrbackup.Enabled = true;
                    rdfullbackup.Checked = true;
                }
                else if (RSC_agenttype.IsMSSQLBackup(agenttype_id))
                {
                    rdfullbackup.Enabled = false;
                    rbdiffbackup.Enabled = false;
                    rbfilelevel.Enabled = true;
                    rbincrbackup.Enabled = false;
                    rbfilelevel.Checked = true;
                }
                else if (RSC_agenttype.IsMYSQLBackup(agenttype_id))
                {
                    rdfullbackup.Enabled = true;
                    rbdiffbackup.Enabled = false;
                    rbfilelevel.Enabled = false;
                    rbincrbackup.Enabled = false;
                    rdfullbackup.Checked = true;
                }
                else if (RSC_agenttype.IsExchange(agenttype_id))
                {
                    rdfullbackup.Enabled = false;
                    rbdiffbackup.Enabled = false;
                    rbfilelevel.Enabled = true;
                    rbincrbackup.Enabled = false;
                    rbfilelevel.Checked = true;
                }
                else if (RSC_agenttype.IsExchangeMailbox(agenttype_id))
                {
                    rdfullbackup.Enabled = false;
                    rbdiffbackup.Enabled = false;
                    rbfilelevel.Enabled = false;
                    rbincrbackup.Enabled = true;
                    rbincrbackup.Checked = true;
                }
            }
        }

        /// <summary>
        /// Shows the task history for the chosen dataset and enables the backup and schedule
        /// buttons only when a real dataset is selected.
        /// </summary>
        private void cbDataSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDataSets.SelectedIndex > 0)
            {
                button1.Enabled = true;
                btsched.Enabled = true;

                // Uses the same minus-one offset that cbAgents_SelectedIndexChanged set up for
                // lst_selected_datasets.
                RX_dataset dataset = lst_selected_datasets[cbDataSets.SelectedIndex - 1];

                // The data source is cleared first, because WinForms does not allow Rows.Clear on
                // a grid bound to a data source.
                gvtaskhistory.DataSource = null;
                if (gvtaskhistory.Rows != null)
                {
                    gvtaskhistory.Rows.Clear();
                }

                // lst_taskobjects stays null when there are no tasks at all, so the grid is bound
                // to null and shows nothing.
                List<TaskObject> lst_taskobjects = null;
                if (lst_tasks != null && lst_tasks.Count > 0)
                {
                    lst_taskobjects = new List<TaskObject>();
                    for (int i = 0; i < lst_tasks.Count; i++)
                    {
                        // Only tasks for this dataset are kept, matched case-insensitively on
                        // dataset id.
                        if (lst_tasks[i].P_dataset_id.ToLower().Equals(dataset.P_id.ToLower()))
                        {
                            lst_taskobjects.Add(new TaskObject(lst_tasks[i]));
                        }
                    }
                }

                if (lst_taskobjects != null)
                {
                    // The history is ordered with the SortTaskObject comparison before it is
                    // shown.
                    lst_taskobjects.Sort(SortTaskObject);
                }
                gvtaskhistory.DataSource = lst_taskobjects;
            }
            else
            {
                button1.Enabled = false;
                btsched.Enabled = false;
            }
        }

        /// <summary>
        /// Runs an immediate backup of the selected dataset. It saves the local folder as a data
        /// agent property, builds the schedule parameters from the form controls, asks for cloud
        /// credentials the agent does not have yet, then calls BackupDataSets and reports its
        /// result.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            int ret = BelriVan.RSC_errorcode.success;

            // The same text box supplies both the backup destination and the local backup folder
            // property.
            string destdirectory = txdefaultlocal.Text;
            String localbackupfolder = txdefaultlocal.Text;

            List<RX_property> lst_property = new List<RX_property>();
            RX_property property = new RX_property();
            property.P_name = RX_base.FormatXml(BelriVan.RSC_dataagent_properties.localbackupfolder);
            property.P_value = RX_base.FormatXml(localbackupfolder);
            lst_property.Add(property);

            String dataagentid = dataagent.P_id;
            // With an empty folder the property update is skipped and ret stays success, so
            // control falls through to the folder warning below.
            ret = string.IsNullOrEmpty(destdirectory) ? ret : rsdataagent.updateDataAgentProperty(dataagent, lst_property);
            if (ret != RSC_errorcode.success)
            {
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("Runtime Settings"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                // Records the folder that was just saved as the current saved value.
                originallocalbackupfolder = txdefaultlocal.Text;
            }

            if (string.IsNullOrEmpty(destdirectory))
            {
                MessageBox.Show(RSResource.GetText("A folder must be selected to continue"),
                    RSResource.GetText("Select Folder"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Destination directory and local-backup switch are always sent; the value "1"
                // turns local backup on.
                List<RX_sched_param> lst_sched_params = new List<RX_sched_param>();

                RX_sched_param schedparam0 = new RX_sched_param();
                schedparam0.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_DESTDIR.ToString());
                schedparam0.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.STRING_TYPE));
                schedparam0.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), RX_base.FormatXml(destdirectory));
                lst_sched_params.Add(schedparam0);

                RX_sched_param schedparam1 = new RX_sched_param();
                schedparam1.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_ENABLELOCALBACKUP.ToString());
                schedparam1.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                schedparam1.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), "1");
                lst_sched_params.Add(schedparam1);

                // replica is a sum of replica-type flags. Replicate adds RTT_NETWORKSHARE and the
                // delete option adds RTT_DELETE_ORIGINALDISK, so checking both sends their sum.
                int replica = 0;
                if (rdreplicate.Checked)
                {
                    replica += (int)RSSchedConstants.RSC_REPLICATYPE.RTT_NETWORKSHARE;
                    // The cloud target is chosen by comparing the selected item with localized
                    // display names. If nothing matches, no cloud-type parameter is added, but the
                    // network-share bit is still counted.
                    if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
                    {
                        List<RX_property> properties = null;
                        // The credential dialog opens only when the agent has no stored Amazon S3
                        // properties; otherwise the stored ones are reused.
                        if (!rsdataagent.getAmazonS3Property(dataagent, out properties))
                        {
                            RSDataAgentAmazonS3 da_s3 = new RSDataAgentAmazonS3();
                            da_s3.ShowDialog();

                            // If either key is left empty, the backup stops here and nothing is
                            // scheduled.
                            if (string.IsNullOrEmpty(da_s3.getAccessKey()) || string.IsNullOrEmpty(da_s3.getSecretKey()))
                            {
                                MessageBox.Show(RSResource.GetText("amazon s3 keys are required"),
                                    RSResource.GetText("zenvoRa Backup"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            // New keys are stored on the data agent before the cloud-type
                            // parameter is added; if storing fails, the backup stops with the
                            // error message.
                            ret = rsdataagent.updateAmazonS3Property(dataagent, da_s3.getAccessKey(), da_s3.getSecretKey());

                            if (ret != RSC_errorcode.success)
                            {
                                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret),
                                     RSResource.GetText("zenvoRa Backup"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        // Tells the schedule which cloud target to replicate to; the Azure, Ali
                        // Yun and FTP branches below add the same parameter with their own type.
                        RX_sched_param schedparam_cloud = new RX_sched_param();
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_CLOUDTYPE.ToString());
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_AMAZON));
                        lst_sched_params.Add(schedparam_cloud);
                    }
                    else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
                    {
                        List<RX_property> properties = null;
                        if (!rsdataagent.getWindowsAzureProperty(dataagent, out properties))
                        {
                            DataAgentWindowsAzure da_windowsazure = new DataAgentWindowsAzure();
                            da_windowsazure.ShowDialog();

                            // Azure needs protocol, account name and account key; if any one is
                            // empty, the backup stops.
                            if (string.IsNullOrEmpty(da_windowsazure.getProtocol()) || string.IsNullOrEmpty(da_windowsazure.getAccountName()) || string.IsNullOrEmpty(da_windowsazure.getAccountKey()))
                            {
                                MessageBox.Show(RSResource.GetText("windowsazureaccountarerequired"),
                                    RSResource.GetText("zenvoRa Backup"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            ret = rsdataagent.updateWindowsAzureProperty(dataagent,
                                da_windowsazure.getProtocol(),
                                da_windowsazure.getAccountName(),
                                da_windowsazure.getAccountKey());

                            if (ret != RSC_errorcode.success)
                            {
                                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret),
                                     RSResource.GetText("zenvoRa Backup"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        RX_sched_param schedparam_cloud = new RX_sched_param();
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_CLOUDTYPE.ToString());
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_WINDOWSAZURE));
                        lst_sched_params.Add(schedparam_cloud);
                    }
                    else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
                    {
                        List<RX_property> properties = null;
                        if (!rsdataagent.getAliYunProperty(dataagent, out properties))
                        {
                            DataAgentAliYun da_aliyun = new DataAgentAliYun();
                            da_aliyun.ShowDialog();

                            // Ali Yun needs both the access ID and the access key.
                            if (string.IsNullOrEmpty(da_aliyun.getAccessKey()) || string.IsNullOrEmpty(da_aliyun.getAccessID()))
                            {
                                MessageBox.Show(RSResource.GetText("aliyun keys are required"),
                                    RSResource.GetText("zenvoRa Backup"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            ret = rsdataagent.updateAliYunProperty(dataagent, da_aliyun.getAccessID(), da_aliyun.getAccessKey());

                            if (ret != RSC_errorcode.success)
                            {
                                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret),
                                     RSResource.GetText("zenvoRa Backup"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        RX_sched_param schedparam_cloud = new RX_sched_param();
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_CLOUDTYPE.ToString());
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_ALIYUN));
                        lst_sched_params.Add(schedparam_cloud);
                    }
                    else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
                    {
                        List<RX_property> properties = null;
                        if (!rsdataagent.getFTPServerProperty(dataagent, out properties))
                        {
                            DataAgentFTPServer da_ftpserver = new DataAgentFTPServer();
                            da_ftpserver.ShowDialog(); 
                            // An FTP dialog that returns no properties stops the backup without
                            // showing a message.
                            if (da_ftpserver.getProperties() == null || da_ftpserver.getProperties().Count <= 0)
                            {
                                return;
                            }
                            ret = rsdataagent.updateFTPServerProperty(dataagent, da_ftpserver.getProperties());

                            if (ret != RSC_errorcode.success)
                            {
                                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret),
                                     RSResource.GetText("zenvoRa Backup"),
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        RX_sched_param schedparam_cloud = new RX_sched_param();
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_CLOUDTYPE.ToString());
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                        schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_SERVER_FTP));
                        lst_sched_params.Add(schedparam_cloud);
                    }
                }

                // The delete-original bit is added whether or not replication is checked.
                if (cbdeletelocalbackup.Checked)
                {
                    replica += (int)RSSchedConstants.RSC_REPLICATYPE.RTT_DELETE_ORIGINALDISK;
                }

                // The replica-type parameter is sent only when at least one bit was set.
                if (replica > 0)
                {
                    RX_sched_param schedparam2 = new RX_sched_param();
                    schedparam2.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_REPLICATYPE.ToString());
                    schedparam2.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                    schedparam2.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), replica.ToString());
                    lst_sched_params.Add(schedparam2);
                }

                // Full is the default. The checks run in order, so a later checked option replaces
                // an earlier one: incremental, then differential, then file level.
                int backup_type = (int)RSSchedConstants.RSC_TASK_BACKUP_FLAG.TASK_FLAG_FULL;
                if (rbincrbackup.Checked)
                {
                    backup_type = (int)RSSchedConstants.RSC_TASK_BACKUP_FLAG.TASK_FLAG_INCR;
                }

                if (rbdiffbackup.Checked)
                {
                    backup_type = (int)RSSchedConstants.RSC_TASK_BACKUP_FLAG.TASK_FLAG_DIFF;
                }

                if (rbfilelevel.Checked)
                {
                    backup_type = (int)RSSchedConstants.RSC_TASK_BACKUP_FLAG.TASK_FLAG_FILE_LEVEL;
                }

                RX_sched_param schedparam3 = new RX_sched_param();
                schedparam3.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), RX_sched_param.PARAM_NAME.PARAM_NAME_BACKUPFLAG.ToString());
                schedparam3.SetAttribute(RX_sched_param.AttributeKey.param_type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
                schedparam3.SetAttribute(RX_sched_param.AttributeKey.param_value.ToString(), backup_type.ToString());
                lst_sched_params.Add(schedparam3);

                // Dataset and agent are taken from the current combo selections, using the same
                // minus-one offset as the lists.
                RX_dataset dataset = lst_selected_datasets[cbDataSets.SelectedIndex - 1];
                ret = BackupDataSets(true, lst_agents[cbAgents.SelectedIndex - 1], dataset, lst_sched_params);
                if (ret != RSC_errorcode.success)
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret),
                         RSResource.GetText("zenvoRa Backup"),
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // On success the informational text is the message for the success code
                    // itself.
                    MessageBox.Show(RSResource.GetErrorMessage(ret),
                        RSResource.GetText("zenvoRa Backup"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Hands off to ScheduleLocalBackup.
        /// </summary>
        private void btsched_Click(object sender, EventArgs e)
        {
            ScheduleLocalBackup();
        }

        /// <summary>
        /// Wraps the schedule with its parameters and file-system objects into XML and sends it to
        /// the data agent as a schedule-create command. Returns the errcode from the agent's
        /// acknowledgement, or console_fail_to_connect_to_dataagent if any step throws.
        /// </summary>
        int createSchedule(RX_sched sched, List<RX_sched_param> paramList, List<RX_sched_fsobject> fsobjectList)
        {
            int ret = 0;
            String msg;
            // Order of content: schedule open element, every parameter, every file-system object,
            // then the closing element; null or empty lists add nothing.
            msg = sched.WriteStartElement();

            if (paramList != null && paramList.Count > 0)
            {
                for (int i = 0; i < paramList.Count; i++)
                {
                    msg += paramList[i].ToXml();
                }
            }

            if (fsobjectList != null && fsobjectList.Count > 0)
            {
                for (int i = 0; i < fsobjectList.Count; i++)
                {
                    msg += fsobjectList[i].ToXml();
                }
            }

            msg += sched.WriteEndElement();

            RSConnection connection = null;
            try
            {
                RSConnectionClient connectionClient = new RSConnectionClient();
                // A new connection is opened for each call to the data agent's host and port, held
                // in form fields.
                connection = connectionClient.connect(dataagent_hostname, port);

                RX_console console = new RX_console();
                console.SetAttribute(RX_console.AttributeKey.user_id.ToString(), dataagent.P_user_id);

                // The schedule XML is wrapped in a console element carrying the data agent's user
                // id and sent as cmd_systray_dataset_sched_create.
                RSCommandMessage commandMsg = new RSCommandMessage(
                    RSMessageID.cmd_systray_dataset_sched_create,
                    console.WriteStartElement() + msg + console.WriteEndElement());

                // A failed send is turned into an exception so it ends in the same catch as
                // connection errors.
                if (!connection.sendMessage(commandMsg))
                {
                    throw new Exception("fail to send message " + commandMsg.getMessage());
                }

                RSCommandMessage recvCmdMsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(recvCmdMsg.getMessage());
                // The agent's reply is read as an acknowledgement whose errcode attribute becomes
                // the return value; a non-numeric value makes int.Parse throw and ends in the
                // catch.
                ret = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.errcode.ToString()));
            }
            catch (Exception)
            {
                // Every exception, whether from connect, send, read or parse, is reported as the
                // same connect-failure code.
                ret = RSC_errorcode.console_fail_to_connect_to_dataagent;
            }
            finally
            {
                // The connection is closed on every path once it was opened.
                if (connection != null)
                {
                    connection.close();
                }
                connection = null;
            }

            return ret;
        }


    }
}
