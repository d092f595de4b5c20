/*
 * Takes a licence key and a licence file, sends both through Comm.RSLicense and shows the answer.
 * LicenseUpdateSuccess tells the caller afterwards whether it was applied.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CynoFen;

namespace DorvoRix.LicenseForm
{
    /// <summary>Applies a licence key and file through the data agent and shows its answer.</summary>
    public class LicenseUpdateForm : Form
    {
        /// <summary>
        /// False until an apply returns 0. The form closes only then, so a caller reading this
        /// after the dialog learns whether the licence took.
        /// </summary>
        public bool LicenseUpdateSuccess { get; private set; }

        private readonly TextBox txkey = new TextBox { Width = 320 };
        private readonly TextBox txfile = new TextBox { Width = 320 };

        public LicenseUpdateForm()
        {
            Text = SiteCredentialsForm.Localized("Update License");
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            var browse = new Button { Text = "...", AutoSize = true };
            browse.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK) txfile.Text = dialog.FileName;
            };
            var apply = new Button { Text = SiteCredentialsForm.Localized("Update License"), AutoSize = true };
            apply.Click += btapply_Click;
            var table = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            // The table has three columns. The blank labels fill the key row's third cell and the
            // last row's first cell, so the button sits under the text boxes.
            table.Controls.AddRange(new Control[] {
                new Label { Text = SiteCredentialsForm.Localized("License Key"), AutoSize = true }, txkey, new Label(),
                new Label { Text = SiteCredentialsForm.Localized("License File"), AutoSize = true }, txfile, browse,
                new Label(), apply });
            Controls.Add(table);
        }

        private void btapply_Click(object sender, EventArgs e)
        {
            // A blank key and a missing or empty path both get the invalid-key message, and
            // nothing is sent.
            if (string.IsNullOrEmpty(txkey.Text.Trim()) || !File.Exists(txfile.Text))
            {
                MessageBox.Show(RSResource.GetErrorMessage(BelriVan.RSC_errorcode.license_invalid_key), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The key is trimmed, and the whole file is read into memory before the call.
            int err = new Comm.RSLicense().applyLicense(txkey.Text.Trim(), File.ReadAllBytes(txfile.Text));
            LicenseUpdateSuccess = err == 0;
            MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK,
                LicenseUpdateSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            // On failure the form stays open for another try.
            if (LicenseUpdateSuccess) Close();
        }
    }
}
