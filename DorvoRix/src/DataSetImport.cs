/*
 * Lets the user pick a replication site, makes sure credentials for it are stored, lists the
 * datasets the site holds and imports the checked ones into the data agent. Choosing a site runs
 * Credentials and then ListRemote. The Import button reads the checks from the grid, calls that
 * site's import, and then has the owner reload its configuration. Every site call goes through
 * Program.dataagent, and sites are told apart by their localized names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CynoFen;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>Recovers dataset metadata from a replication site: lists the datasets the site holds and imports the checked ones.</summary>
    public class DataSetImport : Form
    {
        private readonly RSDataAgentConsoleMain owner;
        private readonly RSDataAgentConfig config = new RSDataAgentConfig();
        private readonly ComboBox cbsites = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly DataGridView gvremote = new DataGridView { Size = new Size(600, 220), AutoGenerateColumns = false, AllowUserToAddRows = false, RowHeadersVisible = false };
        /// <summary>
        /// Holds the listed datasets in grid row order, so a row's index picks its entry at import.
        /// </summary>
        private List<RX_fspath> remote = new List<RX_fspath>();

        public DataSetImport(RSDataAgentConsoleMain owner)
        {
            this.owner = owner;
            Text = RSResource.GetText("RecoverDataSetMetadata");
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            // Index 0 is a prompt, not a site; ListRemote returns early for it.
            cbsites.Items.Add(RSResource.GetText("Select a Replication Site"));
            foreach (string site in new[] { "Amazon S3", "Windows Azure Storage", "FTP Server" }) cbsites.Items.Add(RSResource.GetText(site));
            // Ali Yun is the only optional site, offered only when Program enables it.
            if (Program.isAliYunenabled) cbsites.Items.Add(RSResource.GetText("Ali Yun"));
            cbsites.SelectedIndex = 0;
            cbsites.SelectedIndexChanged += (s, e) => ListRemote();
            gvremote.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Import", HeaderText = "", Width = 30 });
            foreach (string column in new[] { "Name", "Id", "BackupTime", "LastBackupTime" })
                gvremote.Columns.Add(new DataGridViewTextBoxColumn { Name = column, HeaderText = SiteCredentialsForm.Localized(column), DataPropertyName = column, ReadOnly = true });
            var import = new Button { Text = SiteCredentialsForm.Localized("Import"), AutoSize = true };
            import.Click += btimport_Click;
            var flow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { cbsites, gvremote, import });
            Controls.Add(flow);
        }

        private string Site
        {
            // The item text is compared with RSResource.GetText of each site name, the same text
            // the items were added with.
            get { return cbsites.SelectedItem.ToString(); }
        }

        /// <summary>Asks for the site's credentials when none are stored; false when the user gives none.</summary>
        private bool Credentials()
        {
            // Stored credentials with at least one property are enough. Otherwise the site's
            // dialog is shown and its entries are saved. Cancel makes every getter return null,
            // which fails the emptiness checks, so the method returns false without saving.
            RX_dataagent da = Program.dataagent;
            List<RX_property> props;
            if (Site == RSResource.GetText("Amazon S3"))
            {
                if (config.getAmazonS3Property(da, out props) && props != null && props.Count > 0) return true;
                var form = new RSDataAgentAmazonS3();
                form.ShowDialog(this);
                // Saving happens only when both values are non-empty, and the result is true only
                // when the update returns 0.
                return !string.IsNullOrEmpty(form.getAccessKey()) && !string.IsNullOrEmpty(form.getSecretKey())
                    && config.updateAmazonS3Property(da, form.getAccessKey(), form.getSecretKey()) == 0;
            }
            if (Site == RSResource.GetText("Windows Azure Storage"))
            {
                if (config.getWindowsAzureProperty(da, out props) && props != null && props.Count > 0) return true;
                var form = new DataAgentWindowsAzure();
                form.ShowDialog(this);
                return !string.IsNullOrEmpty(form.getAccountName()) && !string.IsNullOrEmpty(form.getAccountKey())
                    && config.updateWindowsAzureProperty(da, form.getProtocol(), form.getAccountName(), form.getAccountKey()) == 0;
            }
            if (Site == RSResource.GetText("Ali Yun"))
            {
                if (config.getAliYunProperty(da, out props) && props != null && props.Count > 0) return true;
                var form = new DataAgentAliYun();
                form.ShowDialog(this);
                return !string.IsNullOrEmpty(form.getAccessID()) && !string.IsNullOrEmpty(form.getAccessKey())
                    && config.updateAliYunProperty(da, form.getAccessID(), form.getAccessKey()) == 0;
            }
            // Any site not matched above is treated as the FTP server.
            if (config.getFTPServerProperty(da, out props) && props != null && props.Count > 0) return true;
            var ftp = new DataAgentFTPServer();
            ftp.ShowDialog(this);
            // getProperties is null when the dialog was cancelled or no server was typed; each
            // call builds a fresh list.
            return ftp.getProperties() != null && config.updateFTPServerProperty(da, ftp.getProperties()) == 0;
        }

        private void ListRemote()
        {
            // Grid and list are cleared first, so the prompt item or a failed credential step
            // leaves an empty grid rather than the previous site's datasets.
            gvremote.DataSource = null;
            remote = new List<RX_fspath>();
            if (cbsites.SelectedIndex <= 0 || !Credentials()) return;
            RX_dataagent da = Program.dataagent;
            if (Site == RSResource.GetText("Amazon S3")) remote = config.getAmazonS3Backups(da, null);
            else if (Site == RSResource.GetText("Windows Azure Storage")) remote = config.getWindowsAzureBackups(da, null);
            else if (Site == RSResource.GetText("Ali Yun")) remote = config.getAliYunBackups(da, null);
            else remote = config.getFTPServerBackups(da, null);
            // A null answer from the site call shows as an empty grid.
            remote = remote ?? new List<RX_fspath>();
            // ConvertAll keeps the order, so row N stays bound to remote[N].
            gvremote.DataSource = remote.ConvertAll(p => new RemoteDataSet(p));
        }

        private void btimport_Click(object sender, EventArgs e)
        {
            var chosen = new List<RX_fspath>();
            foreach (DataGridViewRow row in gvremote.Rows)
                if (Convert.ToBoolean(row.Cells["Import"].Value)) chosen.Add(remote[row.Index]);
            // With nothing checked the click does nothing, not even a message.
            if (chosen.Count == 0) return;
            RX_dataagent da = Program.dataagent;
            int err;
            if (Site == RSResource.GetText("Amazon S3")) err = config.importAmazonS3DataSets(da, chosen);
            else if (Site == RSResource.GetText("Windows Azure Storage")) err = config.importWindowsAzureDataSets(da, chosen);
            else if (Site == RSResource.GetText("Ali Yun")) err = config.importAliYunDataSets(da, chosen);
            else err = config.importFTPServerDataSets(da, chosen);
            MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK,
                err == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            // The owner reloads its configuration whatever the result; the form closes only on
            // success, so the user can retry after an error.
            owner.LoadDataAgentConfig();
            if (err == 0) Close();
        }
    }
}
