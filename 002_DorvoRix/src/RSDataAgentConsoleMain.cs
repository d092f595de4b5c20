using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Security.Principal;
using System.Xml.Schema;
using System.Net.NetworkInformation;

using RSWinXml;
using CynoFen;
using DorvoRix;
using RSWinUtil;
using RSWinConnection;


namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        string dataagent_id = "", dataagent_hostname = "localhost";
        int port = 9091;
        string originallocalbackupfolder = "";
        RSDataAgentConfig rsdataagent = new RSDataAgentConfig();


        private List<RX_dataset> lst_selected_datasets = new List<RX_dataset>();
        private List<RX_dataset> lst_selected_datasets_restore = new List<RX_dataset>();

        private List<string> lst_localbackups = new List<string>();

        private Int64 id = 1;

        public RSDataAgentConsoleMain()
        {
            InitializeComponent();

            SetLocales();

            tv.ShowNodeToolTips = true;

            gvtaskhistory.AutoGenerateColumns = false;
            gvtasks.AutoGenerateColumns = false;


            tUpdateTaskThread = new Thread(new ThreadStart(ProcessingTaskUpdates));
            tUpdateTaskThread.IsBackground = true;

            tUpdateTaskThread.Start();

        }


        private void SetLocales()
        {

            this.Text = BradaFen.GetText("iDataStreams Backup");

            tasklist_TaskListSuspendMenuItem.Text = BradaFen.GetText("Suspend");
            tasklist_TaskListResumeMenuItem.Text = BradaFen.GetText("Resume");
            tasklist_TaskListKillMenuItem.Text = BradaFen.GetText("Kill");
            tasklist_TaskListDetailMenuItem.Text = BradaFen.GetText("Details");


            tabData.Text = BradaFen.GetText("Data");

            txdatanotes.Text = BradaFen.GetText("datanote");

            gbdatafile.Text = BradaFen.GetText("DataSets");



            gvdatasets.Columns["DataSetName"].HeaderText = BradaFen.GetText("Name");
            gvdatasets.Columns["Agent"].HeaderText = BradaFen.GetText("Agent");
            gvdatasets.Columns["Size"].HeaderText = BradaFen.GetText("Size");
            gvdatasets.Columns["CreateTime"].HeaderText = BradaFen.GetText("CreateTime");
            gvdatasets.Columns["Agent"].HeaderText = BradaFen.GetText("Agent");

            lbTotalDataSets.Text = BradaFen.GetText("TotalDataSets") + ": 0";
            lbTotalSize.Text = BradaFen.GetText("Total Size") + ": 0";

            button8.Text = BradaFen.GetText("Close");


            Schedule.ToolTipText = BradaFen.GetText("Schedule");
            Delete.ToolTipText = BradaFen.GetText("Delete");
            Backup.ToolTipText = BradaFen.GetText("Backup");


            button2.Text = BradaFen.GetText("Close");


            tabBackup.Text = BradaFen.GetText("Backup");
            gbDataSet.Text = BradaFen.GetText("DataSet");
            lbAgent.Text = BradaFen.GetText("Agent");
            lbDataSet.Text = BradaFen.GetText("DataSet");


            groupBox2.Text = BradaFen.GetText("Provide Folder for Backup Data");
            button1.Text = BradaFen.GetText("Run It Now");


            lbexfolder.Text = BradaFen.GetText("folderexample");
            label5.Text = BradaFen.GetText("exfile1example");


            gbreplication.Text = BradaFen.GetText("Replication");

            rdreplicate.Text = BradaFen.GetText("Replicate backup to") + ":";
            cbdeletelocalbackup.Text = BradaFen.GetText("Delete local backup after replication is completed");
            lbrestore.Text = BradaFen.GetText("if checked data can only be restored from cloud");

            gbbackuptype.Text = BradaFen.GetText("Backup Types");

            rbincrbackup.Text = BradaFen.GetText("Incremental");
            rdfullbackup.Text = BradaFen.GetText("Full");
            rbdiffbackup.Text = BradaFen.GetText("Differential");
            rbfilelevel.Text = BradaFen.GetText("File Level VSS");

            btsched.Text = BradaFen.GetText("Schedule");

            button1.Enabled = false;
            btsched.Enabled = false;


            gbtask.Text = BradaFen.GetText("Task History");

            gvtaskhistory.Columns["BackupTaskType"].HeaderText = BradaFen.GetText("Task Type");
            gvtaskhistory.Columns["BackupTaskState"].HeaderText = BradaFen.GetText("Task State");
            gvtaskhistory.Columns["BackupProgress"].HeaderText = BradaFen.GetText("Progress");
            gvtaskhistory.Columns["BackupProcessed"].HeaderText = BradaFen.GetText("Processed");
            gvtaskhistory.Columns["BackupStartTime"].HeaderText = BradaFen.GetText("Start Time");
            gvtaskhistory.Columns["BackupEndTime"].HeaderText = BradaFen.GetText("End Time");

            groupBox2.Enabled = true;


            txdefaultlocal.Enabled = true;
            lbexfolder.Enabled = true;
            gbreplication.Enabled = true;
            rdreplicate.Enabled = true;
            cbdeletelocalbackup.Enabled = true;
            lbrestore.Enabled = true;

            tabRestore.Text = BradaFen.GetText("Recovery");
            groupBox1.Text = BradaFen.GetText("DataSet");
            label4.Text = BradaFen.GetText("Agent");

            label3.Text = BradaFen.GetText("DataSet");

            groupBox5.Text = BradaFen.GetText("Select a Local Backup for Restore");

            button4.Text = BradaFen.GetText("Start Restore");
            button3.Text = BradaFen.GetText("Close");

            rbfolder.Text = BradaFen.GetText("Restore to this folder");
            rboriginal.Text = BradaFen.GetText("Restore to original location");

            rbvhd.Text = BradaFen.GetText("Restore as a VHD at");

            groupBox3.Text = BradaFen.GetText("Destination");

            groupBox6.Text = BradaFen.GetText("Browse and Restore");
            label6.Text = BradaFen.GetText("Browse backups from") + ":";


            label7.Text = BradaFen.GetText("Select a backup to restore") + ":";

            rboriginal.Checked = true;


            groupBox5.Enabled = false;
            cblocalbackups.Enabled = false;
            groupBox6.Enabled = false;
           
            tv.Enabled = false;
            groupBox3.Enabled = false;
            rboriginal.Enabled = false;
            rbfolder.Enabled = false;
            rbvhd.Enabled = false;
            rbvhd.Checked = false;
            txrestoretolocalfolder.Enabled = false;
            label5.Enabled = false;
            button4.Enabled = false;

            tv.CheckBoxes = true;

            cbcloudrestore.Items.Add(BradaFen.GetText("Select a Backup Location"));
            cbcloudrestore.Items.Add(BradaFen.GetText("Local Backup"));
            cbcloudrestore.SelectedIndex = 0;

            groupBox6.Enabled = false;
            groupBox3.Enabled = false;
            button4.Enabled = false;

            rdrestoreall.Text = BradaFen.GetText("Restore All");
            rdrestoreselected.Text = BradaFen.GetText("Restore Selected");

            groupBox4.Text = BradaFen.GetText("RecentJobs");

            tabJobManager.Text = BradaFen.GetText("Job Manager");

            txbackupjobnote.Text = BradaFen.GetText("backupjobnote");


            groupBox4.Text = BradaFen.GetText("Recent Jobs");

            gvtasks.Columns["DataSet"].HeaderText = BradaFen.GetText("DataSet");

            gvtasks.Columns["TaskState"].HeaderText = BradaFen.GetText("Task State");
            gvtasks.Columns["TaskType"].HeaderText = BradaFen.GetText("Task Type");
            gvtasks.Columns["Progress"].HeaderText = BradaFen.GetText("Progress");
            gvtasks.Columns["Processed"].HeaderText = BradaFen.GetText("Processed");
            gvtasks.Columns["StartTime"].HeaderText = BradaFen.GetText("Start Time");
            gvtasks.Columns["EndTime"].HeaderText = BradaFen.GetText("End Time");

            button9.Text = BradaFen.GetText("Close");

            lbTaskTotal.Text = BradaFen.GetText("Total") + ": 0";

            gbsites.Text = BradaFen.GetText("Replication Sites");

            btupdatesite.Text = BradaFen.GetText("Modify");
            btremovesite.Text = BradaFen.GetText("Remove Credentials");

            tabSettings.Text = BradaFen.GetText("Settings");
            gbretention.Text = BradaFen.GetText("Backup Retention");

            txlocalnote.Text = BradaFen.GetText("retentionlocalnote");
            txoffsite.Text = BradaFen.GetText("retentionoffsitenote");

            txretentionnote.Text = BradaFen.GetText("retentionnote");


            btupdateretention.Text = BradaFen.GetText("Update Retention");
            button7.Text = BradaFen.GetText("Close");



            if (Program.localbackupversions > 0)
            {
                cklocalversions.Checked = true;
                txlocalversions.Text = Program.localbackupversions.ToString();
            }
            else
            {
                cklocalversions.Checked = false;
                txlocalversions.Text = Program.localbackupversions.ToString();
            }
          
            if (Program.remotebackupversions > 0)
            {
                ckremote.Checked = true;
                txremoteversions.Text = Program.remotebackupversions.ToString();
            }
            else
            {
                ckremote.Checked = false;
                txremoteversions.Text = Program.remotebackupversions.ToString();
            }





            tabHelp.Text = BradaFen.GetText("Help");
            gblicense.Text = BradaFen.GetText("License");
            btbuy.Text = BradaFen.GetText("Purchase License");
            btupdate.Text = BradaFen.GetText("Update License");

            label13.Text = BradaFen.GetText("iDataStreams Backup");
            label12.Text = BradaFen.GetText("VersionNumber");

            if (!String.IsNullOrEmpty(Program.dataagent_version))
            {

                label12.Text = BradaFen.GetText("Version") + ": " + Program.dataagent_version;
            }



            label11.Text = BradaFen.GetText("shortcopyright");

            label8.Text = BradaFen.GetText("DraneVelInc");
            label10.Text = BradaFen.GetText("All rights reserved");
            label9.Text = BradaFen.GetText("buylicensenote");
            button10.Text = BradaFen.GetText("Close");

            groupBox7.Text = BradaFen.GetText("Help Resources");

            groupBox8.Text = BradaFen.GetText("End User License Agreement");


            linkLabel1.Text = BradaFen.GetText("Follow Quick Start Guide on how to use iDataStreams");

            linkLabel2.Text = BradaFen.GetText("Submit a support request online");

            linkLabel3.Text = BradaFen.GetText("Post a question to iDataStreams Google Group");

            linkLabel4.Text = BradaFen.GetText("Click to Review Terms and Conditions");

            linkLabel5.Text = BradaFen.GetText("Check online user manual");

            linkLabel3.Visible = false;


        }

        private void ProcessingTaskUpdates()
        {
            bool flag = true;

            if (flag)
                Thread.Sleep(10000);

            while (true)
            {
                try
                {
                    String strXml = null;

                    int att = 10;

                    do
                    {
                        strXml = rsdataagent.getBackupHistory(24);

                        if (!String.IsNullOrEmpty(strXml))
                            break;
                        else
                            Thread.Sleep(30000);
                        att--;
                    } while (att > 0);

                    if (!String.IsNullOrEmpty(strXml))
                    {

                        lst_tasks = RX_task.fromXml2List(strXml);
                        try
                        {
                            gvtasks.Invoke(new FillTaskListDelegate(ShowTaskListData));

                        }
                        catch
                        {
                        }
                    }

                    Thread.Sleep(10000);
                }

                catch
                {
                    Thread.Sleep(10000);
                }
            }
        }

        private void ShowTaskListData()
        {
            lock (gvtasks)
            {
                {
                    gvtasks.DataSource = null;
                    if (gvtasks.Rows != null)
                        gvtasks.Rows.Clear();

                    List<TaskObject> outputList = null;
                    if (lst_tasks != null && lst_tasks.Count > 0)
                    {
                        outputList = new List<TaskObject>();
                        for (int i = 0; i < lst_tasks.Count; i++)
                        {
                            TaskObject to = new TaskObject(lst_tasks[i]);
                            outputList.Add(to);
                        }
                    }


                    if (outputList != null)
                    {
                        outputList.Sort(SortTaskObject);
                    }
                    gvtasks.DataSource = outputList;

                    if (lst_tasks == null)
                    {
                        lbTaskTotal.Text = BradaFen.GetText("Total") + ": 0";
                    }
                    else
                    {
                        lbTaskTotal.Text = BradaFen.GetText("Total") + ": " + lst_tasks.Count;
                    }
                }
            }
        }
        int SortTaskObject(TaskObject obj1, TaskObject obj2)
        {
            return obj2.CTime.CompareTo(obj1.CTime);
        }

        internal Int32 LoadDataAgentConfig()
        {
            Int32 iReturnValue = 0;

            originallocalbackupfolder = Program.originallocalbackupfolder;

            txdefaultlocal.Text = originallocalbackupfolder;

            iReturnValue = 0;
            string language = Program.locale;
            dataagent_id = Program.dataagent_id;

            port = Program.dataagent_port;

            isAmazonS3enabled = Program.isAmazonS3enabled;
            isWindowsAzureenabled = Program.isWindowsAzureenabled;
            isAliYunenabled = Program.isAliYunenabled;
            isFTPServerenabled = Program.isFTPServerenabled;

            cbcloudsettings.Items.Clear();
            cbcloudsettings.Items.Add(BradaFen.GetText("Select a Replication Site"));
            cbcloudsettings.SelectedIndex = 0;

            cbcloud.Items.Clear();
            cbcloud.Items.Add(BradaFen.GetText("Select a Replication Site"));
            cbcloud.SelectedIndex = 0;

            cbcloudrestore.Items.Clear();
            cbcloudrestore.Items.Add(BradaFen.GetText("Select a Backup Location"));
            cbcloudrestore.Items.Add(BradaFen.GetText("Local Backup"));
            cbcloudrestore.SelectedIndex = 0;

            if (isAliYunenabled)
            {
                cbcloud.Items.Add(BradaFen.GetText("Ali Yun"));
                cbcloudsettings.Items.Add(BradaFen.GetText("Ali Yun"));
            }

            if (isAmazonS3enabled)
            {
                cbcloud.Items.Add(BradaFen.GetText("Amazon S3"));
                cbcloudsettings.Items.Add(BradaFen.GetText("Amazon S3"));
            }
            if (isFTPServerenabled)
            {
                cbcloud.Items.Add(BradaFen.GetText("FTP Server"));
                cbcloudsettings.Items.Add(BradaFen.GetText("FTP Server"));
            }

            if (isWindowsAzureenabled)
            {
                cbcloud.Items.Add(BradaFen.GetText("Windows Azure Storage"));
                cbcloudsettings.Items.Add(BradaFen.GetText("Windows Azure Storage"));
            }

            if (isAliYunenabled)
            {
                cbcloudrestore.Items.Add(BradaFen.GetText("Ali Yun"));
            }

            if (isAmazonS3enabled)
            {
                cbcloudrestore.Items.Add(BradaFen.GetText("Amazon S3"));
            }
            if (isFTPServerenabled)
            {
                cbcloudrestore.Items.Add(BradaFen.GetText("FTP Server"));
            }
            if (isWindowsAzureenabled)
            {
                cbcloudrestore.Items.Add(BradaFen.GetText("Windows Azure Storage"));
            }


            try
            {

                string strXml = null;

                strXml = rsdataagent.getDataAgentConfig(Program.dataagent);
                dataagent = new RX_dataagent(strXml);

                lst_agents = RX_agent.fromXml2List(strXml);

                if (lst_agents != null && lst_agents.Count > 0)
                {
                    cbAgents.Items.Clear();
                    cbAgentsRestore.Items.Clear();

                    cbAgents.Items.Add(BradaFen.GetText("Select An Agent"));
                    cbAgentsRestore.Items.Add(BradaFen.GetText("Select An Agent"));

                    for (int i = 0; i < lst_agents.Count; i++)
                    {
                        cbAgents.Items.Add(BradaFen.GetText(lst_agents[i].P_name));
                        cbAgentsRestore.Items.Add(BradaFen.GetText(lst_agents[i].P_name));
                    }
                    cbAgents.SelectedIndex = 0;
                    cbAgentsRestore.SelectedIndex = 0;
                }
                else
                    throw new Exception(BradaFen.GetErrorText() + ": " + BradaFen.GetErrorMessage(3055));

                lst_datasets = RX_dataset.fromXml2List(strXml);

                if (lst_datasets != null && lst_datasets.Count > 0)
                {
                    lbTotalDataSets.Text = BradaFen.GetText("Total DataSets") + ": " + lst_datasets.Count;
                    Int64 sizeT = 0;
                    for (int i = 0; i < lst_datasets.Count; i++)
                    {
                        sizeT += lst_datasets[i].P_sizeinbytes;
                    }
                    lbTotalSize.Text = BradaFen.GetText("Total Size") + ": " + dataagent.FormatBytes(sizeT);

                }
                else
                {
                    iReturnValue = 2035;
                }


                gvdatasets.AutoGenerateColumns = false;
                gvdatasets.DataSource = lst_datasets;


                lst_fscontents = RX_fscontent.fromXml2List(strXml);
                lst_dbcontents = RX_dbcontent.fromXml2List(strXml);
                lst_dbcontent_files = RX_dbcontent_file.fromXml2List(strXml);
                lst_excontents = RX_excontent.fromXml2List(strXml);
                lst_bmrcontents = RX_bmrcontent.fromXml2List(strXml);

                lst_syscontents = RX_syscontent.fromXml2List(strXml);

                _licenseInfo = new RX_license(strXml);

                string strIntValue = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_ERROR_CODE.ToString());
                int licenseErrorCode = 0;
                int.TryParse(strIntValue, out licenseErrorCode);

                if (licenseErrorCode != 0)
                {
                    lblicensetype.Text = BradaFen.GetText("Critical") + ": " + BradaFen.GetErrorMessage(licenseErrorCode);

                    lblicensetype.BackColor = Color.Red;

                    lbexpire.Text = BradaFen.GetText("Backup and restore are disabled");

                    int maxgb = 0;
                    string strmaxgb = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_MAX_GB.ToString());

                    int.TryParse(strmaxgb, out maxgb);
                    if (maxgb == 100)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Home or Personal Edition") + " - " + BradaFen.GetText("protect up to") + " 100 GB";
                    }
                    else if (maxgb == 500)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Small Business Edition") + " - " + BradaFen.GetText("protect up to") + " 500 GB";
                    }
                    else if (maxgb == 1024)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Midsize Business Edition") + " - " + BradaFen.GetText("protect up to") + " 1 TB";
                    }
                    else if (maxgb == 10240)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Enterprise Business Edition") + " - " + BradaFen.GetText("protect up to") + " 10 TB";
                    }
                    else if (maxgb == 0)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Data Center Edition") + " - " + BradaFen.GetText("Unlimited");
                    }
                    else
                    {
                        lbmaxgb.Text = BradaFen.GetText("Commercial Edition") + " - " + BradaFen.GetText("protect up to") + " " + maxgb + " GB";
                    }

                    if (!licenseWarningShown)
                    {
                        MessageBox.Show(BradaFen.GetErrorText() + ": " + BradaFen.GetErrorMessage(licenseErrorCode),
                            BradaFen.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        licenseWarningShown = true;
                    }
                }
                else
                {
                    double expiredate =UnixTimeStampConvert.Parse(Convert.ToDouble( _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_VALID_TO.ToString()))).ToOADate();

                    int editioncode = Convert.ToInt32(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_EDITIONCODE.ToString()));

                    string strEdition = BradaFen.GetText("GeneralEdition");

                    if (editioncode == 1)
                    {
                        strEdition = BradaFen.GetText("HomeEdition");
                    }
                    else if (editioncode == 2)
                    {
                        strEdition = BradaFen.GetText("SMBEdition");
                    }
                    else if (editioncode == 3)
                    {
                        strEdition = BradaFen.GetText("EnterpriseEdition");
                    }
                    else if (editioncode == 5)
                    {
                        strEdition = BradaFen.GetText("ArchiveEdition");
                    }
                    else if (editioncode == 6)
                    {
                        strEdition = BradaFen.GetText("GeneralEnterpriseEdition");
                    }
                    else if (editioncode == 7)
                    {
                        strEdition = BradaFen.GetText("GeneralLimitedEdition");
                    }
                    else if (editioncode == 8)
                    {
                        strEdition = BradaFen.GetText("GeneralStandardEdition");
                    }
                    int licensetype = Convert.ToInt32(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_TYPE.ToString()));

                    int maxgb = 0;
                    string strmaxgb = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_MAX_GB.ToString());

                    int.TryParse(strmaxgb, out maxgb);
                    if (maxgb == 100)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Home or Personal Edition") + " - " + BradaFen.GetText("protect up to") + " 100 GB";
                    }
                    else if (maxgb == 500)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Small Business Edition") + " - " + BradaFen.GetText("protect up to") + " 500 GB";
                    }
                    else if (maxgb == 1024)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Midsize Business Edition") + " - " + BradaFen.GetText("protect up to") + " 1 TB";
                    }
                    else if (maxgb == 10240)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Enterprise Business Edition") + " - " + BradaFen.GetText("protect up to") + " 10 TB";
                    }
                    else if (maxgb == 0)
                    {
                        lbmaxgb.Text = BradaFen.GetText("Data Center Edition") + " - " + BradaFen.GetText("Unlimited");
                    }

                    else
                    {
                        lbmaxgb.Text = BradaFen.GetText("Commercial Edition") + " - " + BradaFen.GetText("protect up to") + " " + maxgb + " GB";
                    }

                    if (licensetype == 1)
                    {
                        lblicensetype.Text = BradaFen.GetText("Evaluation License");
                    }
                    else if (licensetype == 4)
                    {
                        lblicensetype.Text = BradaFen.GetText("Full License");
                        lblicensetype.Text += ", " + _licenseInfo.GetAttribute(RX_license.AttributeKey.COMPUTERNAME.ToString());

                    }
                    else if (licensetype == 2)
                    {
                        lblicensetype.Text = BradaFen.GetText("Full License");
                        lblicensetype.Text += ", " + _licenseInfo.GetAttribute(RX_license.AttributeKey.COMPUTERNAME.ToString());

                    }

                    else
                    {
                        lblicensetype.Text = BradaFen.GetText("Unknown");
                    }
                    lblicensetype.BackColor = Color.Transparent;

                    double expire = double.Parse(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_VALID_TO.ToString()));

                    if (expire > 0)
                    {
                        lbexpire.Text = BradaFen.GetText("Expire On") + ": " + UnixTimeStampConvert.Parse(expire).ToLongDateString();






                        if (!licenseWarningShown)
                        {
                            if (UnixTimeStampConvert.Parse(expire) > DateTime.Now)

                            {
                                TimeSpan ts = UnixTimeStampConvert.Parse(expire) - DateTime.Now;

                                if (ts.TotalDays <= 15)
                                {
                                    MessageBox.Show(BradaFen.GetText("License will expire in") + " " +

                                    (int)(UnixTimeStampConvert.Parse(expire) - DateTime.Now).TotalDays + " " + BradaFen.GetText("days"),
                                  BradaFen.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                    licenseWarningShown = true;
                                }
                            }

                            if (UnixTimeStampConvert.Parse(expire) < DateTime.Now)
                            {
                                MessageBox.Show(BradaFen.GetErrorMessage(403),
                                BradaFen.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                licenseWarningShown = true;
                            }
                        }

                    }
                    else
                    {
                        lbexpire.Text = BradaFen.GetText("Never expire");
                        btbuy.Enabled = true;
                    }

                }
            }
            catch (Exception)
            {
                throw new Exception(BradaFen.GetErrorText() + ": " + BradaFen.GetErrorMessage(3055));
            }

            return iReturnValue;
        }

    }





}
