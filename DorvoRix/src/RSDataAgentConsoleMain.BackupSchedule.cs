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
		private void SchedueLocalBackup()
		{
			string text = txdefaultlocal.Text;
			string arg = txdefaultlocal.Text;
			List<RX_property> list = new List<RX_property>();
			RX_property rX_property = new RX_property();
			rX_property.P_name = RX_base.FormatXml(RSC_dataagent_properties.localbackupfolder);
			rX_property.P_value = RX_base.FormatXml(arg);
			list.Add(rX_property);
			_ = dataagent.P_id;
			int num = string.IsNullOrEmpty(text) ? 0 : rsdataagent.updateDataAgentProperty(dataagent, list);
			if (num != 0)
			{
				MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(num), RSResource.GetText("Runtime Settings"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			originallocalbackupfolder = txdefaultlocal.Text;
			if (string.IsNullOrEmpty(text))
			{
				MessageBox.Show(RSResource.GetText("A folder must be selected to continue"), RSResource.GetText("Select Folder"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			List<RX_sched_param> list2 = new List<RX_sched_param>();
			RX_sched_param rX_sched_param = new RX_sched_param();
			rX_sched_param.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.localbackupfolder.ToString());
			rX_sched_param.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(2));
			rX_sched_param.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), RX_base.FormatXml(text));
			list2.Add(rX_sched_param);
			RX_sched_param rX_sched_param2 = new RX_sched_param();
			rX_sched_param2.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.localbackup.ToString());
			rX_sched_param2.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
			rX_sched_param2.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), "1");
			list2.Add(rX_sched_param2);
			int num2 = 0;
			
			if (rdreplicate.Checked)
			{
				num2++;
				if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
				{
					List<RX_property> properties;
					if (!rsdataagent.getAmazonS3Property(dataagent, out properties))
					{
						RSDataAgentAmazonS3 rSDataAgentAmazonS = new RSDataAgentAmazonS3();
						rSDataAgentAmazonS.ShowDialog();
						if (string.IsNullOrEmpty(rSDataAgentAmazonS.getAccessKey()) || string.IsNullOrEmpty(rSDataAgentAmazonS.getSecretKey()))
						{
							MessageBox.Show(RSResource.GetText("amazon s3 keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						int num3 = rsdataagent.updateAmazonS3Property(dataagent, rSDataAgentAmazonS.getAccessKey(), rSDataAgentAmazonS.getSecretKey());
						if (num3 != 0)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(num3), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param rX_sched_param3 = new RX_sched_param();
					rX_sched_param3.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					rX_sched_param3.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
					rX_sched_param3.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString(1));
					list2.Add(rX_sched_param3);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
				{
					List<RX_property> properties2;
					if (!rsdataagent.getWindowsAzureProperty(dataagent, out properties2))
					{
						DataAgentWindowsAzure dataAgentWindowsAzure = new DataAgentWindowsAzure();
						dataAgentWindowsAzure.ShowDialog();
						if (string.IsNullOrEmpty(dataAgentWindowsAzure.getProtocol()) || string.IsNullOrEmpty(dataAgentWindowsAzure.getAccountName()) || string.IsNullOrEmpty(dataAgentWindowsAzure.getAccountKey()))
						{
							MessageBox.Show(RSResource.GetText("windowsazureaccountarerequired"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						int num4 = rsdataagent.updateWindowsAzureProperty(dataagent, dataAgentWindowsAzure.getProtocol(), dataAgentWindowsAzure.getAccountName(), dataAgentWindowsAzure.getAccountKey());
						if (num4 != 0)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(num4), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param rX_sched_param4 = new RX_sched_param();
					rX_sched_param4.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					rX_sched_param4.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
					rX_sched_param4.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString(2));
					list2.Add(rX_sched_param4);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
				{
					List<RX_property> properties3;
					if (!rsdataagent.getAliYunProperty(dataagent, out properties3))
					{
						DataAgentAliYun dataAgentAliYun = new DataAgentAliYun();
						dataAgentAliYun.ShowDialog();
						if (string.IsNullOrEmpty(dataAgentAliYun.getAccessKey()) || string.IsNullOrEmpty(dataAgentAliYun.getAccessID()))
						{
							MessageBox.Show(RSResource.GetText("aliyun keys are required"), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						int num5 = rsdataagent.updateAliYunProperty(dataagent, dataAgentAliYun.getAccessID(), dataAgentAliYun.getAccessKey());
						if (num5 != 0)
						{
							MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(num5), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
					RX_sched_param rX_sched_param5 = new RX_sched_param();
					rX_sched_param5.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					rX_sched_param5.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
					rX_sched_param5.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString(4));
					list2.Add(rX_sched_param5);
				}
				else if (cbcloud.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
				{
					List<RX_property> properties4;
					if (!rsdataagent.getFTPServerProperty(dataagent, out properties4))
					{
						DataAgentFTPServer dataAgentFTPServer = new DataAgentFTPServer();
						dataAgentFTPServer.ShowDialog();
						if (dataAgentFTPServer.getProperties() != null && dataAgentFTPServer.getProperties().Count > 0)
						{
							int num6 = rsdataagent.updateFTPServerProperty(dataagent, dataAgentFTPServer.getProperties());
							if (num6 != 0)
							{
								MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(num6), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return;
							}
						}
						else
						{
							return;
						}
					}
					RX_sched_param rX_sched_param6 = new RX_sched_param();
					rX_sched_param6.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.cloudtype.ToString());
					rX_sched_param6.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
					rX_sched_param6.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), Convert.ToString(8));
					list2.Add(rX_sched_param6);
				}
			}
			if (cbdeletelocalbackup.Checked)
			{
				num2 += 2;
			}
			if (num2 > 0)
			{
				RX_sched_param rX_sched_param7 = new RX_sched_param();
				rX_sched_param7.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.postbackupaction.ToString());
				rX_sched_param7.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
				rX_sched_param7.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), num2.ToString());
				list2.Add(rX_sched_param7);
			}
			int num7 = 1;
			if (rbincrbackup.Checked)
			{
				num7 = 2;
			}
			if (rbdiffbackup.Checked)
			{
				num7 = 4;
			}
			if (rbfilelevel.Checked)
			{
				num7 = 16;
			}
			RX_sched_param rX_sched_param8 = new RX_sched_param();
			rX_sched_param8.SetAttribute(RX_sched_param.AttributeKey.name.ToString(), RX_sched_param.PARAM_NAME.backuptype.ToString());
			rX_sched_param8.SetAttribute(RX_sched_param.AttributeKey.type.ToString(), Convert.ToString(1));
			rX_sched_param8.SetAttribute(RX_sched_param.AttributeKey.value.ToString(), num7.ToString());
			list2.Add(rX_sched_param8);
			SchedulePropertiesForm schedulePropertiesForm = new SchedulePropertiesForm();
			schedulePropertiesForm.CloudHostname = dataagent_hostname;
			schedulePropertiesForm.CloudPort = port;
			schedulePropertiesForm.SchedParams = list2;
			schedulePropertiesForm.DataAgent = dataagent;
			schedulePropertiesForm.DataSet = lst_selected_datasets[cbDataSets.SelectedIndex - 1];
			schedulePropertiesForm.Agent = lst_agents[cbAgents.SelectedIndex - 1];
			schedulePropertiesForm.ShowDialog();
		}

		private void cbAgentsRestore_SelectedIndexChanged(object sender, EventArgs e)
		{
			rbfolder.Text = RSResource.GetText("Restore to this folder");
			rboriginal.Text = RSResource.GetText("Restore to original location");
			rbvhd.Text = RSResource.GetText("Restore as a VHD at");
			button5.Visible = true;
			label5.Text = RSResource.GetText("exfile1example");
			if (cbAgentsRestore.SelectedIndex != 0)
			{
				RX_agent rX_agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];
				string p_id = rX_agent.P_id;
				int p_agenttype_id = rX_agent.P_agenttype_id;
				if (lst_datasets != null)
				{
					lst_selected_datasets_restore.Clear();
					cbDataSetsRestore.Items.Clear();
					cbDataSetsRestore.Items.Add(RSResource.GetText("Select a DataSet"));
					for (int i = 0; i < lst_datasets.Count; i++)
					{
						if (lst_datasets[i].P_agent_id.Equals(p_id))
						{
							lst_selected_datasets_restore.Add(lst_datasets[i]);
							cbDataSetsRestore.Items.Add(lst_datasets[i].P_name);
						}
					}
					cbDataSetsRestore.SelectedIndex = 0;
				}
				if (BelriVan.RSC_agenttype.IsMSSQLBackup(p_agenttype_id) || BelriVan.RSC_agenttype.IsMYSQLBackup(p_agenttype_id))
				{
					rboriginal.Text = RSResource.GetText("Restore to original database");
					rbfolder.Text = RSResource.GetText("Restore to new database");
					button5.Visible = false;
					label5.Text = RSResource.GetText("Note Select a database to restore");
				}
				if (BelriVan.RSC_agenttype.IsExchange(p_agenttype_id))
				{
					label5.Text = RSResource.GetText("Note Select a component to restore");
				}
				if (BelriVan.RSC_agenttype.IsExchangeMailbox(p_agenttype_id))
				{
					MessageBox.Show(RSResource.GetText("Exchange Mailbox backup can only be installed online from cloud"), RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
		
		private void button3_Click(object sender, EventArgs e)
		{
      Application.Exit();
		}
	}
}
