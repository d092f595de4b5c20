/*
 * Main window of the data agent console. The constructor labels the controls through RSResource
 * text lookups, sets their starting enabled states and starts a background thread that keeps the
 * job grid refreshed. LoadDataAgentConfig is called separately: it fetches one configuration XML
 * string and fills the replication-site lists, the agent lists, the dataset grid and the license
 * panel from it. The refresh thread parses backup history into lst_tasks and then runs
 * ShowTaskListData on the UI thread through gvtasks.Invoke, so lst_tasks is written on one thread
 * and read on the other.
 */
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
        /// <summary>
        /// The id is filled from Program in LoadDataAgentConfig, while the host name keeps its
        /// initial value in this code.
        /// </summary>
        string dataagent_id = "", dataagent_hostname = "localhost";
        /// <summary>
        /// Default port, replaced by Program.dataagent_port when LoadDataAgentConfig runs.
        /// </summary>
        int port = 9091;
        /// <summary>
        /// Copied from Program in LoadDataAgentConfig and shown in txdefaultlocal.
        /// </summary>
        string originallocalbackupfolder = "";
        /// <summary>
        /// One shared client: the refresh thread calls getBackupHistory on it and the UI thread
        /// calls getDataAgentConfig on it.
        /// </summary>
        RSDataAgentConfig rsdataagent = new RSDataAgentConfig();


        private List<RX_dataset> lst_selected_datasets = new List<RX_dataset>();
        private List<RX_dataset> lst_selected_datasets_restore = new List<RX_dataset>();

        private List<string> lst_localbackups = new List<string>();

        private Int64 id = 1;

        /// <summary>
        /// InitializeComponent has to run before SetLocales, because SetLocales looks up grid
        /// columns by name, such as gvdatasets.Columns["DataSetName"], and those columns only exist
        /// once the designer code has built them.
        /// </summary>
        public RSDataAgentConsoleMain()
        {
            InitializeComponent();

            SetLocales();

            tv.ShowNodeToolTips = true;

            // With column generation off, binding a list fills only the designer columns by their
            // property names and adds no extra column for each public property of the bound type.
            gvtaskhistory.AutoGenerateColumns = false;
            gvtasks.AutoGenerateColumns = false;


            // The thread runs ProcessingTaskUpdates, which loops forever; marking it as a
            // background thread lets the process exit when the form closes, even though the loop
            // never returns.
            tUpdateTaskThread = new Thread(new ThreadStart(ProcessingTaskUpdates));
            tUpdateTaskThread.IsBackground = true;

            tUpdateTaskThread.Start();

        }


        /// <summary>
        /// Besides setting localized texts, this sets the starting state: backup folder and
        /// replication controls enabled, Run and Schedule disabled, restore controls disabled, and
        /// the retention check boxes set from Program values.
        /// </summary>
        private void SetLocales()
        {

            this.Text = RSResource.GetText("iDataStreams Backup");

            tasklist_TaskListSuspendMenuItem.Text = RSResource.GetText("Suspend");
            tasklist_TaskListResumeMenuItem.Text = RSResource.GetText("Resume");
            tasklist_TaskListKillMenuItem.Text = RSResource.GetText("Kill");
            tasklist_TaskListDetailMenuItem.Text = RSResource.GetText("Details");


            tabData.Text = RSResource.GetText("Data");

            txdatanotes.Text = RSResource.GetText("datanote");

            gbdatafile.Text = RSResource.GetText("DataSets");



            gvdatasets.Columns["DataSetName"].HeaderText = RSResource.GetText("Name");
            gvdatasets.Columns["Agent"].HeaderText = RSResource.GetText("Agent");
            gvdatasets.Columns["Size"].HeaderText = RSResource.GetText("Size");
            gvdatasets.Columns["CreateTime"].HeaderText = RSResource.GetText("CreateTime");
            gvdatasets.Columns["Agent"].HeaderText = RSResource.GetText("Agent");

            lbTotalDataSets.Text = RSResource.GetText("TotalDataSets") + ": 0";
            lbTotalSize.Text = RSResource.GetText("Total Size") + ": 0";

            button8.Text = RSResource.GetText("Close");


            Schedule.ToolTipText = RSResource.GetText("Schedule");
            Delete.ToolTipText = RSResource.GetText("Delete");
            Backup.ToolTipText = RSResource.GetText("Backup");


            button2.Text = RSResource.GetText("Close");


            tabBackup.Text = RSResource.GetText("Backup");
            gbDataSet.Text = RSResource.GetText("DataSet");
            lbAgent.Text = RSResource.GetText("Agent");
            lbDataSet.Text = RSResource.GetText("DataSet");


            groupBox2.Text = RSResource.GetText("Provide Folder for Backup Data");
            button1.Text = RSResource.GetText("Run It Now");


            lbexfolder.Text = RSResource.GetText("folderexample");
            label5.Text = RSResource.GetText("exfile1example");


            gbreplication.Text = RSResource.GetText("Replication");

            rdreplicate.Text = RSResource.GetText("Replicate backup to") + ":";
            cbdeletelocalbackup.Text = RSResource.GetText("Delete local backup after replication is completed");
            lbrestore.Text = RSResource.GetText("if checked data can only be restored from cloud");

            gbbackuptype.Text = RSResource.GetText("Backup Types");

            rbincrbackup.Text = RSResource.GetText("Incremental");
            rdfullbackup.Text = RSResource.GetText("Full");
            rbdiffbackup.Text = RSResource.GetText("Differential");
            rbfilelevel.Text = RSResource.GetText("File Level VSS");

            btsched.Text = RSResource.GetText("Schedule");

            // Both action buttons start disabled, so neither Run It Now nor Schedule can be
            // pressed while the form is in its initial state.
            button1.Enabled = false;
            btsched.Enabled = false;


            gbtask.Text = RSResource.GetText("Task History");

            gvtaskhistory.Columns["BackupTaskType"].HeaderText = RSResource.GetText("Task Type");
            gvtaskhistory.Columns["BackupTaskState"].HeaderText = RSResource.GetText("Task State");
            gvtaskhistory.Columns["BackupProgress"].HeaderText = RSResource.GetText("Progress");
            gvtaskhistory.Columns["BackupProcessed"].HeaderText = RSResource.GetText("Processed");
            gvtaskhistory.Columns["BackupStartTime"].HeaderText = RSResource.GetText("Start Time");
            gvtaskhistory.Columns["BackupEndTime"].HeaderText = RSResource.GetText("End Time");

            groupBox2.Enabled = true;


            txdefaultlocal.Enabled = true;
            lbexfolder.Enabled = true;
            gbreplication.Enabled = true;
            rdreplicate.Enabled = true;
            cbdeletelocalbackup.Enabled = true;
            lbrestore.Enabled = true;

            tabRestore.Text = RSResource.GetText("Recovery");
            groupBox1.Text = RSResource.GetText("DataSet");
            label4.Text = RSResource.GetText("Agent");

            label3.Text = RSResource.GetText("DataSet");

            groupBox5.Text = RSResource.GetText("Select a Local Backup for Restore");

            button4.Text = RSResource.GetText("Start Restore");
            button3.Text = RSResource.GetText("Close");

            rbfolder.Text = RSResource.GetText("Restore to this folder");
            rboriginal.Text = RSResource.GetText("Restore to original location");

            rbvhd.Text = RSResource.GetText("Restore as a VHD at");

            groupBox3.Text = RSResource.GetText("Destination");

            groupBox6.Text = RSResource.GetText("Browse and Restore");
            label6.Text = RSResource.GetText("Browse backups from") + ":";


            label7.Text = RSResource.GetText("Select a backup to restore") + ":";

            rboriginal.Checked = true;


            // The restore side starts fully disabled, with restore to the original location
            // preselected and restore as a VHD cleared.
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

            // Index 0 is a prompt entry and index 1 is the local backup entry; LoadDataAgentConfig
            // rebuilds this list with the same two leading entries, so service entries start at
            // index 2.
            cbcloudrestore.Items.Add(RSResource.GetText("Select a Backup Location"));
            cbcloudrestore.Items.Add(RSResource.GetText("Local Backup"));
            cbcloudrestore.SelectedIndex = 0;

            groupBox6.Enabled = false;
            groupBox3.Enabled = false;
            button4.Enabled = false;

            rdrestoreall.Text = RSResource.GetText("Restore All");
            rdrestoreselected.Text = RSResource.GetText("Restore Selected");

            groupBox4.Text = RSResource.GetText("RecentJobs");

            tabJobManager.Text = RSResource.GetText("Job Manager");

            txbackupjobnote.Text = RSResource.GetText("backupjobnote");


            groupBox4.Text = RSResource.GetText("Recent Jobs");

            gvtasks.Columns["DataSet"].HeaderText = RSResource.GetText("DataSet");

            gvtasks.Columns["TaskState"].HeaderText = RSResource.GetText("Task State");
            gvtasks.Columns["TaskType"].HeaderText = RSResource.GetText("Task Type");
            gvtasks.Columns["Progress"].HeaderText = RSResource.GetText("Progress");
            gvtasks.Columns["Processed"].HeaderText = RSResource.GetText("Processed");
            gvtasks.Columns["StartTime"].HeaderText = RSResource.GetText("Start Time");
            gvtasks.Columns["EndTime"].HeaderText = RSResource.GetText("End Time");

            button9.Text = RSResource.GetText("Close");

            lbTaskTotal.Text = RSResource.GetText("Total") + ": 0";

            gbsites.Text = RSResource.GetText("Replication Sites");

            btupdatesite.Text = RSResource.GetText("Modify");
            btremovesite.Text = RSResource.GetText("Remove Credentials");

            tabSettings.Text = RSResource.GetText("Settings");
            gbretention.Text = RSResource.GetText("Backup Retention");

            txlocalnote.Text = RSResource.GetText("retentionlocalnote");
            txoffsite.Text = RSResource.GetText("retentionoffsitenote");

            txretentionnote.Text = RSResource.GetText("retentionnote");


            btupdateretention.Text = RSResource.GetText("Update Retention");
            button7.Text = RSResource.GetText("Close");



            // A positive count ticks the box, and zero or less leaves it unticked, but the text
            // box shows the number either way; for example, 0 leaves the box unticked with "0" in
            // the text box.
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
          
            // Same rule as the local count: positive ticks the box, otherwise it stays unticked,
            // and the number is shown in both cases.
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





            tabHelp.Text = RSResource.GetText("Help");
            gblicense.Text = RSResource.GetText("License");
            btbuy.Text = RSResource.GetText("Purchase License");
            btupdate.Text = RSResource.GetText("Update License");

            label13.Text = RSResource.GetText("iDataStreams Backup");
            label12.Text = RSResource.GetText("VersionNumber");

            // The version label is replaced by "Version: x" only when Program supplies a non-empty
            // version; otherwise it keeps the "VersionNumber" text looked up above.
            if (!String.IsNullOrEmpty(Program.dataagent_version))
            {

                label12.Text = RSResource.GetText("Version") + ": " + Program.dataagent_version;
            }



            label11.Text = RSResource.GetText("shortcopyright");

            label8.Text = RSResource.GetText("DraneVelInc");
            label10.Text = RSResource.GetText("All rights reserved");
            label9.Text = RSResource.GetText("buylicensenote");
            button10.Text = RSResource.GetText("Close");

            groupBox7.Text = RSResource.GetText("Help Resources");

            groupBox8.Text = RSResource.GetText("End User License Agreement");


            linkLabel1.Text = RSResource.GetText("Follow Quick Start Guide on how to use iDataStreams");

            linkLabel2.Text = RSResource.GetText("Submit a support request online");

            linkLabel3.Text = RSResource.GetText("Post a question to iDataStreams Google Group");

            linkLabel4.Text = RSResource.GetText("Click to Review Terms and Conditions");

            linkLabel5.Text = RSResource.GetText("Check online user manual");

            linkLabel3.Visible = false;


        }

        /// <summary>
        /// Waits 10 seconds before the first fetch, then repeats forever: up to 10 attempts to get
        /// history, with a 30-second pause after each empty result, then a grid refresh if data
        /// came back, then a 10-second pause.
        /// </summary>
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

                    // Trace with no data: att goes 10, 9, … down to 1, with a 30-second sleep each
                    // time, and the loop ends when att reaches 0. That is 300 seconds; strXml is
                    // still empty, so the grid is left untouched and the outer loop sleeps 10
                    // seconds before starting again.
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

                        // The parsed list is stored in the shared field before Invoke, because
                        // ShowTaskListData takes no arguments and reads lst_tasks itself.
                        lst_tasks = RX_task.fromXml2List(strXml);
                        try
                        {
                            // Invoke runs ShowTaskListData on the UI thread and blocks until it
                            // finishes. Any exception from it, for example when the grid has no
                            // window handle yet or has been disposed, is dropped, and the next
                            // cycle tries again.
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
                    // Any other failure in the cycle, including from getBackupHistory or parsing,
                    // only delays the next attempt by 10 seconds, so the thread keeps running.
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        /// Rebuilds the job grid from lst_tasks: it unbinds the grid, wraps each RX_task in a
        /// TaskObject, sorts them newest first, binds the result and updates the total label. When
        /// lst_tasks is null or empty, the grid is bound to null, so it is empty, and the total
        /// shows 0.
        /// </summary>
        private void ShowTaskListData()
        {
            lock (gvtasks)
            {
                {
                    // The old source has to be detached first, because DataGridView.Rows.Clear is
                    // not allowed on a data-bound grid.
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
                        lbTaskTotal.Text = RSResource.GetText("Total") + ": 0";
                    }
                    else
                    {
                        // The total counts lst_tasks entries, which is the same number as the rows
                        // bound just above.
                        lbTaskTotal.Text = RSResource.GetText("Total") + ": " + lst_tasks.Count;
                    }
                }
            }
        }
        /// <summary>
        /// Comparer for List.Sort that compares obj2 with obj1, the reverse of the usual order, so
        /// later CTime values come first; for example, tasks with CTime 200 and 100 end up ordered
        /// 200, then 100.
        /// </summary>
        int SortTaskObject(TaskObject obj1, TaskObject obj2)
        {
            return obj2.CTime.CompareTo(obj1.CTime);
        }

        /// <summary>
        /// Copies settings from Program, rebuilds the replication and restore location lists, then
        /// fetches the configuration XML once and parses agents, datasets, content lists and
        /// license data from it. Returns 0, or console_no_dataset_found when there are no datasets.
        /// Any exception inside the try, including the one thrown when no agents are found, comes
        /// out as a new exception carrying error 3055.
        /// </summary>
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

            // Each list is cleared before it is filled, so repeated calls do not pile up duplicate
            // entries; the prompt always sits at index 0.
            cbcloudsettings.Items.Clear();
            cbcloudsettings.Items.Add(RSResource.GetText("Select a Replication Site"));
            cbcloudsettings.SelectedIndex = 0;

            cbcloud.Items.Clear();
            cbcloud.Items.Add(RSResource.GetText("Select a Replication Site"));
            cbcloud.SelectedIndex = 0;

            cbcloudrestore.Items.Clear();
            cbcloudrestore.Items.Add(RSResource.GetText("Select a Backup Location"));
            cbcloudrestore.Items.Add(RSResource.GetText("Local Backup"));
            cbcloudrestore.SelectedIndex = 0;

            // Enabled services are appended in the fixed order of these if blocks. For example,
            // with only the second and fourth services enabled, cbcloud holds the prompt at 0 and
            // those two services at 1 and 2.
            if (isAliYunenabled)
            {
                cbcloud.Items.Add(RSResource.GetText("Ali Yun"));
                cbcloudsettings.Items.Add(RSResource.GetText("Ali Yun"));
            }

            if (isAmazonS3enabled)
            {
                cbcloud.Items.Add(RSResource.GetText("Amazon S3"));
                cbcloudsettings.Items.Add(RSResource.GetText("Amazon S3"));
            }
            if (isFTPServerenabled)
            {
                cbcloud.Items.Add(RSResource.GetText("FTP Server"));
                cbcloudsettings.Items.Add(RSResource.GetText("FTP Server"));
            }

            if (isWindowsAzureenabled)
            {
                cbcloud.Items.Add(RSResource.GetText("Windows Azure Storage"));
                cbcloudsettings.Items.Add(RSResource.GetText("Windows Azure Storage"));
            }

            // The restore list gets the same services in the same order, but it is offset by one
            // more because of its Local Backup entry; a service at index 1 in cbcloud is at index
            // 2 here.
            if (isAliYunenabled)
            {
                cbcloudrestore.Items.Add(RSResource.GetText("Ali Yun"));
            }

            if (isAmazonS3enabled)
            {
                cbcloudrestore.Items.Add(RSResource.GetText("Amazon S3"));
            }
            if (isFTPServerenabled)
            {
                cbcloudrestore.Items.Add(RSResource.GetText("FTP Server"));
            }
            if (isWindowsAzureenabled)
            {
                cbcloudrestore.Items.Add(RSResource.GetText("Windows Azure Storage"));
            }


            try
            {

                string strXml = null;

                // This one XML string is the input for RX_dataagent, every fromXml2List call below
                // and RX_license.
                strXml = rsdataagent.getDataAgentConfig(Program.dataagent);
                dataagent = new RX_dataagent(strXml);

                lst_agents = RX_agent.fromXml2List(strXml);

                // Both agent lists are rebuilt only when at least one agent parsed, with a prompt
                // at index 0, so agent i sits at index i + 1. The else branch throws, and the
                // catch at the end turns that into error 3055.
                if (lst_agents != null && lst_agents.Count > 0)
                {
                    cbAgents.Items.Clear();
                    cbAgentsRestore.Items.Clear();

                    cbAgents.Items.Add(RSResource.GetText("Select An Agent"));
                    cbAgentsRestore.Items.Add(RSResource.GetText("Select An Agent"));

                    for (int i = 0; i < lst_agents.Count; i++)
                    {
                        cbAgents.Items.Add(RSResource.GetText(lst_agents[i].P_name));
                        cbAgentsRestore.Items.Add(RSResource.GetText(lst_agents[i].P_name));
                    }
                    cbAgents.SelectedIndex = 0;
                    cbAgentsRestore.SelectedIndex = 0;
                }
                else
                    throw new Exception(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(BelriVan.RSC_errorcode.dataagent_fail_to_load_client_config));

                lst_datasets = RX_dataset.fromXml2List(strXml);

                // The total size is the sum of P_sizeinbytes; for example, datasets of 1,000 and
                // 2,500 bytes give 3,500, which FormatBytes turns into display text. With no
                // datasets, the labels keep their earlier text and only the return code changes.
                if (lst_datasets != null && lst_datasets.Count > 0)
                {
                    lbTotalDataSets.Text = RSResource.GetText("Total DataSets") + ": " + lst_datasets.Count;
                    Int64 sizeT = 0;
                    for (int i = 0; i < lst_datasets.Count; i++)
                    {
                        sizeT += lst_datasets[i].P_sizeinbytes;
                    }
                    lbTotalSize.Text = RSResource.GetText("Total Size") + ": " + dataagent.FormatBytes(sizeT);

                }
                else
                {
                    iReturnValue = BelriVan.RSC_errorcode.console_no_dataset_found;
                }


                gvdatasets.AutoGenerateColumns = false;
                // The grid is bound even when the list is null or empty, which leaves it showing
                // no rows.
                gvdatasets.DataSource = lst_datasets;


                lst_fscontents = RX_fscontent.fromXml2List(strXml);
                lst_dbcontents = RX_dbcontent.fromXml2List(strXml);
                lst_dbcontent_files = RX_dbcontent_file.fromXml2List(strXml);
                lst_excontents = RX_excontent.fromXml2List(strXml);
                lst_bmrcontents = RX_bmrcontent.fromXml2List(strXml);

                lst_syscontents = RX_syscontent.fromXml2List(strXml);

                _licenseInfo = new RX_license(strXml);

                // A missing or non-numeric error code leaves licenseErrorCode at 0 after TryParse,
                // so that case takes the no-error branch.
                string strIntValue = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_ERROR_CODE.ToString());
                int licenseErrorCode = 0;
                int.TryParse(strIntValue, out licenseErrorCode);

                if (licenseErrorCode != 0)
                {
                    // A non-zero code turns the license label red and shows the error message. The
                    // Transparent assignment in the other branch undoes the red on a later call.
                    lblicensetype.Text = RSResource.GetText("Critical") + ": " + RSResource.GetErrorMessage(licenseErrorCode);

                    lblicensetype.BackColor = Color.Red;

                    lbexpire.Text = RSResource.GetText("Backup and restore are disabled");

                    // 100, 500, 1024 and 10240 map to named tiers and 0 means unlimited; any other
                    // value, such as 2048, is shown as "Commercial Edition - protect up to 2048
                    // GB". A missing or non-numeric value parses to 0 and so shows as unlimited.
                    int maxgb = 0;
                    string strmaxgb = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_MAX_GB.ToString());

                    int.TryParse(strmaxgb, out maxgb);
                    if (maxgb == 100)
                    {
                        lbmaxgb.Text = RSResource.GetText("Home or Personal Edition") + " - " + RSResource.GetText("protect up to") + " 100 GB";
                    }
                    else if (maxgb == 500)
                    {
                        lbmaxgb.Text = RSResource.GetText("Small Business Edition") + " - " + RSResource.GetText("protect up to") + " 500 GB";
                    }
                    else if (maxgb == 1024)
                    {
                        lbmaxgb.Text = RSResource.GetText("Midsize Business Edition") + " - " + RSResource.GetText("protect up to") + " 1 TB";
                    }
                    else if (maxgb == 10240)
                    {
                        lbmaxgb.Text = RSResource.GetText("Enterprise Business Edition") + " - " + RSResource.GetText("protect up to") + " 10 TB";
                    }
                    else if (maxgb == 0)
                    {
                        lbmaxgb.Text = RSResource.GetText("Data Center Edition") + " - " + RSResource.GetText("Unlimited");
                    }
                    else
                    {
                        lbmaxgb.Text = RSResource.GetText("Commercial Edition") + " - " + RSResource.GetText("protect up to") + " " + maxgb + " GB";
                    }

                    // licenseWarningShown is a field, so each license popup appears at most once
                    // across repeated calls, not once per call.
                    if (!licenseWarningShown)
                    {
                        MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(licenseErrorCode),
                            RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        licenseWarningShown = true;
                    }
                }
                else
                {
                    double expiredate =UnixTimeStampConvert.Parse(Convert.ToDouble( _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_VALID_TO.ToString()))).ToOADate();

                    int editioncode = Convert.ToInt32(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_EDITIONCODE.ToString()));

                    string strEdition = RSResource.GetText("GeneralEdition");

                    // Codes 1, 2, 3, 5, 6, 7 and 8 pick specific edition texts, and any other
                    // code, 4 included, keeps the general text.
                    if (editioncode == 1)
                    {
                        strEdition = RSResource.GetText("HomeEdition");
                    }
                    else if (editioncode == 2)
                    {
                        strEdition = RSResource.GetText("SMBEdition");
                    }
                    else if (editioncode == 3)
                    {
                        strEdition = RSResource.GetText("EnterpriseEdition");
                    }
                    else if (editioncode == 5)
                    {
                        strEdition = RSResource.GetText("ArchiveEdition");
                    }
                    else if (editioncode == 6)
                    {
                        strEdition = RSResource.GetText("GeneralEnterpriseEdition");
                    }
                    else if (editioncode == 7)
                    {
                        strEdition = RSResource.GetText("GeneralLimitedEdition");
                    }
                    else if (editioncode == 8)
                    {
                        strEdition = RSResource.GetText("GeneralStandardEdition");
                    }
                    // Type 1 is shown as evaluation, types 2 and 4 both as full license followed
                    // by the COMPUTERNAME attribute, and anything else as unknown.
                    int licensetype = Convert.ToInt32(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_TYPE.ToString()));

                    int maxgb = 0;
                    string strmaxgb = _licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_MAX_GB.ToString());

                    int.TryParse(strmaxgb, out maxgb);
                    if (maxgb == 100)
                    {
                        lbmaxgb.Text = RSResource.GetText("Home or Personal Edition") + " - " + RSResource.GetText("protect up to") + " 100 GB";
                    }
                    else if (maxgb == 500)
                    {
                        lbmaxgb.Text = RSResource.GetText("Small Business Edition") + " - " + RSResource.GetText("protect up to") + " 500 GB";
                    }
                    else if (maxgb == 1024)
                    {
                        lbmaxgb.Text = RSResource.GetText("Midsize Business Edition") + " - " + RSResource.GetText("protect up to") + " 1 TB";
                    }
                    else if (maxgb == 10240)
                    {
                        lbmaxgb.Text = RSResource.GetText("Enterprise Business Edition") + " - " + RSResource.GetText("protect up to") + " 10 TB";
                    }
                    else if (maxgb == 0)
                    {
                        lbmaxgb.Text = RSResource.GetText("Data Center Edition") + " - " + RSResource.GetText("Unlimited");
                    }

                    else
                    {
                        lbmaxgb.Text = RSResource.GetText("Commercial Edition") + " - " + RSResource.GetText("protect up to") + " " + maxgb + " GB";
                    }

                    if (licensetype == 1)
                    {
                        lblicensetype.Text = RSResource.GetText("Evaluation License");
                    }
                    else if (licensetype == 4)
                    {
                        lblicensetype.Text = RSResource.GetText("Full License");
                        lblicensetype.Text += ", " + _licenseInfo.GetAttribute(RX_license.AttributeKey.COMPUTERNAME.ToString());

                    }
                    else if (licensetype == 2)
                    {
                        lblicensetype.Text = RSResource.GetText("Full License");
                        lblicensetype.Text += ", " + _licenseInfo.GetAttribute(RX_license.AttributeKey.COMPUTERNAME.ToString());

                    }

                    else
                    {
                        lblicensetype.Text = RSResource.GetText("Unknown");
                    }
                    lblicensetype.BackColor = Color.Transparent;

                    // The value is a Unix timestamp converted by UnixTimeStampConvert.Parse; 0 or
                    // less takes the else branch, which shows the never-expire text and enables
                    // the buy button.
                    double expire = double.Parse(_licenseInfo.GetAttribute(RX_license.AttributeKey.LICENSE_VALID_TO.ToString()));

                    if (expire > 0)
                    {
                        lbexpire.Text = RSResource.GetText("Expire On") + ": " + UnixTimeStampConvert.Parse(expire).ToLongDateString();






                        if (!licenseWarningShown)
                        {
                            // A future expiry within 15 days warns with the whole days left, the
                            // fraction cut off by the int cast; for example, 3.7 days shows "3
                            // days". With more than 15 days left there is no popup and the flag
                            // stays false, so later calls check again.
                            if (UnixTimeStampConvert.Parse(expire) > DateTime.Now)

                            {
                                TimeSpan ts = UnixTimeStampConvert.Parse(expire) - DateTime.Now;

                                if (ts.TotalDays <= 15)
                                {
                                    MessageBox.Show(RSResource.GetText("License will expire in") + " " +

                                    (int)(UnixTimeStampConvert.Parse(expire) - DateTime.Now).TotalDays + " " + RSResource.GetText("days"),
                                  RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                    licenseWarningShown = true;
                                }
                            }

                            // An expiry already in the past shows the message for error 403 and
                            // sets the flag, so this warning is also shown only once.
                            if (UnixTimeStampConvert.Parse(expire) < DateTime.Now)
                            {
                                MessageBox.Show(RSResource.GetErrorMessage(403),
                                RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                licenseWarningShown = true;
                            }
                        }

                    }
                    else
                    {
                        lbexpire.Text = RSResource.GetText("Never expire");
                        btbuy.Enabled = true;
                    }

                }
            }
            catch (Exception)
            {
                // The original exception is replaced, so callers only see the error 3055 text,
                // whether the failure came from fetching the XML, from parsing it or from the
                // missing-agent check above.
                throw new Exception(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(3055));
            }

            // Reached only when nothing threw: 0 when datasets were found,
            // console_no_dataset_found otherwise.
            return iReturnValue;
        }

    }





}
