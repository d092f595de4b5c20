/*
 * Starts a restore from the console's restore tab. The path is chosen by matching the text of the
 * source combo box against localized names: local backup, Amazon S3, Windows Azure Storage, Ali
 * Yun or FTP server. For a local backup, the agent type decides which checks run on the tree view
 * selection and the destination fields before a task is built; cloud and FTP sources skip those
 * type checks. Each path that reaches a restore builds a fresh GUID task id, collects checked tree
 * nodes into a list through FillNode or FillNodeAWS, calls the matching Restore*DataSet method and
 * reports its integer result in a message box. The agent, dataset and backup lists are shared form
 * state, read at the positions the combo boxes select.
 */
using System;
using System.Windows.Forms;
using BelriVan;
using RSWinXml;
using System.Collections.Generic;

namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {       
        /// <summary>
        /// Handles the restore button. A failed check shows a message and returns before any
        /// restore call, so nothing starts until every check for the chosen source and agent type
        /// passes. If the source text matches none of the five names, the handler does nothing.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {           
            // Combo box positions run one ahead of list positions: combo item 1 reads element 0 of
            // lst_agents, and item 2 reads element 1. The dataset and local backup combos below
            // use the same offset.
            int type = lst_agents[cbAgentsRestore.SelectedIndex - 1].P_agenttype_id;
            // The match is against localized text from RSResource rather than an index, so it
            // follows whatever language that text is in.
            if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Local Backup")))
            {               
                // File-system restores finish inside this branch and never reach the shared
                // task-building code further down.
                if (RSC_agenttype.IsFileSystem(type))
                {
                    RX_dataset ds_restore = lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1];
                    RX_agent agent = lst_agents[cbAgentsRestore.SelectedIndex - 1];                    
                    // A target folder is only required when restoring to a folder is selected;
                    // with the other destination option the text box may stay empty.
                    if (this.rbfolder.Checked && string.IsNullOrEmpty(txrestoretolocalfolder.Text))
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please provide a folder"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    String taskID = System.Guid.NewGuid().ToString();
                    List<RX_sched_fsobject> destFileLst = new List<RX_sched_fsobject>();
                    
                    // Only the children of the first root node are walked, and any further root
                    // nodes are ignored here, unlike the cloud branches, which walk every root.
                    if (tv.Nodes.Count > 0)
                    {
                        foreach (TreeNode n in tv.Nodes[0].Nodes)
                        {
                            FillNode(taskID, n, destFileLst);
                        }
                    }
                    // With nothing checked there is nothing to restore, so the user is asked to
                    // tick items before any task is sent.
                    if (destFileLst.Count <= 0)
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"), MessageBoxButtons.OK);
                        return;
                    }
                    // Passes the literal "0" in the backup slot instead of an entry from
                    // lst_localbackups, so this path never reads cblocalbackups.
                    int error_id = RestoreDataSet(taskID,agent, ds_restore, "0", destFileLst);
                    // Any non-zero result is an error code; it is shown after the error prefix and
                    // turned into text by GetErrorMessage.
                    if (error_id != 0)
                    {                        
                        MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("DraneVel DataAgent Console"), MessageBoxButtons.OK, MessageBoxIcon.Error);                        
                        return;
                    }                    
                    // On success error_id is 0, and the message text for code 0 is shown as an
                    // information dialog.
                    MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("DraneVel DataAgent Console"), MessageBoxButtons.OK, MessageBoxIcon.Information);                   
                    return;
                }
                else if (RSC_agenttype.IsMSSQLBackup(type) || RSC_agenttype.IsMYSQLBackup(type))
                {
                    // Counts checked nodes on the second level under every root, and exactly one
                    // must be ticked, so both 0 and 2 selections are rejected. These checks only
                    // validate: the database branch then falls through to the shared task-building
                    // code below.
                    int count=0;
                    foreach(TreeNode n in tv.Nodes)
                    {                        
                        foreach (TreeNode key in n.Nodes)
                        {                            
                            if (key.Checked)
                            {
                                count++;
                            }
                        }
                    }
                    if (count != 1)
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please select one database to restore"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The same folder text box is checked here as in the other branches, with a
                    // prompt that asks for a database.
                    if (this.rbfolder.Checked && string.IsNullOrEmpty(txrestoretolocalfolder.Text))
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please provide a database"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else if (RSC_agenttype.IsBareMetal(type))
                {
                   // Restoring to the original volumes overwrites them, so the user must confirm;
                   // answering No cancels before anything is built.
                   if (this.rboriginal.Checked)
                    {
                        if (MessageBox.Show(CynoFen.RSResource.GetText("All data on original volumes will be overwritten"), CynoFen.RSResource.GetText("zenvoRa Backup"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            return;
                        }
                    }
                    // A VHD location is only required when the VHD option is both enabled and
                    // selected; a selected but disabled option is not checked.
                    if (this.rbvhd.Enabled && this.rbvhd.Checked && string.IsNullOrEmpty(txvhd.Text))
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please provide a vhd location"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else if (RSC_agenttype.IsExchange(type))
                {
                    // Applies the same one-item rule as the database branch, here to Exchange
                    // components.
                    int count = 0;
                    foreach(TreeNode n in tv.Nodes)
                    {                        
                        foreach (TreeNode key in n.Nodes)
                        {                            
                            if (key.Checked)
                            {
                                count++;
                            }
                        }
                    }
                    if (count != 1)
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please select a component to restore"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (this.rbfolder.Checked && string.IsNullOrEmpty(txrestoretolocalfolder.Text))
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Please provide a folder"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else if (this.rbfolder.Checked && string.IsNullOrEmpty(txrestoretolocalfolder.Text))
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("Please provide a folder"), CynoFen.RSResource.GetText("Restore"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Shared restore path for the database, bare-metal, Exchange and other local
                // types; it again walks only the children of the first root node.
                String taskID1 = System.Guid.NewGuid().ToString();
                List<RX_sched_fsobject> destFileLst1 = new List<RX_sched_fsobject>();
                if (tv.Nodes.Count > 0)
                {
                    foreach (TreeNode n in tv.Nodes[0].Nodes)
                    {
                        FillNode(taskID1, n, destFileLst1);
                    }
                }
                // The empty-selection check applies only to these types; for database and Exchange
                // restores the list may be empty and the restore still goes ahead, since their
                // selection was already counted above.
                if (RSC_agenttype.IsFileSystem(type) || RSC_agenttype.IsBareMetal(type))
                {
                    if (destFileLst1.Count <= 0)
                    {
                        MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"),MessageBoxButtons.OK);
                        return;
                    }
                }
                // Unlike the file-system path, this passes the local backup chosen in
                // cblocalbackups, using the same one-position offset.
                int error_id1 = RestoreDataSet(taskID1, lst_agents[cbAgentsRestore.SelectedIndex - 1], lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1], lst_localbackups[cblocalbackups.SelectedIndex - 1], destFileLst1);
                if (error_id1 != 0)
                {
                    // The error caption here differs from the file-system path's caption, although
                    // the code-to-text lookup is the same.
                    MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id1), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id1), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Amazon S3")))
            {
                // Cloud sources skip the agent-type checks and run FillNodeAWS on every root node,
                // not just on the children of the first root.
                String taskID = System.Guid.NewGuid().ToString();
                List<RX_sched_fsobject> destFileLst = new List<RX_sched_fsobject>();
                foreach (TreeNode n in tv.Nodes)
                {
                    FillNodeAWS(taskID, n, destFileLst);
                }
                if (destFileLst.Count <= 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"), MessageBoxButtons.OK);
                    return;
                }
                // Uses the backup chosen in cblocalbackups with the same offset; a non-zero return
                // is an error code and zero means success.
                int error_id = RestoreAmazonS3DataSet(taskID, lst_agents[cbAgentsRestore.SelectedIndex - 1], lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1], lst_localbackups[cblocalbackups.SelectedIndex - 1], destFileLst);
                if (error_id != 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Windows Azure Storage")))
            {
                // Same collection and empty-selection check as the Amazon S3 branch, including
                // FillNodeAWS, but dispatched to the Azure restore.
                String taskID = System.Guid.NewGuid().ToString();
                List<RX_sched_fsobject> destFileLst = new List<RX_sched_fsobject>();
                foreach (TreeNode n in tv.Nodes)
                {
                    FillNodeAWS(taskID, n, destFileLst);
                }
                if (destFileLst.Count <= 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"), MessageBoxButtons.OK);
                    return;
                }
                int error_id = RestoreWindowsAzureDataSet(taskID, lst_agents[cbAgentsRestore.SelectedIndex - 1], lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1], lst_localbackups[cblocalbackups.SelectedIndex - 1], destFileLst);
                if (error_id != 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("Ali Yun")))
            {
                // Follows the Amazon S3 pattern and sends the collected list to
                // RestoreAliYunDataSet.
                String taskID = System.Guid.NewGuid().ToString();
                List<RX_sched_fsobject> destFileLst = new List<RX_sched_fsobject>();
                foreach (TreeNode n in tv.Nodes)
                {
                    FillNodeAWS(taskID, n, destFileLst);
                }
                if (destFileLst.Count <= 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"), MessageBoxButtons.OK);
                    return;
                }
                int error_id = RestoreAliYunDataSet(taskID, lst_agents[cbAgentsRestore.SelectedIndex - 1], lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1], lst_localbackups[cblocalbackups.SelectedIndex - 1], destFileLst);
                if (error_id != 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (cbcloudrestore.SelectedItem.ToString().Equals(CynoFen.RSResource.GetText("FTP Server")))
            {
                // Follows the same pattern for an FTP server source; as the last branch, it ends
                // without an explicit return.
                String taskID = System.Guid.NewGuid().ToString();
                List<RX_sched_fsobject> destFileLst = new List<RX_sched_fsobject>();
                foreach (TreeNode n in tv.Nodes)
                {
                    FillNodeAWS(taskID, n, destFileLst);
                }
                if (destFileLst.Count <= 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetText("Select foldersfiles by checking the checkbox"), CynoFen.RSResource.GetText("Browse"), MessageBoxButtons.OK);
                    return;
                }
                int error_id = RestoreFTPServerDataSet(taskID, lst_agents[cbAgentsRestore.SelectedIndex - 1], lst_selected_datasets_restore[cbDataSetsRestore.SelectedIndex - 1], lst_localbackups[cblocalbackups.SelectedIndex - 1], destFileLst);
                if (error_id != 0)
                {
                    MessageBox.Show(CynoFen.RSResource.GetErrorText() + ": " + CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(CynoFen.RSResource.GetErrorMessage(error_id), CynoFen.RSResource.GetText("zenvoRa Backup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


    }
}
