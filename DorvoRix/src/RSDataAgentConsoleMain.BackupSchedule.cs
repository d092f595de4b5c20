/*
 * Sets up local backup schedules and drives agent selection on the restore tab of the data agent
 * console form. ScheduleLocalBackup first saves the chosen local folder as a data agent property.
 * It then builds a list of scheduler parameters: folder, local flag, an optional cloud type, the
 * post-backup action and the backup type. When no cloud credentials are stored, it asks for them
 * and saves them. Finally it passes the list, with the chosen dataset and agent, to
 * SchedulePropertiesForm. The restore handler resets the restore captions, refills the dataset
 * combo with the chosen agent's datasets, and relabels options for database and Exchange agents.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BelriVan;
using CynoFen;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;
using RSWinXml;

namespace DorvoRix
{
	public partial class RSDataAgentConsoleMain : Form
	{
		private void ScheduleLocalBackup()
		{
			// Both locals read the same text box: destdirectory drives the empty checks and the
			// folder schedule parameter, while localbackupfolder feeds the stored property.
			string destdirectory = txdefaultlocal.Text;
			string localbackupfolder = txdefaultlocal.Text;
			List<RX_property> lst_property = new List<RX_property>();
			RX_property property = new RX_property();
			property.P_name = RX_base.FormatXml(RSC_dataagent_properties.localbackupfolder);
			property.P_value = RX_base.FormatXml(localbackupfolder);
			lst_property.Add(property);
			// An empty folder skips the server call and counts as success, so execution reaches
			// the empty-folder warning below instead of the error box.
			int ret = string.IsNullOrEmpty(destdirectory) ? RSC_errorcode.success : rsdataagent.updateDataAgentProperty(dataagent, lst_property);
			if (ret != RSC_errorcode.success)
			{
				// If the folder property cannot be stored, the method ends here, before any
				// schedule parameter is built.
				MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("Runtime Settings"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The remembered folder is updated before the empty check, so with an empty text box
			// it also becomes empty even though nothing is scheduled.
			originallocalbackupfolder = txdefaultlocal.Text;
			if (string.IsNullOrEmpty(destdirectory))
			{
				MessageBox.Show(RSResource.GetText("A folder must be selected to continue"), RSResource.GetText("Select Folder"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Each scheduler parameter holds a name, a numeric type code written as a string, and
			// a value; values taken from user text go through FormatXml, while fixed values such
			// as the "1" below do not.
			List<RX_sched_param> lst_sched_params = new List<RX_sched_param>();
			RX_sched_param schedparam0 = new RX_sched_param();
			schedparam0.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.localbackupfolder.ToString());
			schedparam0.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.STRING_TYPE));
			schedparam0.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), RX_base.FormatXml(destdirectory));
			lst_sched_params.Add(schedparam0);
			RX_sched_param schedparam1 = new RX_sched_param();
			schedparam1.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.localbackup.ToString());
			schedparam1.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
			schedparam1.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), "1");
			lst_sched_params.Add(schedparam1);
			// replica adds up the post-backup action constants; it stays 0 when neither
			// replication nor deletion is chosen, and then no postbackupaction parameter is sent.
			int replica = 0;
			
			if (rdreplicate.Checked)
			{
				replica += (int)RSSchedConstants.RSC_REPLICATYPE.RTT_NETWORKSHARE;
				// The selection is compared with localized display text, so the combo entries must
				// come from the same RSResource.GetText keys. A selection matching none of the
				// four branches still adds the network-share action but no cloudtype parameter.
				if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
				{
					List<RX_property> properties;
					// Credentials are requested only when the agent reports none stored; when this
					// get call succeeds, the stored settings are kept and the dialog is skipped. A
					// blank key after the dialog closes aborts the whole schedule.
					if (!rsdataagent.getAmazonS3Property(dataagent, out properties))
					{
						RSDataAgentAmazonS3 da_s3 = new RSDataAgentAmazonS3();
						da_s3.ShowDialog();
						if (string.IsNullOrEmpty(da_s3.getAccessKey()) || string.IsNullOrEmpty(da_s3.getSecretKey()))
						{
							MessageBox.Show(RSResource.GetText("amazon s3 keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						// ret is reused here, so the success value from the folder update is
						// replaced by the credential update result.
						ret = rsdataagent.updateAmazonS3Property(dataagent, da_s3.getAccessKey(), da_s3.getSecretKey());
						if (ret != RSC_errorcode.success)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param schedparam_cloud = new RX_sched_param();
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_AMAZON));
					lst_sched_params.Add(schedparam_cloud);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
				{
					List<RX_property> properties;
					// This follows the same pattern as the branch above, but protocol, account
					// name and account key must all be non-empty before they are saved.
					if (!rsdataagent.getWindowsAzureProperty(dataagent, out properties))
					{
						DataAgentWindowsAzure dataAgentWindowsAzure = new DataAgentWindowsAzure();
						dataAgentWindowsAzure.ShowDialog();
						if (string.IsNullOrEmpty(dataAgentWindowsAzure.getProtocol()) || string.IsNullOrEmpty(dataAgentWindowsAzure.getAccountName()) || string.IsNullOrEmpty(dataAgentWindowsAzure.getAccountKey()))
						{
							MessageBox.Show(RSResource.GetText("windowsazureaccountarerequired"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						ret = rsdataagent.updateWindowsAzureProperty(dataagent, dataAgentWindowsAzure.getProtocol(), dataAgentWindowsAzure.getAccountName(), dataAgentWindowsAzure.getAccountKey());
						if (ret != RSC_errorcode.success)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param schedparam_cloud = new RX_sched_param();
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_WINDOWSAZURE));
					lst_sched_params.Add(schedparam_cloud);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
				{
					List<RX_property> properties;
					if (!rsdataagent.getAliYunProperty(dataagent, out properties))
					{
						DataAgentAliYun dataAgentAliYun = new DataAgentAliYun();
						dataAgentAliYun.ShowDialog();
						if (string.IsNullOrEmpty(dataAgentAliYun.getAccessKey()) || string.IsNullOrEmpty(dataAgentAliYun.getAccessID()))
						{
							MessageBox.Show(RSResource.GetText("aliyun keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						ret = rsdataagent.updateAliYunProperty(dataagent, dataAgentAliYun.getAccessID(), dataAgentAliYun.getAccessKey());
						if (ret != RSC_errorcode.success)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param schedparam_cloud = new RX_sched_param();
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_TYPE_ALIYUN));
					lst_sched_params.Add(schedparam_cloud);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
				{
					List<RX_property> properties;
					// Unlike the other targets, this dialog returns a property list; a null or
					// empty list ends the method with no message and no schedule.
					if (!rsdataagent.getFTPServerProperty(dataagent, out properties))
					{
						DataAgentFTPServer dataAgentFTPServer = new DataAgentFTPServer();
						dataAgentFTPServer.ShowDialog();
						if (dataAgentFTPServer.getProperties() != null && dataAgentFTPServer.getProperties().Count > 0)
						{
							ret = rsdataagent.updateFTPServerProperty(dataagent, dataAgentFTPServer.getProperties());
							if (ret != RSC_errorcode.success)
							{
								MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(ret), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return;
							}
						}
						else
						{
							return;
						}
					}
					RX_sched_param schedparam_cloud = new RX_sched_param();
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
					schedparam_cloud.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString((int)RSC_BACKUPFILTERS.CLOUD_SERVER_FTP));
					lst_sched_params.Add(schedparam_cloud);
				}
			}
			if (cbdeletelocalbackup.Checked)
			{
				// Example: replication plus deletion sends RTT_NETWORKSHARE +
				// RTT_DELETE_ORIGINALDISK as one value, and deletion alone sends only the deletion
				// constant.
				replica += (int)RSSchedConstants.RSC_REPLICATYPE.RTT_DELETE_ORIGINALDISK;
			}
			if (replica > 0)
			{
				RX_sched_param schedparam2 = new RX_sched_param();
				schedparam2.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.postbackupaction.ToString());
				schedparam2.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
				schedparam2.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), replica.ToString());
				lst_sched_params.Add(schedparam2);
			}
			// Full is the default; the three checks run in order and each checked option
			// overwrites the earlier value, so file level wins if several are checked.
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
			schedparam3.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.backuptype.ToString());
			schedparam3.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString((int)RSSchedConstants.RSC_PARAM_TYPE.INT_TYPE));
			schedparam3.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), backup_type.ToString());
			lst_sched_params.Add(schedparam3);
			// The completed parameter list is handed over together with the host and port; this
			// method does nothing further after the dialog closes.
			SchedulePropertiesForm schedulePropertiesForm = new SchedulePropertiesForm();
			schedulePropertiesForm.CloudHostname = dataagent_hostname;
			schedulePropertiesForm.CloudPort = port;
			schedulePropertiesForm.SchedParams = lst_sched_params;
			schedulePropertiesForm.DataAgent = dataagent;
			// The minus one turns a combo position into a list position, matching the
			// placeholder-first layout used for the restore lists. A real entry past the first
			// must be selected, because index -1 is out of range for a List.
			schedulePropertiesForm.DataSet = lst_selected_datasets[cbDataSets.SelectedIndex - 1];
			schedulePropertiesForm.Agent = lst_agents[cbAgents.SelectedIndex - 1];
			schedulePropertiesForm.ShowDialog();
		}

		private void cbAgentsRestore_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Captions, button and note are reset to their defaults first, so choosing a plain
			// agent after a database agent brings back the folder wording; entry 0 leaves only
			// these defaults.
			rbfolder.Text = RSResource.GetText("Restore to this folder");
			rboriginal.Text = RSResource.GetText("Restore to original location");
			rbvhd.Text = RSResource.GetText("Restore as a VHD at");
			button5.Visible = true;
			label5.Text = RSResource.GetText("exfile1example");
			if (cbAgentsRestore.SelectedIndex != 0)
			{
				// agent_id is compared with each dataset's P_agent_id by ordinal, case-sensitive
				// string equality.
				RX_agent agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];
				string agent_id = agent.P_id;
				int agenttype_id = agent.P_agenttype_id;
				if (lst_datasets != null)
				{
					// The restore dataset list and combo are rebuilt together, so list position i
					// matches combo entry i + 1 after the placeholder. Example: datasets A (agent
					// x), B (agent y) and C (agent x), with x chosen, give the combo [placeholder,
					// A, C]. When lst_datasets is null, the previous entries remain.
					lst_selected_datasets_restore.Clear();
					cbDataSetsRestore.Items.Clear();
					cbDataSetsRestore.Items.Add(RSResource.GetText("Select a DataSet"));
					for (int i = 0; i < lst_datasets.Count; i++)
					{
						if (lst_datasets[i].P_agent_id.Equals(agent_id))
						{
							lst_selected_datasets_restore.Add(lst_datasets[i]);
							cbDataSetsRestore.Items.Add(lst_datasets[i].P_name);
						}
					}
					cbDataSetsRestore.SelectedIndex = 0;
				}
				// Database agents switch the restore captions to database wording and hide
				// button5; the checks below are independent, so an agent type that also passes the
				// Exchange test overwrites the note.
				if (BelriVan.RSC_agenttype.IsMSSQLBackup(agenttype_id) || BelriVan.RSC_agenttype.IsMYSQLBackup(agenttype_id))
				{
					rboriginal.Text = RSResource.GetText("Restore to original database");
					rbfolder.Text = RSResource.GetText("Restore to new database");
					button5.Visible = false;
					label5.Text = RSResource.GetText("Note Select a database to restore");
				}
				if (BelriVan.RSC_agenttype.IsExchange(agenttype_id))
				{
					label5.Text = RSResource.GetText("Note Select a component to restore");
				}
				if (BelriVan.RSC_agenttype.IsExchangeMailbox(agenttype_id))
				{
					// Only a warning is shown; the selected agent and the rebuilt dataset list
					// stay as they are.
					MessageBox.Show(RSResource.GetText("Exchange Mailbox backup can only be installed online from cloud"), RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		
		private void button3_Click(object sender, EventArgs e)
		{
      // Application.Exit ends the application's message loops and closes all of its forms, not
      // only this one.
      Application.Exit();
		}
	}
}
