using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RSWinXml;

namespace DorvoRix
{
    partial class RSDataAgentConsoleMain
    {
        private System.ComponentModel.IContainer components = null;

        // State the partial files share.
        private RX_dataagent dataagent;
        private RX_license _licenseInfo;
        private List<RX_agent> lst_agents;
        private List<RX_dataset> lst_datasets;
        private List<RX_task> lst_tasks;
        private List<RX_fscontent> lst_fscontents;
        private List<RX_dbcontent> lst_dbcontents;
        private List<RX_dbcontent_file> lst_dbcontent_files;
        private List<RX_excontent> lst_excontents;
        private List<RX_bmrcontent> lst_bmrcontents;
        private List<RX_syscontent> lst_syscontents;
        private string amazonS3_browse_id;
        private bool isAmazonS3enabled, isWindowsAzureenabled, isAliYunenabled, isFTPServerenabled;
        private Thread tUpdateTaskThread;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabMain = new TabControl();
            this.tabData = new TabPage();
            this.tabBackup = new TabPage();
            this.tabRestore = new TabPage();
            this.tabJobManager = new TabPage();
            this.tabSettings = new TabPage();
            this.tabHelp = new TabPage();
            this.gbdatafile = new GroupBox();
            this.pbAddDataSet = new PictureBox();
            this.pbImportDataSets = new PictureBox();
            this.gvdatasets = new DataGridView();
            this.Backup = new DataGridViewButtonColumn();
            this.Restore = new DataGridViewButtonColumn();
            this.Schedule = new DataGridViewButtonColumn();
            this.Delete = new DataGridViewButtonColumn();
            this.lbTotalDataSets = new Label();
            this.lbTotalSize = new Label();
            this.txdatanotes = new TextBox();
            this.button8 = new Button();
            this.gbDataSet = new GroupBox();
            this.lbAgent = new Label();
            this.cbAgents = new ComboBox();
            this.lbDataSet = new Label();
            this.cbDataSets = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.txdefaultlocal = new TextBox();
            this.button6 = new Button();
            this.lbexfolder = new Label();
            this.gbreplication = new GroupBox();
            this.rdreplicate = new CheckBox();
            this.cbcloud = new ComboBox();
            this.cbdeletelocalbackup = new CheckBox();
            this.lbrestore = new Label();
            this.gbbackuptype = new GroupBox();
            this.rdfullbackup = new RadioButton();
            this.rbincrbackup = new RadioButton();
            this.rbdiffbackup = new RadioButton();
            this.rbfilelevel = new RadioButton();
            this.gbtask = new GroupBox();
            this.gvtaskhistory = new DataGridView();
            this.button1 = new Button();
            this.btsched = new Button();
            this.button2 = new Button();
            this.groupBox1 = new GroupBox();
            this.label4 = new Label();
            this.cbAgentsRestore = new ComboBox();
            this.label3 = new Label();
            this.cbDataSetsRestore = new ComboBox();
            this.groupBox5 = new GroupBox();
            this.label6 = new Label();
            this.cbcloudrestore = new ComboBox();
            this.label7 = new Label();
            this.cblocalbackups = new ComboBox();
            this.groupBox6 = new GroupBox();
            this.tv = new TreeView();
            this.rdrestoreall = new RadioButton();
            this.rdrestoreselected = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.rboriginal = new RadioButton();
            this.rbfolder = new RadioButton();
            this.txrestoretolocalfolder = new TextBox();
            this.button5 = new Button();
            this.rbvhd = new RadioButton();
            this.txvhd = new TextBox();
            this.btvhdfolder = new Button();
            this.label5 = new Label();
            this.button4 = new Button();
            this.button3 = new Button();
            this.groupBox4 = new GroupBox();
            this.gvtasks = new DataGridView();
            this.lbTaskTotal = new Label();
            this.txbackupjobnote = new TextBox();
            this.button9 = new Button();
            this.gbsites = new GroupBox();
            this.cbcloudsettings = new ComboBox();
            this.btupdatesite = new Button();
            this.btremovesite = new Button();
            this.gbretention = new GroupBox();
            this.cklocalversions = new CheckBox();
            this.txlocalversions = new TextBox();
            this.txlocalnote = new TextBox();
            this.ckremote = new CheckBox();
            this.txremoteversions = new TextBox();
            this.txoffsite = new TextBox();
            this.txretentionnote = new TextBox();
            this.btupdateretention = new Button();
            this.button7 = new Button();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label8 = new Label();
            this.label10 = new Label();
            this.gblicense = new GroupBox();
            this.lblicensetype = new Label();
            this.lbexpire = new Label();
            this.lbmaxgb = new Label();
            this.label9 = new Label();
            this.btbuy = new Button();
            this.btupdate = new Button();
            this.groupBox7 = new GroupBox();
            this.linkLabel1 = new LinkLabel();
            this.linkLabel2 = new LinkLabel();
            this.linkLabel3 = new LinkLabel();
            this.linkLabel5 = new LinkLabel();
            this.groupBox8 = new GroupBox();
            this.linkLabel4 = new LinkLabel();
            this.button10 = new Button();
            this.gvTaskContextMenuStrip = new ContextMenuStrip(this.components);
            this.tasklist_TaskListSuspendMenuItem = new ToolStripMenuItem();
            this.tasklist_TaskListResumeMenuItem = new ToolStripMenuItem();
            this.tasklist_TaskListKillMenuItem = new ToolStripMenuItem();
            this.tasklist_TaskListDetailMenuItem = new ToolStripMenuItem();
            this.restorefolderBrowserDialog = new FolderBrowserDialog();
            this.defaultlocalbackupfolderBrowserDialog = new FolderBrowserDialog();

            // tabMain: tab 1 is Backup and tab 2 is Restore
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.TabPages.AddRange(new TabPage[] { this.tabData, this.tabBackup, this.tabRestore, this.tabJobManager, this.tabSettings, this.tabHelp });

            // gvdatasets: columns 0-3 are Backup, Restore, Schedule, Delete
            this.Backup.Name = "Backup";
            this.Restore.Name = "Restore";
            this.Schedule.Name = "Schedule";
            this.Delete.Name = "Delete";
            foreach (DataGridViewButtonColumn action in new[] { this.Backup, this.Restore, this.Schedule, this.Delete })
            {
                action.Text = action.Name;
                action.HeaderText = "";
                action.UseColumnTextForButtonValue = true;
                action.Width = 60;
            }
            this.Restore.ToolTipText = "Restore";
            this.gvdatasets.Columns.AddRange(new DataGridViewColumn[] { this.Backup, this.Restore, this.Schedule, this.Delete,
                TextColumn("DataSetName", "P_name", true), TextColumn("Agent", "P_agent_name", true), TextColumn("Size", "P_sizeString", true),
                TextColumn("CreateTime", "P_ctime", true), TextColumn("DataSetID", "P_id", false), TextColumn("AgentID", "P_agent_id", false) });
            Grid(this.gvdatasets, 200);
            this.gvtasks.Columns.AddRange(new DataGridViewColumn[] { TextColumn("DataSet", "DataSet", true), TextColumn("TaskType", "TaskType", true),
                TextColumn("TaskState", "TaskState", true), TextColumn("Progress", "Progress", true), TextColumn("Processed", "ProcessedSize", true),
                TextColumn("StartTime", "StartTime", true), TextColumn("EndTime", "EndTime", true), TextColumn("TaskID", "TaskId", false),
                TextColumn("TaskStateID", "TaskStateValue", false), TextColumn("AgentTypeID", "AgentTypeID", false), TextColumn("TaskTypeID", "TaskTypeValue", false) });
            Grid(this.gvtasks, 320);
            this.gvtasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvtasks.MultiSelect = false;
            this.gvtasks.ContextMenuStrip = this.gvTaskContextMenuStrip;
            this.gvtaskhistory.Columns.AddRange(new DataGridViewColumn[] { TextColumn("BackupTaskType", "TaskType", true),
                TextColumn("BackupTaskState", "TaskState", true), TextColumn("BackupProgress", "Progress", true),
                TextColumn("BackupProcessed", "ProcessedSize", true), TextColumn("BackupStartTime", "StartTime", true),
                TextColumn("BackupEndTime", "EndTime", true) });
            Grid(this.gvtaskhistory, 140);

            this.gvTaskContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.tasklist_TaskListSuspendMenuItem,
                this.tasklist_TaskListResumeMenuItem, this.tasklist_TaskListKillMenuItem, this.tasklist_TaskListDetailMenuItem });

            foreach (ComboBox combo in new[] { this.cbAgents, this.cbDataSets, this.cbcloud, this.cbAgentsRestore, this.cbDataSetsRestore,
                this.cbcloudrestore, this.cblocalbackups, this.cbcloudsettings })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Width = 260;
            }
            foreach (TextBox note in new[] { this.txdatanotes, this.txbackupjobnote, this.txlocalnote, this.txoffsite, this.txretentionnote })
            {
                note.ReadOnly = true;
                note.Multiline = true;
                note.BorderStyle = BorderStyle.None;
                note.Size = new Size(720, 40);
            }
            foreach (TextBox path in new[] { this.txdefaultlocal, this.txrestoretolocalfolder, this.txvhd })
                path.Width = 360;
            this.txlocalversions.Width = 50;
            this.txremoteversions.Width = 50;
            this.button6.Text = "...";
            this.button5.Text = "...";
            this.btvhdfolder.Text = "...";
            this.pbAddDataSet.Image = Glyph("+");
            this.pbImportDataSets.Image = Glyph("\u21e9");
            this.pbAddDataSet.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbImportDataSets.SizeMode = PictureBoxSizeMode.AutoSize;
            this.tv.Size = new Size(720, 180);
            this.tv.CheckBoxes = true;
            this.tv.ShowNodeToolTips = true;
            this.lblicensetype.AutoSize = true;

            // layout: each tab and group lists its controls in order
            Page(this.tabData, Box(this.gbdatafile, 300, this.pbAddDataSet, this.pbImportDataSets, this.gvdatasets, this.lbTotalDataSets, this.lbTotalSize),
                this.txdatanotes, this.button8);
            Page(this.tabBackup, Box(this.gbDataSet, 56, this.lbAgent, this.cbAgents, this.lbDataSet, this.cbDataSets),
                Box(this.groupBox2, 56, this.txdefaultlocal, this.button6, this.lbexfolder),
                Box(this.gbreplication, 76, this.rdreplicate, this.cbcloud, this.cbdeletelocalbackup, this.lbrestore),
                Box(this.gbbackuptype, 50, this.rdfullbackup, this.rbincrbackup, this.rbdiffbackup, this.rbfilelevel),
                Box(this.gbtask, 180, this.gvtaskhistory), this.button1, this.btsched, this.button2);
            Page(this.tabRestore, Box(this.groupBox1, 56, this.label4, this.cbAgentsRestore, this.label3, this.cbDataSetsRestore),
                Box(this.groupBox5, 76, this.label6, this.cbcloudrestore, this.label7, this.cblocalbackups),
                Box(this.groupBox6, 250, this.tv, this.rdrestoreall, this.rdrestoreselected),
                Box(this.groupBox3, 100, this.rboriginal, this.rbfolder, this.txrestoretolocalfolder, this.button5, this.rbvhd, this.txvhd, this.btvhdfolder, this.label5),
                this.button4, this.button3);
            Page(this.tabJobManager, Box(this.groupBox4, 380, this.gvtasks, this.lbTaskTotal), this.txbackupjobnote, this.button9);
            Page(this.tabSettings, Box(this.gbsites, 60, this.cbcloudsettings, this.btupdatesite, this.btremovesite),
                Box(this.gbretention, 230, this.cklocalversions, this.txlocalversions, this.txlocalnote, this.ckremote, this.txremoteversions, this.txoffsite,
                    this.txretentionnote, this.btupdateretention), this.button7);
            Page(this.tabHelp, this.label13, this.label12, this.label11, this.label8, this.label10,
                Box(this.gblicense, 110, this.lblicensetype, this.lbexpire, this.lbmaxgb, this.label9, this.btbuy, this.btupdate),
                Box(this.groupBox7, 60, this.linkLabel1, this.linkLabel2, this.linkLabel3, this.linkLabel5),
                Box(this.groupBox8, 50, this.linkLabel4), this.button10);

            // handlers
            this.Load += new System.EventHandler(this.RSDataAgentConsoleMain_Load);
            this.gvdatasets.CellClick += new DataGridViewCellEventHandler(this.gvdatasets_CellClick);
            this.pbAddDataSet.Click += new System.EventHandler(this.pbAddDataSet_Click_1);
            this.pbAddDataSet.MouseHover += new System.EventHandler(this.pbAddDataSet_MouseHover);
            this.pbImportDataSets.Click += new System.EventHandler(this.pbImportDataSets_Click);
            this.pbImportDataSets.MouseHover += new System.EventHandler(this.pbImportDataSets_MouseHover);
            this.button8.Click += new System.EventHandler(this.button8_Click);
            this.cbAgents.SelectedIndexChanged += new System.EventHandler(this.cbAgents_SelectedIndexChanged);
            this.cbDataSets.SelectedIndexChanged += new System.EventHandler(this.cbDataSets_SelectedIndexChanged);
            this.button6.Click += new System.EventHandler(this.button6_Click);
            this.cbcloud.SelectedIndexChanged += new System.EventHandler(this.cbcloud_SelectedIndexChanged);
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            this.btsched.Click += new System.EventHandler(this.btsched_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.cbAgentsRestore.SelectedIndexChanged += new System.EventHandler(this.cbAgentsRestore_SelectedIndexChanged);
            this.cbDataSetsRestore.SelectedIndexChanged += new System.EventHandler(this.cbDataSetsRestore_SelectedIndexChanged);
            this.cbcloudrestore.SelectedIndexChanged += new System.EventHandler(this.cbcloudrestore_SelectedIndexChanged);
            this.cblocalbackups.SelectedIndexChanged += new System.EventHandler(this.cblocalbackups_SelectedIndexChanged);
            this.tv.AfterCheck += new TreeViewEventHandler(this.tv_AfterCheck);
            this.rdrestoreall.CheckedChanged += new System.EventHandler(this.rdrestoreall_CheckedChanged);
            this.rdrestoreselected.CheckedChanged += new System.EventHandler(this.rdrestoreselected_CheckedChanged);
            this.rboriginal.CheckedChanged += new System.EventHandler(this.rboriginal_CheckedChanged);
            this.button5.Click += new System.EventHandler(this.button5_Click);
            this.btvhdfolder.Click += new System.EventHandler(this.btvhdfolder_Click);
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.gvTaskContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.gvTaskContextMenuStrip_Opening);
            this.tasklist_TaskListSuspendMenuItem.Click += new System.EventHandler(this.suspendToolStripMenuItem_Click);
            this.tasklist_TaskListResumeMenuItem.Click += new System.EventHandler(this.resumeToolStripMenuItem_Click);
            this.tasklist_TaskListKillMenuItem.Click += new System.EventHandler(this.killToolStripMenuItem_Click);
            this.tasklist_TaskListDetailMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            this.button9.Click += new System.EventHandler(this.button9_Click);
            this.btupdatesite.Click += new System.EventHandler(this.btupdatesite_Click);
            this.btremovesite.Click += new System.EventHandler(this.btremovesite_Click);
            this.btupdateretention.Click += new System.EventHandler(this.btupdateretention_Click);
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.btbuy.Click += new System.EventHandler(this.btbuy_Click);
            this.btupdate.Click += new System.EventHandler(this.btupdate_Click);
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            this.linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            this.linkLabel5.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel5_LinkClicked);
            this.button10.Click += new System.EventHandler(this.button10_Click);

            this.ClientSize = new Size(800, 640);
            this.Controls.Add(this.tabMain);
            this.Name = "RSDataAgentConsoleMain";
        }

        private static DataGridViewTextBoxColumn TextColumn(string name, string property, bool visible)
        {
            return new DataGridViewTextBoxColumn { Name = name, HeaderText = name, DataPropertyName = property, Visible = visible, ReadOnly = true };
        }

        private static void Grid(DataGridView grid, int height)
        {
            grid.Size = new Size(740, height);
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
        }

        /// <summary>A group of the given height showing its controls one after another.</summary>
        private static GroupBox Box(GroupBox box, int height, params Control[] controls)
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (Control control in controls)
            {
                if (control is Label || control is CheckBox || control is RadioButton || control is Button) control.AutoSize = true;
            }
            flow.Controls.AddRange(controls);
            box.Size = new Size(760, height);
            box.Controls.Add(flow);
            return box;
        }

        /// <summary>A tab showing its controls from top to bottom.</summary>
        private static void Page(TabPage page, params Control[] controls)
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            foreach (Control control in controls)
            {
                if (control is Label || control is Button || control is LinkLabel) control.AutoSize = true;
            }
            flow.Controls.AddRange(controls);
            page.Controls.Add(flow);
        }

        private static Bitmap Glyph(string text)
        {
            var bitmap = new Bitmap(28, 28);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                g.Clear(Color.SteelBlue);
                TextRenderer.DrawText(g, text, font, new Rectangle(0, 0, 28, 28), Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            return bitmap;
        }

        private TabControl tabMain;
        private TabPage tabData, tabBackup, tabRestore, tabJobManager, tabSettings, tabHelp;
        private GroupBox gbdatafile, gbDataSet, groupBox2, gbreplication, gbbackuptype, gbtask, groupBox1, groupBox5, groupBox6, groupBox3,
            groupBox4, gbsites, gbretention, gblicense, groupBox7, groupBox8;
        private PictureBox pbAddDataSet, pbImportDataSets;
        private DataGridView gvdatasets, gvtaskhistory, gvtasks;
        private DataGridViewButtonColumn Backup, Restore, Schedule, Delete;
        private Label lbTotalDataSets, lbTotalSize, lbAgent, lbDataSet, lbexfolder, lbrestore, label4, label3, label6, label7, label5,
            lbTaskTotal, label13, label12, label11, label8, label10, lblicensetype, lbexpire, lbmaxgb, label9;
        private TextBox txdatanotes, txdefaultlocal, txrestoretolocalfolder, txvhd, txbackupjobnote, txlocalversions, txlocalnote,
            txremoteversions, txoffsite, txretentionnote;
        private Button button8, button6, button1, btsched, button2, button5, btvhdfolder, button4, button3, button9, btupdatesite,
            btremovesite, btupdateretention, button7, btbuy, btupdate, button10;
        private ComboBox cbAgents, cbDataSets, cbcloud, cbAgentsRestore, cbDataSetsRestore, cbcloudrestore, cblocalbackups, cbcloudsettings;
        private CheckBox cbdeletelocalbackup, cklocalversions, ckremote;
        private RadioButton rdfullbackup, rbincrbackup, rbdiffbackup, rbfilelevel, rdrestoreall, rdrestoreselected, rboriginal, rbfolder, rbvhd;
        private TreeView tv;
        private LinkLabel linkLabel1, linkLabel2, linkLabel3, linkLabel4, linkLabel5;
        private ContextMenuStrip gvTaskContextMenuStrip;
        private ToolStripMenuItem tasklist_TaskListSuspendMenuItem, tasklist_TaskListResumeMenuItem, tasklist_TaskListKillMenuItem,
            tasklist_TaskListDetailMenuItem;
        private FolderBrowserDialog restorefolderBrowserDialog, defaultlocalbackupfolderBrowserDialog;
    }
}
