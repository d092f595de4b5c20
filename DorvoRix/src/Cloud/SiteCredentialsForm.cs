using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CynoFen;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>
    /// The credentials of a replication site: one field per property, OK and Cancel.
    /// The getters answer null after Cancel, so that callers treat it as no input.
    /// </summary>
    public class SiteCredentialsForm : Form
    {
        /// <summary>
        /// Keyed by property name. A name repeated in the specs keeps only its last control here,
        /// but every repeat still adds a row to the table.
        /// </summary>
        private readonly Dictionary<string, Control> fields = new Dictionary<string, Control>();
        private bool accepted;

        protected SiteCredentialsForm(string title, params string[][] fieldSpecs)
        {
            Text = Localized(title);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            AutoSize = true;
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            foreach (string[] spec in fieldSpecs)
            {
                // spec: property name, caption, then the choices of a fixed list if any
                Control field;
                // More than two entries makes a fixed list. Entries from index 2 on are the
                // choices, and the first one starts selected; the length check guarantees it
                // exists.
                if (spec.Length > 2)
                {
                    var choice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
                    for (int i = 2; i < spec.Length; i++) choice.Items.Add(spec[i]);
                    choice.SelectedIndex = 0;
                    field = choice;
                }
                else
                {
                    // Masked when the name contains "password" or ends with "key", ignoring case.
                    // So "secretKey" and "accountkey" are hidden, but "accessid" is not.
                    field = new TextBox { Width = 260, UseSystemPasswordChar = spec[0].ToLower().Contains("password") || spec[0].ToLower().EndsWith("key") };
                }
                fields[spec[0]] = field;
                table.Controls.Add(new Label { Text = Localized(spec[1]), AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(field);
            }
            var ok = new Button { Text = Localized("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Localized("Cancel"), DialogResult = DialogResult.Cancel };
            // Only OK sets this, and Enter reaches it too through AcceptButton. Cancel, Escape or
            // closing the window leave it false, so Value answers null.
            ok.Click += (s, e) => accepted = true;
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            // Blank cell in the first column, so the buttons line up under the fields in the
            // second.
            table.Controls.Add(new Label());
            table.Controls.Add(buttons);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal static string Localized(string text)
        {
            // Falls back to the text itself when no localized resource exists.
            return RSResource.GetText(text) ?? text;
        }

        /// <summary>Prefills the fields from the site's stored properties.</summary>
        public List<RX_property> Properties
        {
            set
            {
                if (value == null) return;
                foreach (RX_property property in value)
                {
                    Control control;
                    // Properties with a null name or with no matching field are skipped.
                    if (property.P_name != null && fields.TryGetValue(property.P_name, out control)) control.Text = property.P_value;
                }
            }
        }

        /// <summary>What was typed for a property, or null when the dialog was cancelled.</summary>
        protected string Value(string name)
        {
            // After acceptance the name must be one given in the specs, or the lookup throws.
            // After cancel it answers null without a lookup.
            return accepted ? fields[name].Text.Trim() : null;
        }

        protected IEnumerable<string> Names
        {
            get { return fields.Keys; }
        }
    }
}
