/*
 * Tests for the console's add-dataset wizard, run through a ConsoleDriver. Each test first sets
 * OnDialog to a callback that operates the wizard form, then calls the console's handler
 * "pbAddDataSet_Click_1" by name. Afterwards it checks the console's "gvdatasets" grid and the
 * dataset elements that the driver's Agent.State XML received. Find and Button locate controls by
 * walking the control tree. The "console" collection keeps these tests from running alongside
 * other tests in the same xUnit collection.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleWizardTests
    {
        /// <summary>
        /// Depth-first search in Controls order that returns the first visible control of type T,
        /// or null. A hidden match is passed over, but its children are still searched, so the
        /// visible one at the current wizard step is found.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T && control.Visible) return (T)control;
                T found = Find<T>(control);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Same walk as Find, matched on the exact, case-sensitive button Text, so "Next" and
        /// "Finish" must be spelled as the wizard shows them.
        /// </summary>
        private static Button Button(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text == text && control.Visible) return (Button)control;
                Button found = Button(control, text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Picks the agent and names the dataset, checking the rules of the first two steps on the way.</summary>
        private static void AgentAndName(Form wizard, int agent, string name)
        {
            // Next starts disabled and is enabled only once an agent row is selected; the index
            // counts rows in list order, including agents added through With.
            Assert.False(Button(wizard, "Next").Enabled);
            Find<ListView>(wizard).Items[agent].Selected = true;
            Assert.True(Button(wizard, "Next").Enabled);
            Button(wizard, "Next").PerformClick();
            // On the naming step Next is disabled again until the single visible TextBox holds a
            // name.
            Assert.False(Button(wizard, "Next").Enabled);
            Find<TextBox>(wizard).Text = name;
            Assert.True(Button(wizard, "Next").Enabled);
            Button(wizard, "Next").PerformClick();
        }

        /// <summary>
        /// Cell values are cast to string, so each row's DataSetName cell is expected to hold a
        /// string or null.
        /// </summary>
        private static string[] Listed(ConsoleDriver c)
        {
            return c.Control<DataGridView>("gvdatasets").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["DataSetName"].Value).ToArray();
        }

        [Fact]
        public void FileSystemDatasetIsCreatedWithTheChosenFolder()
        {
            new ConsoleDriver().Run(c =>
            {
                // The callback is assigned before the handler is called, so it is in place when
                // the wizard opens.
                c.OnDialog = wizard =>
                {
                    AgentAndName(wizard, 0, "Ledgers");
                    TreeView tree = Find<TreeView>(wizard);
                    // Expanding the root node makes its children available, and the child whose
                    // Text is exactly "Data" is checked.
                    tree.Nodes[0].Expand();
                    // Finish stays disabled until a folder in the tree is checked.
                    Assert.False(Button(wizard, "Finish").Enabled);
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Data").Checked = true;
                    Button(wizard, "Finish").PerformClick();
                };
                c.Call("pbAddDataSet_Click_1");
                Assert.Contains("Ledgers", Listed(c));
                var created = c.Agent.State.Elements("dataset").Single(d => (string)d.Attribute("name") == "Ledgers");
                Assert.Equal("AG-FILE", (string)created.Attribute("agent_id"));
                // The stored path combines the root node and the checked child, giving C:\Data.
                Assert.Equal(@"C:\Data", (string)created.Element("fscontent").Attribute("path"));
            });
        }

        [Fact]
        public void SqlServerDatasetIsCreatedWithTheChosenDatabase()
        {
            new ConsoleDriver().Run(c =>
            {
                c.OnDialog = wizard =>
                {
                    AgentAndName(wizard, 1, "Human Resources");
                    // The server combo box comes preselected with SQL01 for this agent.
                    Assert.Equal("SQL01", Find<ComboBox>(wizard).Text);
                    Button(wizard, "Select Database").PerformClick();
                    CheckedListBox databases = Find<CheckedListBox>(wizard);
                    // Databases are listed in the order Sales, HR, so index 1 checks HR.
                    Assert.Equal(new[] { "Sales", "HR" }, databases.Items.Cast<string>());
                    databases.SetItemChecked(1, true);
                    // Pending window messages are pumped so that whatever the item check triggers
                    // is handled before Finish is clicked.
                    Application.DoEvents();
                    Button(wizard, "Finish").PerformClick();
                };
                c.Call("pbAddDataSet_Click_1");
                Assert.Contains("Human Resources", Listed(c));
                var created = c.Agent.State.Elements("dataset").Single(d => (string)d.Attribute("name") == "Human Resources");
                // Only the checked database becomes a dbcontent element of the new dataset.
                Assert.Equal(new[] { "HR" }, created.Elements("dbcontent").Select(d => (string)d.Attribute("name")));
            });
        }

        /// <summary>Adds an agent of the given type to the data agent before the console starts.</summary>
        private static ConsoleDriver With(string name, int agenttype)
        {
            // The agent id is "AG-" plus the type number, so type 10600 gives "AG-10600".
            var c = new ConsoleDriver();
            c.Agent.State.Add(new System.Xml.Linq.XElement("agent", new System.Xml.Linq.XAttribute("id", "AG-" + agenttype),
                new System.Xml.Linq.XAttribute("name", name), new System.Xml.Linq.XAttribute("agenttype_id", agenttype), new System.Xml.Linq.XAttribute("hostname", "localhost")));
            return c;
        }

        /// <summary>
        /// Single throws unless exactly one dataset has that name; the result holds the given
        /// attribute of each child element of the given kind.
        /// </summary>
        private static string[] Contents(ConsoleDriver c, string dataset, string kind, string attribute)
        {
            return c.Agent.State.Elements("dataset").Single(d => (string)d.Attribute("name") == dataset).Elements(kind).Select(e => (string)e.Attribute(attribute)).ToArray();
        }

        [Fact]
        public void MySqlDatasetIsCreatedWithTheChosenDatabase()
        {
            ConsoleDriver c = With("MySQL Database Backup", 10600);
            c.Run(_ =>
            {
                c.OnDialog = wizard =>
                {
                    // The added MySQL agent is the second row of the agent list, so it is picked
                    // with index 1.
                    AgentAndName(wizard, 1, "Shop");
                    // Here the server has to be typed into the combo box.
                    Find<ComboBox>(wizard).Text = "SQL01";
                    Button(wizard, "Select Database").PerformClick();
                    Find<CheckedListBox>(wizard).SetItemChecked(0, true);
                    Application.DoEvents();
                    Button(wizard, "Finish").PerformClick();
                };
                c.Call("pbAddDataSet_Click_1");
                // Index 0 of the database list is Sales, so that is the only dbcontent stored.
                Assert.Equal(new[] { "Sales" }, Contents(c, "Shop", "dbcontent", "name"));
                // The MySQL database check must have been sent to the data agent as a request.
                Assert.Contains(c.Agent.Requests, r => r.Key == TaldeDor.RSMessageID.cmd_console_dataagent_dbcontent_mysql_check);
            });
        }

        [Fact]
        public void ExchangeAndSystemStateDatasetsAreCreatedWithTheProbedComponents()
        {
            ConsoleDriver c = With("Exchange Server", 15010);
            // Neither agent type used here is classed as Exchange 2003.
            Assert.False(BelriVan.RSC_agenttype.IsExchange2003(15010) || BelriVan.RSC_agenttype.IsExchange2003(15005));
            // A second agent is added, which makes the operating-system agent the third row of the
            // list.
            c.Agent.State.Add(new System.Xml.Linq.XElement("agent", new System.Xml.Linq.XAttribute("id", "AG-SYS"), new System.Xml.Linq.XAttribute("name", "Operating System"),
                new System.Xml.Linq.XAttribute("agenttype_id", 15106), new System.Xml.Linq.XAttribute("hostname", "localhost")));
            c.Run(_ =>
            {
                // The wizard is run twice, and each pass sets its own OnDialog before calling the
                // handler; pick is a new variable on each iteration, so each callback sees its own
                // pick.
                foreach (var pick in new[] { new { Agent = 0, Name = "Mail" }, new { Agent = 2, Name = "State" } })
                {
                    c.OnDialog = wizard =>
                    {
                        AgentAndName(wizard, pick.Agent, pick.Name);
                        // The first probed component is checked on both the Exchange and the
                        // system-state wizard.
                        Find<CheckedListBox>(wizard).SetItemChecked(0, true);
                        Application.DoEvents();
                        Button(wizard, "Finish").PerformClick();
                    };
                    c.Call("pbAddDataSet_Click_1");
                }
                // The Exchange dataset stores the component's caption, while the system-state
                // dataset stores a name.
                Assert.Equal(new[] { "Mailbox Database" }, Contents(c, "Mail", "excontent", "component"));
                Assert.Equal(new[] { "System State" }, Contents(c, "State", "syscontent", "name"));
            });
        }
    }
}
