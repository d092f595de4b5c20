/*
 * Fills the restore tree view with the contents of one backup and keeps its check boxes
 * consistent. When the backup combo changes, the handler first toggles the restore destination and
 * scope controls. It then builds one root node for the dataset, whose Tag holds the backup
 * directory or bucket path, and one child per content, whose Tag holds a content path. Children
 * come from agent browse calls (local folder, Amazon S3, Windows Azure Storage, Ali Yun, FTP) or
 * from cached content lists, chosen by restore source and agent type. The AfterCheck handler then
 * spreads each check down to all descendants and up through ancestors, detaching itself while it
 * does so.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data.OleDb;
using System.Data.SqlClient;
using RSWinConnection;
using TaldeDor;
using BelriVan;
using RSWinXml;
using RSWinUtil;
using CynoFen;
namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        /// <summary>
        /// Runs on every change of the backup selection. Index 0 of each combo is a placeholder
        /// entry, so every list lookup below subtracts one from a combo index. When a backup above
        /// index 0 is picked, cbDataSetsRestore, cbAgentsRestore and cbcloudrestore must already
        /// hold real selections, because their indexes and item are read without checks.
        /// </summary>
        private void cblocalbackups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reset on every call because the bare-metal and cloud branches below replace this
            // label. Without the reset, text set for an earlier selection would stay on the
            // button.
            rboriginal.Text = RSResource.GetText("Restore to original location"); 
            // Cleared so that the cloud branches below always create a fresh GUID for this
            // selection. The same value is then passed to every browse call made during this one
            // run of the handler.
            amazonS3_browse_id = null;
          
            // Placeholder entry chosen: every destination and scope control is disabled and the
            // radio buttons are unchecked, so nothing can be restored without a real backup. The
            // tree is not cleared in this branch, so earlier nodes stay visible but disabled.
            if (cblocalbackups.SelectedIndex == 0)
            {
                groupBox6.Enabled = false;
                tv.Enabled = false;
                groupBox3.Enabled = false;
                rboriginal.Enabled = false;
                rboriginal.Checked = false;
                rbfolder.Enabled = false;
                rbvhd.Enabled = false;
                rbvhd.Checked = false;
                txrestoretolocalfolder.Enabled = false;
                label5.Enabled = false;
                button4.Enabled = false;
                rdrestoreall.Enabled = false;
                rdrestoreselected.Enabled = false;
                
            
            }
            else if (cblocalbackups.SelectedIndex > 0)
            {
                // A real backup is chosen: destination controls are enabled and the original
                // location is the default. The branches below narrow these settings by restore
                // source and agent type.
                groupBox6.Enabled = true;
                tv.Enabled = true;
                groupBox3.Enabled = true;
                rboriginal.Enabled = true;
                rboriginal.Checked = true;
                rbfolder.Enabled = true;
                // VHD restore starts disabled and only the bare-metal branch with VHD support
                // turns it back on.
                rbvhd.Enabled = false;
                rbvhd.Checked = false;
                txrestoretolocalfolder.Enabled = true;
                label5.Enabled = true; //Restore snapshot files to folder
                button4.Enabled = true;
                // The source is picked by comparing the combo's displayed text with localized
                // strings, so the combo items must have been added with the same RSResource texts
                // or no branch matches. SelectedItem must not be null here, or ToString throws.
                if (cbcloudrestore.SelectedItem.ToString().Equals(RSResource.GetText("Local Backup")))
                {
                    tv.Nodes.Clear();

                    // Example: with cbDataSetsRestore.SelectedIndex at 2 the dataset is
                    // lst_selected_datasets_restore[1]. An index of 0 would give -1 and throw
                    // ArgumentOutOfRangeException.
                    RX_dataset dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    string set_id = dataset.P_id;

                    string backupdir = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                    // Example: folder D:\Backups, set id 12 and backup dir b1 give
                    // D:\Backups\12\b1. The bare-metal and database branches append a content id
                    // to this path for each child node's Tag.
                    string localpath = originallocalbackupfolder + "\\" + set_id + "\\" + backupdir;
                    // Maps content id to display name. Add throws ArgumentException if two
                    // contents of the same dataset share an id, which would abort building the
                    // tree part way.
                    Dictionary<string, string> content_ht = new Dictionary<string, string>(); //<contentid, contentname>

                    // The agent type decides which branch builds the tree. A type that matches
                    // none of the branches leaves the tree empty.
                    int agenttype_id = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
                    if (RSC_agenttype.IsFileSystem(agenttype_id))
                    {
                        // File system backups can be restored whole or in part; restore-all is the
                        // default.
                        rdrestoreall.Enabled = true;
                        rdrestoreselected.Enabled = true;
                        rdrestoreall.Checked = true;
                        rdrestoreselected.Checked = false;

                        tv.Nodes.Clear();
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);//dataset<TreeNode>
                        parentnode_set.Tag = backupdir;
                        tv.Nodes.Add(parentnode_set);

                        // The agent lists the top-level entries of this backup. A null result
                        // leaves only the dataset root node in the tree.
                        List<RX_fspath> fspaths = rsdataagent.browseLocalBackup(dataagent, set_id, backupdir);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_name);
                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                // The tooltip joins the size text and the modified value with a
                                // comma and a space, for example "12 MB, " followed by the
                                // modified value.
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);//child node
                            }
                        }

                        // Checking the root checks every child through tv_AfterCheck when that
                        // handler is attached, which matches the restore-all default.
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsBareMetal(agenttype_id))
                    {
                        // The VHD option is offered only when the agent type supports it; in both
                        // cases the folder option is checked and the labels change to volume
                        // wording.
                        if (RSC_agenttype.IsVHDSupported(agenttype_id))
                        {
                            rbfolder.Text = RSResource.GetText("Restore snapshot files to folder") + ": ";
                            rbvhd.Text = RSResource.GetText("Restore as a VHD at") + ": ";
                            rboriginal.Text = RSResource.GetText("Restore to original volume");
                            
                            rbvhd.Enabled = true;
                            rbfolder.Checked = true;
                        }
                        else
                        {
                            rbfolder.Text = RSResource.GetText("Restore snapshot files to folder") + ": ";
                            rbvhd.Text = RSResource.GetText("Restore as a VHD at") + ": ";
                            rboriginal.Text = RSResource.GetText("Restore to original volume");
                            rbvhd.Enabled = false;
                            rbvhd.Checked = false;
                            rbfolder.Checked = true;
                        }

                        // Bare-metal backups also allow restoring all volumes or only the checked
                        // ones, with restore-all as the default.
                        rdrestoreall.Enabled = true;
                        rdrestoreselected.Enabled = true;
                        rdrestoreall.Checked = true;
                        rdrestoreselected.Checked = false;

                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = backupdir;
                        tv.Nodes.Add(parentnode_set);

                        // Volumes come from the cached lst_bmrcontents rather than from an agent
                        // call, filtered to this dataset. Example: content id 7 with local path
                        // D:\Backups\12\b1 gives the Tag D:\Backups\12\b1\7.
                        foreach (RX_bmrcontent cont in lst_bmrcontents)
                        {
                            if (cont.P_dataset_id.Equals(set_id))
                            {
                                content_ht.Add(cont.P_id, cont.P_volumename);

                                TreeNode trn = new TreeNode(cont.P_volumename);
                                trn.Tag = localpath + "\\" + cont.P_id; // backup content(filesystem) path
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsMSSQLBackup(agenttype_id) || RSC_agenttype.IsMYSQLBackup(agenttype_id))//sql or mysql databases
                    {
                        // Database backups must be restored by selection: restore-all is disabled,
                        // and the root is left unchecked so the user checks each database.
                        rdrestoreall.Enabled = false;
                        rdrestoreselected.Checked = true;

                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = backupdir;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_dbcontent cont in lst_dbcontents)
                        {
                            if (cont.P_dataset_id.Equals(set_id))
                            {
                                content_ht.Add(cont.P_id, cont.P_dbname);

                                // Node text joins data source and database name with a dot, for
                                // example SQL1.Sales.
                                TreeNode trn = new TreeNode(cont.P_dsname + "." + cont.P_dbname);
                                trn.Tag = localpath + "\\" + cont.P_id; // backup content(filesystem) path
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                    }
                    else if (RSC_agenttype.IsExchange(agenttype_id))//exchange
                    {
                        // Exchange components come from the cached lst_excontents and are all
                        // checked by default. The restore-all and restore-selected buttons keep
                        // whatever state earlier calls gave them.
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = backupdir;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_excontent cont in lst_excontents)
                        {
                            if (cont.P_dataset_id.Equals(set_id))
                            {
                                content_ht.Add(cont.P_id, cont.P_component);

                                TreeNode trn = new TreeNode(cont.P_component);
                                trn.Tag = localpath + "\\" + cont.P_id; // backup content(filesystem) path
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }

                    // Expanded so that every child is visible without clicking the root.
                    tv.ExpandAll();
                }

                else if (cbcloudrestore.SelectedItem.ToString().Equals(RSResource.GetText("Amazon S3")))
                {
                    // Cloud sources allow only restore-all to the local backup location, so the
                    // folder, VHD and restore-selected options are disabled.
                    rbfolder.Enabled = false;
                    rbvhd.Enabled = false;
                    rboriginal.Text = RSResource.GetText("Restore to local backup location");
                    rdrestoreall.Enabled = true;
                    rdrestoreselected.Enabled = false;
                    rdrestoreall.Checked = true;
                    rdrestoreselected.Checked = false;
                       



                    tv.Nodes.Clear();

                    // Because the field was cleared at the start of the handler, this always
                    // creates a new id, which is then shared by the browse calls in this branch.
                    if (string.IsNullOrEmpty(amazonS3_browse_id))
                        amazonS3_browse_id = Guid.NewGuid().ToString();

                    RX_dataset dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    string set_id = dataset.P_id;

                    string backupdir = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                    // Example: set id 12 and backup dir b1 give 12.b1, which is stored on the
                    // root's Tag and passed to the bucket browse.
                    string amazon_bucket_path = set_id + "." + backupdir;  //setid.backupdir
                    Dictionary<string, string> content_ht = new Dictionary<string, string>(); //<contentid, contentname>

                    int agenttype_id = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
                    if (RSC_agenttype.IsFileSystem(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = amazon_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        // The bucket is browsed only when the dataset has at least one cached
                        // content. The break after the first match lists the bucket once, however
                        // many contents match; with no match the root stays empty.
                        foreach (RX_fscontent content in lst_fscontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAmazonS3Bucket(dataagent, amazonS3_browse_id, amazon_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        // File system entries show their name, while the other
                                        // agent types under this source show the full path as node
                                        // text.
                                        TreeNode trn = new TreeNode(fspath.P_name);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }


                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsBareMetal(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = amazon_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        // The bare-metal branch runs the same one-time bucket browse, gated on the
                        // dataset having a cached volume content.
                        foreach (RX_bmrcontent content in lst_bmrcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAmazonS3Bucket(dataagent, amazonS3_browse_id, amazon_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        // The node text is the full path, the same value stored in
                                        // the Tag.
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }


                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsMSSQLBackup(agenttype_id) || RSC_agenttype.IsMYSQLBackup(agenttype_id))//sql or mysql databases
                    {
                        // Unlike the other agent types under this source, the root is not checked
                        // in this branch.
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = amazon_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_dbcontent content in lst_dbcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAmazonS3Bucket(dataagent, amazonS3_browse_id, amazon_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }
                    }
                    else if (RSC_agenttype.IsExchange(agenttype_id))//exchange
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = amazon_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_excontent content in lst_excontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAmazonS3Bucket(dataagent, amazonS3_browse_id, amazon_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;
                                
                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }

                    tv.ExpandAll();
                }
                else if (cbcloudrestore.SelectedItem.ToString().Equals(RSResource.GetText("Windows Azure Storage")))
                {
                    // Windows Azure Storage behaves like Amazon S3: only restore-all to the local
                    // backup location is offered.
                    rbfolder.Enabled = false;
                    rbvhd.Enabled = false;
                    rboriginal.Text = RSResource.GetText("Restore to local backup location");
                    rdrestoreall.Enabled = true;
                    rdrestoreselected.Enabled = false;
                    rdrestoreall.Checked = true;
                    rdrestoreselected.Checked = false;

                    tv.Nodes.Clear();

                    // The GUID from Amazon S3 handling is not reused across sources; each call
                    // makes a new one because the field was cleared at the top.
                    if (string.IsNullOrEmpty(amazonS3_browse_id))
                        amazonS3_browse_id = Guid.NewGuid().ToString();

                    RX_dataset dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    string set_id = dataset.P_id;

                    string backupdir = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                    // Azure paths join set id and backup dir with a hyphen instead of a dot, for
                    // example 12-b1.
                    string azure_bucket_path = set_id + "-" + backupdir;  //setid-backupdir
                    Dictionary<string, string> content_ht = new Dictionary<string, string>(); //<contentid, contentname>

                    int agenttype_id = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
                    if (RSC_agenttype.IsFileSystem(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_fscontent content in lst_fscontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {

                                // Same shape as the Amazon S3 branch, but the listing comes from
                                // browseWindowsAzureBucket using the hyphenated path.
                                List<RX_fspath> fspaths = rsdataagent.browseWindowsAzureBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_name);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }

                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsBareMetal(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_bmrcontent content in lst_bmrcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseWindowsAzureBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsMSSQLBackup(agenttype_id) || RSC_agenttype.IsMYSQLBackup(agenttype_id))//sql or mysql databases
                    {
                        // As with the other cloud sources, the database root is not checked here.
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_dbcontent content in lst_dbcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseWindowsAzureBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }

                    }
                    else if (RSC_agenttype.IsExchange(agenttype_id))//exchange
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_excontent content in lst_excontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseWindowsAzureBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }

                    tv.ExpandAll();

                }
                else if (cbcloudrestore.SelectedItem.ToString().Equals(RSResource.GetText("Ali Yun")))
                {
                    // Ali Yun follows the same control settings as the other cloud sources.
                    rbfolder.Enabled = false;
                    rbvhd.Enabled = false;
                    rboriginal.Text = RSResource.GetText("Restore to local backup location");
                    rdrestoreall.Enabled = true;
                    rdrestoreselected.Enabled = false;
                    rdrestoreall.Checked = true;
                    rdrestoreselected.Checked = false;

                    tv.Nodes.Clear();

                    if (string.IsNullOrEmpty(amazonS3_browse_id))
                        amazonS3_browse_id = Guid.NewGuid().ToString();

                    RX_dataset dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    string set_id = dataset.P_id;

                    string backupdir = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                    // Ali Yun uses the same hyphenated form as Azure, for example 12-b1, held in a
                    // variable named azure_bucket_path.
                    string azure_bucket_path = set_id + "-" + backupdir;  //setid-backupdir
                    Dictionary<string, string> content_ht = new Dictionary<string, string>(); //<contentid, contentname>

                    int agenttype_id = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
                    if (RSC_agenttype.IsFileSystem(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_fscontent content in lst_fscontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {

                                // The listing comes from browseAliYunBucket, again only once per
                                // call because of the break below.
                                List<RX_fspath> fspaths = rsdataagent.browseAliYunBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_name);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }

                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsBareMetal(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_bmrcontent content in lst_bmrcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAliYunBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsMSSQLBackup(agenttype_id) || RSC_agenttype.IsMYSQLBackup(agenttype_id))//sql or mysql databases
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_dbcontent content in lst_dbcontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAliYunBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }

                    }
                    else if (RSC_agenttype.IsExchange(agenttype_id))//exchange
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = azure_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        foreach (RX_excontent content in lst_excontents)
                        {
                            if (content.P_dataset_id.Equals(set_id))
                            {
                                List<RX_fspath> fspaths = rsdataagent.browseAliYunBucket(dataagent, amazonS3_browse_id, azure_bucket_path);
                                if (fspaths != null)
                                {
                                    foreach (RX_fspath fspath in fspaths)
                                    {
                                        TreeNode trn = new TreeNode(fspath.P_path);

                                        trn.Tag = fspath.P_path; // backup content(filesystem) path
                                        trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                        parentnode_set.Nodes.Add(trn);
                                    }
                                }
                                break;

                            }
                        }
                        tv.Nodes[0].Checked = true;
                    }

                    tv.ExpandAll();
                }
                else if (cbcloudrestore.SelectedItem.ToString().Equals(RSResource.GetText("FTP Server")))
                {
                    // FTP shares the restore-all-only settings of the cloud sources, but its
                    // browse calls take no browse id.
                    rbfolder.Enabled = false;
                    rbvhd.Enabled = false;
                    rboriginal.Text = RSResource.GetText("Restore to local backup location");
                    rdrestoreall.Enabled = true;
                    rdrestoreselected.Enabled = false;
                    rdrestoreall.Checked = true;
                    rdrestoreselected.Checked = false;

                    tv.Nodes.Clear();

                    RX_dataset dataset = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    string set_id = dataset.P_id;

                    string backupdir = lst_localbackups[cblocalbackups.SelectedIndex - 1];
                    // FTP paths use the dot form, as Amazon S3 does, for example 12.b1.
                    string ftp_bucket_path = set_id + "." + backupdir;  //setid.backupdir
                    Dictionary<string, string> content_ht = new Dictionary<string, string>(); //<contentid, contentname>

                    int agenttype_id = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
                    if (RSC_agenttype.IsFileSystem(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = ftp_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        // The FTP server is browsed directly, without checking the cached contents
                        // first, so a listing is fetched even when this dataset has no cached
                        // content.
                        List<RX_fspath> fspaths = rsdataagent.browseFTPServerBucket(dataagent, ftp_bucket_path);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_name);

                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);
                            }
                        }

              

                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsBareMetal(agenttype_id))
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = ftp_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        List<RX_fspath> fspaths = rsdataagent.browseFTPServerBucket(dataagent, ftp_bucket_path);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_path);

                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                       
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsMSSQLBackup(agenttype_id) || RSC_agenttype.IsMYSQLBackup(agenttype_id))//sql or mysql databases
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = ftp_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        List<RX_fspath> fspaths = rsdataagent.browseFTPServerBucket(dataagent, ftp_bucket_path);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_path);

                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                        

                        // Under FTP the database root is checked as well, unlike the cloud
                        // sources.
                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsExchange(agenttype_id))//exchange
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = ftp_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        List<RX_fspath> fspaths = rsdataagent.browseFTPServerBucket(dataagent, ftp_bucket_path);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_path);

                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);
                            }
                        }
                        

                        tv.Nodes[0].Checked = true;
                    }
                    else if (RSC_agenttype.IsExchangeMailbox(agenttype_id))//exchange mailbox
                    {
                        TreeNode parentnode_set = new TreeNode(dataset.P_name);
                        parentnode_set.Tag = ftp_bucket_path;
                        tv.Nodes.Add(parentnode_set);

                        List<RX_fspath> fspaths = rsdataagent.browseFTPServerBucket(dataagent, ftp_bucket_path);
                        if (fspaths != null)
                        {
                            foreach (RX_fspath fspath in fspaths)
                            {
                                TreeNode trn = new TreeNode(fspath.P_path);

                                trn.Tag = fspath.P_path; // backup content(filesystem) path
                                trn.ToolTipText = fspath.P_sizeString + ", " + fspath.P_modified;
                                parentnode_set.Nodes.Add(trn);
                            }
                        }

                        tv.Nodes[0].Checked = true;
                    }

                    tv.ExpandAll();
                }
               
            }
            else
            {
                // Reached when the combo has no selection (SelectedIndex -1): only the tree is
                // cleared and the controls keep their current states.
                tv.Nodes.Clear();
            }
        }

        private void rbrestorefromlocal_CheckedChanged(object sender, EventArgs e)
        {
         
        }

        // checkbox check and uncheck
        private void tvCheckParentNode(TreeNode node)
        {
            // Recursion stops at a root node, which has no parent to update.
            if (node.Parent == null)
                return;

            // A parent becomes checked only when all of its children are checked. Example: a
            // parent has three children, two checked; checking the third makes the loop find none
            // unchecked, so the parent is checked.
            if (node.Checked)
            {
                TreeNodeCollection parentnodes = node.Parent.Nodes;
                bool check = true;
                for (int i = 0; i < parentnodes.Count; i++)
                {
                    if (!parentnodes[i].Checked)
                    {
                        check = false;
                        break;
                    }
                }

                node.Parent.Checked = check;
            }
            else
                node.Parent.Checked = false;

            // Walks up one level at a time, so a change also reaches the grandparent and every
            // ancestor above it.
            tvCheckParentNode(node.Parent);
        }

        // checkbox check and uncheck
        private void tvCheckSubNodes(TreeNode node)
        {
            // Depth-first: each child takes this node's state before its own children are visited.
            // Example: unchecking the root unchecks every volume or file below it.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].Checked = node.Checked;
                tvCheckSubNodes(node.Nodes[i]);
            }
        }

        //check tree check
        private void tv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Setting Checked on other nodes raises AfterCheck again. Detaching first means
                // each child change does not re-run both walks, so one user click triggers one
                // pass up and one pass down.
                tv.AfterCheck -= new TreeViewEventHandler(tv_AfterCheck);
                tvCheckParentNode(e.Node);
                tvCheckSubNodes(e.Node);
            }
            finally
            {
                // Reattached in finally, so the handler stays subscribed even if a walk throws.
                tv.AfterCheck += new TreeViewEventHandler(tv_AfterCheck);
            }
        }
    }
}
