/*
 * Event handlers for the restore tab, the dataset grid and the task context menu of the main
 * console form. The restore handlers run in a chain. Choosing a dataset resets the restore source.
 * Choosing a source fills cblocalbackups and the parallel list lst_localbackups, or opens a browse
 * dialog for file-system agents. The restore choice then builds checked nodes in tv, which
 * FillNode turns into RX_sched_fsobject entries. Every restore combo keeps a placeholder at index
 * 0, so the backing list entry for a selection is always at SelectedIndex - 1 and the handlers
 * need a real item chosen before they index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RSWinXml ;
using TaldeDor;
using DorvoRix.Comm;
using RSWinConnection;
using BelriVan;
using RSWinUtil;
using CynoFen;
using System.Net.Sockets;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.ServiceProcess;

namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        /// <summary>
        /// Collects the checked selection under tn into sfLst, stamping each entry with sched_id
        /// and the current restore dataset's id. A checked node stands for its whole subtree, so it
        /// is added alone and its children are not visited. For an unchecked node, each checked
        /// child is added and each unchecked child is searched recursively. For example, root
        /// unchecked, child A checked, child B unchecked with grandchild C checked gives [A, C].
        /// The result is the same whatever the depth.
        /// </summary>
        private void FillNode(string sched_id, TreeNode tn, List<RX_sched_fsobject> sfLst)
        {
            // Needs a dataset chosen in cbDataSetsRestore; with the placeholder selected the index
            // is -1 and the list lookup throws.
            RX_dataset selected_dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
            string ds_id = selected_dataset.P_id;
            if (tn.Checked)
            {               
                // Tags are either ready-made RX_sched_fsobject entries, as set by the local-backup
                // browse in cbcloudrestore_SelectedIndexChanged, or plain path strings, as set by
                // rdrestoreall_CheckedChanged. Each kind gets its own branch.
                if (tn.Tag is RX_sched_fsobject)
                {
                    RX_sched_fsobject sf = (RX_sched_fsobject)tn.Tag;
                    sf.SetAttribute(RX_sched_fsobject.AttributeKey.sched_id.ToString(), sched_id);
                    sf.SetAttribute(RX_sched_fsobject.AttributeKey.dataset_id.ToString(), ds_id);
                    if (rdrestoreselected.Checked)
                    {
                        // The current value of id is written and id is then raised by one, so
                        // entries added in one pass get increasing values. This happens only in
                        // restore-selected mode; in restore-all mode no id attribute is set here.
                        sf.SetAttribute(RX_sched_fsobject.AttributeKey.id.ToString(), Convert.ToString(id ++));
                    }
                    sfLst.Add(sf);
                }
                else
                {
                    // A string tag is taken as the file-system path of the entry. A checked node
                    // must therefore carry a non-null tag, or ToString throws.
                    string path = tn.Tag.ToString();
                    RX_sched_fsobject newsf = new RX_sched_fsobject();
                    newsf.SetAttribute(RX_sched_fsobject.AttributeKey.sched_id.ToString(), sched_id);
                    newsf.SetAttribute(RX_sched_fsobject.AttributeKey.dataset_id.ToString(), ds_id);
                    newsf.SetAttribute(RX_sched_fsobject.AttributeKey.fspath.ToString(), path);
                    
                   
                    if (rdrestoreselected.Checked)
                    {
                        newsf.SetAttribute(RX_sched_fsobject.AttributeKey.id.ToString(), Convert.ToString(id ++));
                        
                    }
                    sfLst.Add(newsf);

                }
            }
            else
            {
                // Only the direct children are checked here; deeper levels are reached through the
                // recursive call for unchecked children.
                foreach (TreeNode neighbourNode in tn.Nodes)
                {
                    if (neighbourNode.Checked)
                    {                        
                        // Same two tag kinds and same stamping as the checked-node branch above,
                        // applied to one child.
                        if (neighbourNode.Tag is RX_sched_fsobject)
                        {
                            RX_sched_fsobject sf = (RX_sched_fsobject)neighbourNode.Tag;
                            sf.SetAttribute(RX_sched_fsobject.AttributeKey.sched_id.ToString(), sched_id);
                            sf.SetAttribute(RX_sched_fsobject.AttributeKey.dataset_id.ToString(), ds_id);
                            if (rdrestoreselected.Checked)
                            {
                                sf.SetAttribute(RX_sched_fsobject.AttributeKey.id.ToString(), Convert.ToString(id ++));
                            }
                            sfLst.Add(sf);
                        }
                        else
                        {
                            string path = neighbourNode.Tag.ToString();
                            RX_sched_fsobject newsf = new RX_sched_fsobject();
                            newsf.SetAttribute(RX_sched_fsobject.AttributeKey.sched_id.ToString(), sched_id);
                            newsf.SetAttribute(RX_sched_fsobject.AttributeKey.dataset_id.ToString(), ds_id);
                            newsf.SetAttribute(RX_sched_fsobject.AttributeKey.fspath.ToString(), path);
                            
                            if (rdrestoreselected.Checked)
                            {
                                newsf.SetAttribute(RX_sched_fsobject.AttributeKey.id.ToString(), Convert.ToString(id ++));
                                
                            }

                            sfLst.Add(newsf);
                            
                        }
                    }
                    else
                    {
                        // The recursion stops at the leaves, since an empty Nodes collection skips
                        // the loop.
                        FillNode(sched_id, neighbourNode, sfLst);
                    }                   
                }
            }
        }

        /// <summary>
        /// Picks a restore target folder; choosing one also switches the target to the folder
        /// option, so the user need not select it separately.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (restorefolderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;
            txrestoretolocalfolder.Text = restorefolderBrowserDialog.SelectedPath;
            rbfolder.Checked = true;
        }

        /// <summary>
        /// Sets the default local backup folder text; cancelling the dialog leaves the current text
        /// unchanged.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (defaultlocalbackupfolderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;
            txdefaultlocal.Text = defaultlocalbackupfolderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Reacts to the restore-source choice. Index 0 is the placeholder and disables the restore
        /// groups. Other items are matched against the translated labels from RSResource.GetText,
        /// so the combo items must hold exactly those translated strings. Each real source needs a
        /// dataset to be chosen. Without one, the source is set back to 0, which raises this
        /// handler again and takes the disable path.
        /// </summary>
        private void cbcloudrestore_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbcloudrestore.SelectedIndex == 0)
            {
                groupBox6.Enabled = false;
                groupBox3.Enabled = false;
                button4.Enabled = false;
                return;
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Local Backup")))
            {                
                // The dataset and agent lists are both read at SelectedIndex - 1, so both combos
                // must be past their placeholders.
                if (cbDataSetsRestore.SelectedIndex > 0)
                {
                    RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    RX_agent agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];
                    int agenttype = agent.P_agenttype_id;
                    // File-system agents browse the contents of their local backup in a dialog.
                    // Other agent types only list backup folders by timestamp.
                    if (RSC_agenttype.IsFileSystem(agenttype))
                    {                        
                        string ds_id = ds.P_id;
                        tv.Nodes.Clear();
                        tv.Enabled = true;
                        DataSetBrowseLocalBackup dsb = new DataSetBrowseLocalBackup();
                        dsb.DataAgent = dataagent;
                        dsb.Agent = agent;  
                        
                        List<RX_fscontent> fsLst =new List<RX_fscontent>();
                        // Keeps only the content records of the chosen dataset, comparing ids
                        // case-insensitively. An empty result still opens the dialog.
                        for (int i = 0; i < lst_fscontents.Count; i++)
                        {
                            if ((lst_fscontents[i].P_dataset_id).ToLower().Equals(ds_id.ToLower()))
                            {
                                fsLst.Add(lst_fscontents[i]);
                            }
                        }
                        dsb.FSContents = fsLst;
                        dsb.DataSet = ds;
                        // The dialog is modal. SchedFSObjects is read only after it closes, and a
                        // null or empty result leaves tv cleared and the controls unchanged.
                        dsb.ShowDialog();
                        List<RX_sched_fsobject> sfLst = dsb.SchedFSObjects;
                        if (sfLst != null && sfLst.Count > 0)
                        {
                            tv.Nodes.Clear();
                            TreeNode tn = new TreeNode(ds.P_name);
                            // The root tag "0" is a string, so if FillNode receives this root
                            // while it is checked it creates one entry with fspath "0". The
                            // children carry the selected objects themselves.
                            tn.Tag = "0";
                            tv.Nodes.Add(tn);
                            tn.Checked = true;
                            foreach (RX_sched_fsobject sf in sfLst)
                            {
                                TreeNode ctn = new TreeNode(sf.P_fsobject_path);
                                ctn.Tag = sf;
                                ctn.Checked = true;
                                tn.Nodes.Add(ctn);
                            }
                            // The tree mirrors a selection the user has already made, so
                            // restore-selected mode is set and the restore-target controls are
                            // enabled with original location as the default.
                            rdrestoreselected.Checked = true;
                            tv.ExpandAll();
                            groupBox3.Enabled = true;
                            rboriginal.Enabled = true;
                            rboriginal.Checked = true;
                            rbfolder.Enabled = true;
                            txrestoretolocalfolder.Enabled = true;
                            label5.Enabled = true;
                            button4.Enabled = true;
                        }
                    }
                    else
                    {
                        groupBox5.Enabled = true;
                        cblocalbackups.Enabled = true;
                        // The combo and lst_localbackups are cleared together and filled in step.
                        // The combo holds one extra placeholder item first, so combo index k
                        // matches list index k - 1.
                        cblocalbackups.Items.Clear();
                        lst_localbackups.Clear();
                        cblocalbackups.Items.Add("Select a Backup");
                        List<RX_fspath> backupLst = rsdataagent.getLocalBackups(dataagent, ds);
                        if (backupLst != null && backupLst.Count > 0)
                        {
                            for (int i = 0; i < backupLst.Count; i++)
                            {
                                string p = backupLst[i].GetAttribute(RX_fspath.AttributeKey.path.ToString());
                                // The first twelve characters of each backup path are read as year
                                // (4), month, day, hour and minute (2 each), and seconds are fixed
                                // at 00. A path shorter than twelve characters makes Substring
                                // throw, and non-digit characters make Parse throw.
                                string year = p.Substring(0, 4);
                                string month = p.Substring(4, 2);
                                string day = p.Substring(6, 2);
                                string hour = p.Substring(8, 2);
                                string minute = p.Substring(10, 2);
                                // DateTime.Parse reads the built string with the current culture,
                                // and dt.ToString() shows it in that culture's format. The raw
                                // path, not the display text, is what lst_localbackups keeps.
                                System.DateTime dt = System.DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");                                
                                cblocalbackups.Items.Add(RSResource.GetText("Backup on") + " " + dt.ToString());                                
                                lst_localbackups.Add(p);
                            }
                        }
                        else
                        {
                            MessageBox.Show(RSResource.GetText("No local backup is found"), RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Selects the placeholder even when nothing was found, so no backup counts
                        // as chosen until the user picks one.
                        cblocalbackups.SelectedIndex = 0;
                    }

                }
                else
                {
                    // Setting the source back to 0 raises this handler again, and the index-0
                    // branch disables the restore groups.
                    cbcloudrestore.SelectedIndex = 0;
                    return;
                }
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Amazon S3")))
            {
                if (cbDataSetsRestore.SelectedIndex > 0)
                {
                    // The cloud branches follow the local non-file-system steps: placeholder,
                    // parallel path list, timestamp parse. Only the listing call and the warning
                    // text differ.
                    groupBox5.Enabled = true;
                    cblocalbackups.Enabled = true;
                    cblocalbackups.Items.Clear();
                    lst_localbackups.Clear();
                    cblocalbackups.Items.Add("Select a Backup");
                    RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    
                    // The Amazon S3 listing for the chosen dataset; a null or empty result leads
                    // to the warning below.
                    List<RX_fspath> backupLst = rsdataagent.getAmazonS3Backups(dataagent, ds);
                    if (backupLst != null && backupLst.Count > 0)
                    {
                        for (int i = 0; i < backupLst.Count; i++)
                        {
                            string p = backupLst[i].GetAttribute(RX_fspath.AttributeKey.path.ToString());
                            // Same twelve-character timestamp layout as the local branch, with the
                            // same exceptions for short or non-numeric paths.
                            string year = p.Substring(0, 4);
                            string month = p.Substring(4, 2);
                            string day = p.Substring(6, 2);
                            string hour = p.Substring(8, 2);
                            string minute = p.Substring(10, 2);
                            System.DateTime dt = System.DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");
                            cblocalbackups.Items.Add(RSResource.GetText("Backup on") + " " + dt.ToString());
                            lst_localbackups.Add(p);
                        }
                    }
                    else
                    {
                        MessageBox.Show(RSResource.GetText("No backup in Amazon S3 is found"), RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Leaves the placeholder selected so no S3 backup counts as chosen until the
                    // user picks one.
                    cblocalbackups.SelectedIndex = 0;
                }
                else
                {
                    cbcloudrestore.SelectedIndex = 0;
                    return;
                }
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Windows Azure Storage")))
            {
                if (cbDataSetsRestore.SelectedIndex > 0)
                {
                    // Azure branch, same steps as the S3 branch with its own listing call.
                    groupBox5.Enabled = true;
                    cblocalbackups.Enabled = true;
                    cblocalbackups.Items.Clear();
                    lst_localbackups.Clear();
                    cblocalbackups.Items.Add("Select a Backup");
                    RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];

                    // The listing call that returns the Azure backups for the chosen dataset.
                    List<RX_fspath> backupLst = rsdataagent.getWindowsAzureBackups(dataagent, ds);
                    if (backupLst != null && backupLst.Count > 0)
                    {
                        for (int i = 0; i < backupLst.Count; i++)
                        {
                            string p = backupLst[i].GetAttribute(RX_fspath.AttributeKey.path.ToString());
                            // Same timestamp layout and the same exceptions as the other branches.
                            string year = p.Substring(0, 4);
                            string month = p.Substring(4, 2);
                            string day = p.Substring(6, 2);
                            string hour = p.Substring(8, 2);
                            string minute = p.Substring(10, 2);
                            System.DateTime dt = System.DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");
                            cblocalbackups.Items.Add(RSResource.GetText("Backup on") + " " + dt.ToString());
                            lst_localbackups.Add(p);
                        }
                    }
                    else
                    {
                        // The warning text key here is one joined word, so it is looked up exactly
                        // as written.
                        MessageBox.Show(RSResource.GetText("NobackupinWindowsAzureStorageisfound"), RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    cblocalbackups.SelectedIndex = 0;
                }
                else
                {
                    cbcloudrestore.SelectedIndex = 0;
                    return;
                }
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Ali Yun")))
            {
                if (cbDataSetsRestore.SelectedIndex > 0)
                {
                    // Ali Yun branch, with the same steps as the other cloud branches.
                    groupBox5.Enabled = true;
                    cblocalbackups.Enabled = true;
                    cblocalbackups.Items.Clear();
                    lst_localbackups.Clear();
                    cblocalbackups.Items.Add("Select a Backup");
                    RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];

                    // The listing call that returns the Ali Yun backups for the chosen dataset.
                    List<RX_fspath> backupLst = rsdataagent.getAliYunBackups(dataagent, ds);
                    if (backupLst != null && backupLst.Count > 0)
                    {
                        for (int i = 0; i < backupLst.Count; i++)
                        {
                            string p = backupLst[i].GetAttribute(RX_fspath.AttributeKey.path.ToString());
                            // Same twelve-character timestamp parse as the other sources.
                            string year = p.Substring(0, 4);
                            string month = p.Substring(4, 2);
                            string day = p.Substring(6, 2);
                            string hour = p.Substring(8, 2);
                            string minute = p.Substring(10, 2);
                            System.DateTime dt = System.DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");
                            cblocalbackups.Items.Add(RSResource.GetText("Backup on") + " " + dt.ToString());
                            lst_localbackups.Add(p);
                        }
                    }
                    else
                    {
                        MessageBox.Show(RSResource.GetText("No backup in Ali Yun is found"), RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    cblocalbackups.SelectedIndex = 0;
                }
                else
                {
                    cbcloudrestore.SelectedIndex = 0;
                    return;
                }
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("FTP Server")))
            {
                // This branch checks for a missing dataset up front and returns early instead of
                // nesting. The reset to 0 raises this handler again with the placeholder selected.
                if (cbDataSetsRestore.SelectedIndex <= 0)
                {
                    cbcloudrestore.SelectedIndex = 0;
                    return;
                }
                // Unlike the other cloud branches, this one does not enable groupBox5 here, and
                // its placeholder text goes through RSResource.GetText.
                cblocalbackups.Enabled = true;
                cblocalbackups.Items.Clear();
                lst_localbackups.Clear();
                cblocalbackups.Items.Add(CynoFen.RSResource.GetText("Select a Backup"));
                RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];

                // The listing call that returns the FTP server backups for the chosen dataset; its
                // paths use the same timestamp layout.
                List<RX_fspath> backupLst = rsdataagent.getFTPServerBackups(dataagent, ds);
                if (backupLst != null && backupLst.Count > 0)
                {
                    for (int i = 0; i < backupLst.Count; i++)
                    {
                        string p = backupLst[i].GetAttribute(RX_fspath.AttributeKey.path.ToString());
                        // Same twelve-character timestamp parse as the other sources.
                        string year = p.Substring(0, 4);
                        string month = p.Substring(4, 2);
                        string day = p.Substring(6, 2);
                        string hour = p.Substring(8, 2);
                        string minute = p.Substring(10, 2);
                        System.DateTime dt = System.DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");
                        cblocalbackups.Items.Add(CynoFen.RSResource.GetText("Backup on") + " " + dt.ToString());
                        lst_localbackups.Add(p);
                    }
                }
                else
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("No backup in ftp server is found"), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Leaves the placeholder selected, as in the other branches.
                cblocalbackups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A new dataset makes any earlier source and backup choice stale, so the source is reset
        /// and the backup items are cleared.
        /// </summary>
        private void cbDataSetsRestore_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting the source to 0 raises cbcloudrestore_SelectedIndexChanged when the index
            // actually changes, and its index-0 branch disables groupBox6, groupBox3 and button4.
            cbcloudrestore.SelectedIndex = 0;
            cblocalbackups.Items.Clear();
            // With the placeholder chosen, the remaining restore groups are disabled as well.
            if (cbDataSetsRestore.SelectedIndex>0)
            {
                groupBox5.Enabled = true;
            }
            else
            {
                groupBox5.Enabled = false;
                groupBox6.Enabled = false;
                groupBox3.Enabled = false;
            }
        }

        /// <summary>
        /// Raised on both check and uncheck; it acts only when the option becomes checked. It needs
        /// an agent, a dataset and a backup chosen, because all three lists are read at
        /// SelectedIndex - 1 and index -1 throws.
        /// </summary>
        private void rdrestoreall_CheckedChanged(object sender, EventArgs e)
        {
            if (rdrestoreall.Checked)
            {
                tv.Nodes.Clear();
                RX_agent agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];
                RX_dataset ds = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                string ds_id = ds.P_id;
                // lst_localbackups holds the raw backup paths in step with cblocalbackups, as
                // filled by cbcloudrestore_SelectedIndexChanged.
                string backupfolder = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                // Only file-system agents get tree content. For other agent types tv is left empty
                // after the clear.
                if (RSC_agenttype.IsFileSystem(agent.P_agenttype_id))
                {
                    // tv is disabled because restore-all needs no per-item choice; the checked
                    // root alone defines the selection.
                    tv.Enabled = false;
                    TreeNode tn = new TreeNode(ds.P_name);
                    // The root is tagged with the backup folder path as a string. Checked, it
                    // makes FillNode add one entry whose fspath is that folder, and the children
                    // are skipped.
                    tn.Tag = backupfolder;
                    tv.Nodes.Add(tn);
                    List<RX_fspath> rfsLst = rsdataagent.browseLocalBackup(dataagent, ds_id, backupfolder);
                    if (rfsLst != null)
                    {
                        foreach (RX_fspath rfs in rfsLst)
                        {
                            // The child nodes only display the backup contents; the tooltip shows
                            // size and modification time.
                            TreeNode ctn = new TreeNode(rfs.P_name);
                            ctn.Tag = rfs.P_path;
                            ctn.ToolTipText = rfs.P_sizeString + ", " + rfs.P_modified;
                            tn.Nodes.Add(ctn);
                        }
                    }
                    // The root is checked after the children are added; a null listing still
                    // leaves a checked root.
                    tv.Nodes[0].Checked = true;
                }                
                tv.ExpandAll();
            }
        }

        private void rdrestoreselected_CheckedChanged(object sender, EventArgs e)
        {

        }        

        /// <summary>
        /// Shares restorefolderBrowserDialog with button5_Click, so each dialog opens at whatever
        /// path the other last selected. A chosen folder selects the VHD target.
        /// </summary>
        private void btvhdfolder_Click(object sender, EventArgs e)
        {
            if (restorefolderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;
            txvhd.Text = restorefolderBrowserDialog.SelectedPath;
            rbvhd.Checked = true;
        }

        /// <summary>
        /// Raised on both check and uncheck. The warning appears only when the original-location
        /// option becomes checked for a bare-metal agent.
        /// </summary>
        private void rboriginal_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAgentsRestore.SelectedIndex > 0)
            {
                RX_agent agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];
                if (agent != null && RSC_agenttype.IsBareMetal(agent.P_agenttype_id) && rboriginal.Checked)
                {
                    MessageBox.Show(RSResource.GetText("All data on original volumes will be overwritten"), RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The wizard is modal. The configuration is reloaded after it closes whether or not a
        /// dataset was added, and the grid is bound again if the dataset list exists.
        /// </summary>
        private void pbAddDataSet_Click_1(object sender, EventArgs e)
        {
            DorvoRix.Wizard.NewDataSet.FmNewDataSet newds = new Wizard.NewDataSet.FmNewDataSet();
            newds.DefaultDataAgent = Program.dataagent;
            newds.ShowDialog();
            LoadDataAgentConfig();
            if (lst_datasets != null)
            {
                gvdatasets.DataSource = lst_datasets;
            }
        }

        private void pbResumeTask_Click(object sender, EventArgs e)
        {            

        }

        private void pbResume_Click(object sender, EventArgs e)
        {
            
        }

        private void pcKillTask_Click(object sender, EventArgs e)
        {
            
        }        

        private void pbViewSchedules_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Column 0 opens the backup tab, column 1 the restore tab, column 2 the schedules and
        /// column 3 deletes. A negative row index is a header click and is ignored.
        /// </summary>
        private void gvdatasets_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // The three cells are read for every column, so a null cell value throws even on
            // columns that do not use it.
            string ds_id = gvdatasets.Rows[e.RowIndex].Cells["DataSetID"].Value.ToString();
            string ds_name = gvdatasets.Rows[e.RowIndex].Cells["DataSetName"].Value.ToString();
            string agent_id = gvdatasets.Rows[e.RowIndex].Cells["AgentID"].Value.ToString();

            if (e.ColumnIndex == 3)
            {
                // Deletion takes two Yes answers, a question and then a warning; No on either
                // stops it.
                if (MessageBox.Show(RSResource.GetText("Are you sure to delete the dataset"), ds_name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No)
                {
                    return;
                }
                if (MessageBox.Show(RSResource.GetText("deletedatasetwarning"), ds_name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                    DialogResult.No)
                {
                    return;
                }

                // Only the id is set on the dataset sent for deletion. Return code 0 means success
                // and triggers a reload; any other code is shown through RSResource.
                RSDataSet rs = new RSDataSet();
                RX_dataset rxds = new RX_dataset();
                rxds.P_id = ds_id;
                int errorCode = rs.deleteDataSet(rxds);
                if (errorCode == 0)
                {
                    LoadDataAgentConfig();
                }
                else
                {
                    MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(errorCode), ds_name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (e.ColumnIndex == 2)
            {
                // The schedules dialog is modal and gets this form as its owner argument.
                DataSetSchedules dss = new DataSetSchedules(this);
                dss.DSID = ds_id;
                dss.DSName = ds_name;
                dss.AgentID = agent_id;
                dss.ShowDialog();
            }
            else if (e.ColumnIndex == 1)
            {
                // Agent ids are compared case-insensitively. The combo index is i + 1 because of
                // its placeholder at 0.
                if (lst_agents != null)
                {
                    for (int i = 0; i < lst_agents.Count; i++)
                    {
                        string al_id = lst_agents[i].P_id;
                        if (al_id.ToLower().Equals(agent_id.ToLower()))
                        {
                            // The agent is selected first and the tab switched before
                            // lst_selected_datasets_restore is searched, so the search sees that
                            // list as it stands after the agent change.
                            cbAgentsRestore.SelectedIndex = i + 1;
                            tabMain.SelectedIndex = 2;
                            if (lst_selected_datasets_restore != null)
                            {
                                for (int j = 0; j < lst_selected_datasets_restore.Count; j++)
                                {
                                    string ds_id_1 = lst_selected_datasets_restore[j].P_id;                                    
                                    if (ds_id_1.ToLower().Equals(ds_id.ToLower()))
                                    {
                                        // Setting the dataset index raises
                                        // cbDataSetsRestore_SelectedIndexChanged, which resets the
                                        // restore source and clears the backup items.
                                        cbDataSetsRestore.SelectedIndex = j + 1;
                                        break;
                                    }
                                }

                            }
                            break;
                        }
                    }
                }
            }
            else if (e.ColumnIndex == 0)
            {
                // Same lookup as column 1, but on the backup tab's cbAgents and cbDataSets, with
                // the same i + 1 and j + 1 offsets.
                if (lst_agents != null)
                {
                    for (int i = 0; i < lst_agents.Count; i++)
                    {
                        string al_id = lst_agents[i].P_id;
                        if (al_id.ToLower().Equals(agent_id.ToLower()))
                        {
                            // Tab index 1 is switched to after the agent is selected, and the
                            // dataset is then searched in lst_selected_datasets.
                            cbAgents.SelectedIndex = i + 1;
                            tabMain.SelectedIndex = 1;
                            if (lst_selected_datasets != null)
                            {
                                for (int j = 0; j < lst_selected_datasets.Count; j++)
                                {
                                    string ds_id_1 = lst_selected_datasets[j].P_id;                                 
                                    if (ds_id_1.ToLower().Equals(ds_id.ToLower()))
                                    {
                                        cbDataSets.SelectedIndex = j + 1;
                                        break;
                                    }
                                }

                            }
                            break;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The suspend, resume and kill handlers share one shape. Each needs a selected, data-bound
        /// row and a Yes confirmation, and each builds an RX_task from four grid cells. Return code
        /// 0 means only that the message was sent.
        /// </summary>
        private void suspendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gvtasks.SelectedRows.Count <= 0)
            {
                return;
            }
            if (gvtasks.SelectedRows[0].DataBoundItem == null)
            {
                return;
            }

            // The confirmation text is looked up in RSResource, and the caption key matches the
            // one used by the resume and kill handlers.
            if (MessageBox.Show(RSResource.GetText("Are you sure to Suspend this task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                   DialogResult.No)
            {
                return;
            }

            RX_task rxt = new RX_task();
            // Only the first selected row is used. The three numeric cells go through int.Parse,
            // so a non-numeric or null cell throws instead of sending.
            string task_id = gvtasks.SelectedRows[0].Cells["TaskID"].Value.ToString();
            string stateid = gvtasks.SelectedRows[0].Cells["TaskStateID"].Value.ToString();
            string agenttypeid = gvtasks.SelectedRows[0].Cells["AgentTypeID"].Value.ToString();
            string tasktypeid = gvtasks.SelectedRows[0].Cells["TaskTypeID"].Value.ToString();

            rxt.P_id = task_id;
            rxt.P_taskstate_id = int.Parse(stateid);
            rxt.P_agenttype_id = int.Parse(agenttypeid);
            rxt.P_tasktype_id = int.Parse(tasktypeid);

            // The request carries the current Program.user_id with the task.
            int errorCode = new RSTask().suspendTask(rxt, Program.user_id);
            if (errorCode == 0)
            {
                MessageBox.Show(RSResource.GetText("Suspend message has been sent to the task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(errorCode), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same checks and steps as suspendToolStripMenuItem_Click, ending in resumeTask.
        /// </summary>
        private void resumeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gvtasks.SelectedRows.Count <= 0)
            {
                return;
            }
            if (gvtasks.SelectedRows[0].DataBoundItem == null)
            {
                return;
            }

            if (MessageBox.Show(RSResource.GetText("Are you sure to Resume this task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                   DialogResult.No)
            {
                return;
            }

            // The task is built from the same four cells as in the suspend handler, in the same
            // order.
            RX_task rxt = new RX_task();
            string task_id = gvtasks.SelectedRows[0].Cells["TaskID"].Value.ToString();
            string stateid = gvtasks.SelectedRows[0].Cells["TaskStateID"].Value.ToString();
            string agenttypeid = gvtasks.SelectedRows[0].Cells["AgentTypeID"].Value.ToString();
            string tasktypeid = gvtasks.SelectedRows[0].Cells["TaskTypeID"].Value.ToString();

            rxt.P_id = task_id;
            rxt.P_taskstate_id = int.Parse(stateid);
            rxt.P_agenttype_id = int.Parse(agenttypeid);
            rxt.P_tasktype_id = int.Parse(tasktypeid);

            // Code 0 brings the information box; any other code is shown as an error through
            // RSResource.
            int errorCode = new RSTask().resumeTask(rxt, Program.user_id);
            if (errorCode == 0)
            {
                MessageBox.Show(RSResource.GetText("Resume message has been sent to the task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(errorCode), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same checks and steps as suspendToolStripMenuItem_Click, ending in killTask.
        /// </summary>
        private void killToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gvtasks.SelectedRows.Count <= 0)
            {
                return;
            }
            if (gvtasks.SelectedRows[0].DataBoundItem == null)
            {
                return;
            }

            if (MessageBox.Show(RSResource.GetText("Are you sure to Kill this task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                   DialogResult.No)
            {
                return;
            }

            // The task is built from the same four cells, and int.Parse throws on a non-numeric
            // cell before anything is sent.
            RX_task rxt = new RX_task();
            string task_id = gvtasks.SelectedRows[0].Cells["TaskID"].Value.ToString();
            string stateid = gvtasks.SelectedRows[0].Cells["TaskStateID"].Value.ToString();
            string agenttypeid = gvtasks.SelectedRows[0].Cells["AgentTypeID"].Value.ToString();
            string tasktypeid = gvtasks.SelectedRows[0].Cells["TaskTypeID"].Value.ToString();

            rxt.P_id = task_id;
            rxt.P_taskstate_id = int.Parse(stateid);
            rxt.P_agenttype_id = int.Parse(agenttypeid);
            rxt.P_tasktype_id = int.Parse(tasktypeid);

            // Only the send is confirmed here; the task itself acts on the kill message.
            int errorCode = new RSTask().killTask(rxt, Program.user_id);
            if (errorCode == 0)
            {
                MessageBox.Show(RSResource.GetText("Kill message has been sent to the task"), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(errorCode), RSResource.GetText("DraneVel Explorer"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }  
 
    }
}
