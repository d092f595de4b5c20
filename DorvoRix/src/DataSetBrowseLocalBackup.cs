/*
 * Lets the user pick one local backup of a dataset, browse its top-level entries and the versions
 * of a selected entry, and check entries to restore. The caller sets DataAgent and DataSet before
 * showing the form. Load fills the backup list, choosing a backup fills the tree, and selecting a
 * node fills the versions. OK turns the checked nodes into SchedFSObjects stamped with the chosen
 * backup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CynoFen;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>
    /// Browses the local backups of a file-system dataset and returns the checked files and folders,
    /// each carrying the backup (timestamp) it came from.
    /// </summary>
    public class DataSetBrowseLocalBackup : Form
    {
        public RX_dataagent DataAgent { get; set; }
        public RX_agent Agent { get; set; }
        public List<RX_fscontent> FSContents { get; set; }
        public RX_dataset DataSet { get; set; }
        /// <summary>
        /// Stays null until OK is clicked, so closing the window any other way returns nothing.
        /// </summary>
        public List<RX_sched_fsobject> SchedFSObjects { get; private set; }

        private readonly RSDataAgentConfig config = new RSDataAgentConfig();
        private readonly ComboBox cbbackups = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly TreeView tvfiles = new TreeView { CheckBoxes = true, Size = new Size(560, 260) };
        private readonly ListBox lbversions = new ListBox { Size = new Size(560, 80) };
        /// <summary>
        /// Index-aligned with the backup combo's items; when it is empty the combo holds only a
        /// placeholder, which Timestamp rejects.
        /// </summary>
        private List<RX_fspath> backups = new List<RX_fspath>();

        public DataSetBrowseLocalBackup()
        {
            Text = SiteCredentialsForm.Localized("Browse and Restore");
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            var ok = new Button { Text = SiteCredentialsForm.Localized("OK"), AutoSize = true };
            ok.Click += btok_Click;
            var flow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { new Label { Text = SiteCredentialsForm.Localized("Select a Backup"), AutoSize = true }, cbbackups, tvfiles, lbversions, ok });
            Controls.Add(flow);
            Load += (s, e) =>
            {
                // A null answer becomes an empty list, so the loop and the Count check below need
                // no guard.
                backups = config.getLocalBackups(DataAgent, DataSet) ?? new List<RX_fspath>();
                foreach (RX_fspath backup in backups) cbbackups.Items.Add(backup.P_name ?? backup.P_path);
                if (backups.Count == 0) cbbackups.Items.Add(RSResource.GetText("No local backup is found"));
            };
            cbbackups.SelectedIndexChanged += (s, e) => Browse();
            tvfiles.AfterSelect += (s, e) => Versions(e.Node);
        }

        private string Timestamp
        {
            // Null when nothing is selected and for the placeholder: with no backups, index 0 is
            // not below Count 0. The backup's name is used, or its path when the name is missing.
            get { return cbbackups.SelectedIndex >= 0 && cbbackups.SelectedIndex < backups.Count ? backups[cbbackups.SelectedIndex].P_name ?? backups[cbbackups.SelectedIndex].P_path : null; }
        }

        private void Browse()
        {
            tvfiles.Nodes.Clear();
            if (Timestamp == null) return;
            List<RX_fsobject> objects;
            // The empty path asks for the backup's top level. Each node's Tag keeps the path that
            // Versions and OK pass on.
            config.LoadLocalBackup(DataAgent, DataSet, Timestamp, "", out objects);
            foreach (RX_fsobject fso in objects)
                tvfiles.Nodes.Add(new TreeNode(fso.P_path) { Tag = fso.P_path });
        }

        private void Versions(TreeNode node)
        {
            lbversions.Items.Clear();
            List<RX_fsobject_task> versions;
            // Versions are looked up in the same backup as the tree, by the node's stored path.
            config.LoadLocalBackupObjectVersions(DataAgent, DataSet, Timestamp, (string)node.Tag, out versions);
            foreach (RX_fsobject_task version in versions) lbversions.Items.Add(version.GetAttribute("timestamp") ?? version.P_id);
        }

        private void btok_Click(object sender, EventArgs e)
        {
            SchedFSObjects = new List<RX_sched_fsobject>();
            // Only root nodes are read, which are the only nodes Browse adds.
            foreach (TreeNode node in tvfiles.Nodes)
            {
                if (!node.Checked) continue;
                var fso = new RX_sched_fsobject();
                // The path goes through FormatXml before it is stored, while the timestamp is
                // stored as it stands.
                fso.SetAttribute(RX_sched_fsobject.AttributeKey.fspath.ToString(), RX_base.FormatXml((string)node.Tag));
                fso.SetAttribute(RX_sched_fsobject.AttributeKey.dataset_id.ToString(), DataSet.P_id);
                fso.SetAttribute("timestamp", Timestamp);
                SchedFSObjects.Add(fso);
            }
            Close();
        }
    }
}
