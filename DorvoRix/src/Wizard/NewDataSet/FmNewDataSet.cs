/*
 * Runs a three-step wizard inside one host panel. StepAgent picks an agent of the data agent and
 * StepName takes the dataset's name and description. A StepContents subclass, chosen by the
 * agent's type, then picks what to protect and performs the create. Next pushes the current step
 * onto a stack and shows its NextStep, and Back pops the stack, so going back reuses the same step
 * objects and keeps their entries. Each shown step controls the buttons through the ButtonsControl
 * callback it is given. Finish builds the RX_dataset from the first two steps, passes it to the
 * current step's Create and closes the form only when that returns 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelriVan;
using CynoFen;
using RSWinXml;

namespace DorvoRix.Wizard.NewDataSet
{
    /// <summary>
    /// The new dataset wizard: pick the agent, name the dataset, choose its contents by agent type (file system,
    /// SQL Server, MySQL, Exchange, Exchange mailboxes, bare-metal, system state), then create it on the data agent.
    /// </summary>
    public class FmNewDataSet : Form
    {
        /// <summary>
        /// When DefaultDataAgent is set, it replaces Program.dataagent as the data agent that every
        /// step queries.
        /// </summary>
        public RX_dataagent DefaultDataAgent { get; set; }

        private readonly Panel host = new Panel { Size = new Size(600, 360) };
        private readonly Button btback = new Button(), btnext = new Button(), btcancel = new Button(), btfinish = new Button();
        /// <summary>
        /// Holds the steps already passed, newest on top, and Back is enabled only while it is
        /// non-empty.
        /// </summary>
        private readonly Stack<UcNewDataSetStepBase> done = new Stack<UcNewDataSetStepBase>();
        private UcNewDataSetStepBase current;
        /// <summary>
        /// agentStep and nameStep live as long as the wizard, so their selections survive Back and
        /// Next. The contents step is cached by nameStep instead.
        /// </summary>
        internal readonly StepAgent agentStep;
        internal readonly StepName nameStep;

        public FmNewDataSet()
        {
            Text = RSResource.GetText("Create New DataSet");
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            btback.Text = RSResource.GetText("Back");
            btnext.Text = RSResource.GetText("Next");
            btcancel.Text = RSResource.GetText("Cancel");
            btfinish.Text = RSResource.GetText("Finish");
            // Back pops without pushing the step being left, while Next pushes the current step
            // first. For example, after agent, name and contents the stack holds agent and name,
            // and Back shows name and leaves only agent on the stack.
            btback.Click += (s, e) => Show(done.Pop());
            btnext.Click += (s, e) => { done.Push(current); Show(current.NextStep); };
            btcancel.Click += (s, e) => Close();
            btfinish.Click += btfinish_Click;
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btback, btnext, btcancel, btfinish });
            var flow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { host, buttons });
            Controls.Add(flow);
            agentStep = new StepAgent(this);
            nameStep = new StepName(this);
            // The first step is shown at Load rather than in the constructor, so a
            // DefaultDataAgent set after construction is in place before StepAgent loads agents.
            Load += (s, e) => Show(agentStep);
        }

        internal RX_dataagent DataAgent
        {
            // DataAgent is evaluated on each use and is not cached.
            get { return DefaultDataAgent ?? Program.dataagent; }
        }

        private void Show(UcNewDataSetStepBase step)
        {
            // The old step is hidden before the new one is placed in host.
            if (current != null) current.HideStep();
            current = step;
            step.ButtonsControl = Buttons;
            // The buttons are reset first: Back only if there is history, Next and Finish off,
            // Cancel on. The step's ShowStep then re-enables Next as its own state allows.
            Buttons(done.Count > 0, false, true);
            step.ShowStep(host);
        }

        private void Buttons(bool backEnable, bool nextEnable, bool cancelEnable)
        {
            btback.Enabled = backEnable;
            // One nextEnable flag drives either Next or Finish, chosen by the current step's
            // IsFinishStep. For example, on a StepContents, Buttons(true, true, true) enables
            // Finish and keeps Next disabled.
            btnext.Enabled = nextEnable && !current.IsFinishStep;
            btfinish.Enabled = nextEnable && current.IsFinishStep;
            btcancel.Enabled = cancelEnable;
        }

        private void btfinish_Click(object sender, EventArgs e)
        {
            RX_dataset dataset = new RX_dataset();
            // A new GUID is made per click, so a retry after a failed Create uses a new dataset
            // id.
            dataset.P_id = Guid.NewGuid().ToString();
            dataset.P_name = RX_base.FormatXml(nameStep.DataSetName);
            dataset.P_notes = RX_base.FormatXml(nameStep.Description);
            // agentStep.Agent is the selection still held in the first step's list.
            dataset.P_agent_id = agentStep.Agent.P_id;
            dataset.SetAttribute(RX_dataset.AttributeKey.dataset_name.ToString(), dataset.P_name);
            // dataagent_id comes from DataAgent, which falls back to Program.dataagent.
            dataset.SetAttribute("dataagent_id", DataAgent.P_id);
            // Finish is enabled only when the current step's IsFinishStep is true, which among the
            // steps here holds only for StepContents, so the cast matches.
            int err = ((StepContents)current).Create(dataset);
            MessageBox.Show(RSResource.GetErrorMessage(err), RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK,
                err == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            // On failure the wizard stays on the contents step, so the user can change the choices
            // and try again.
            if (err == 0) Close();
        }

        /// <summary>Step 1: the agents installed on the data agent; Next stays disabled until one is picked.</summary>
        internal class StepAgent : UcNewDataSetStepBase
        {
            private readonly FmNewDataSet wizard;
            private readonly ListView lvagents = new ListView { View = View.List, Size = new Size(580, 300), MultiSelect = false, HideSelection = false };
            /// <summary>
            /// This array is parallel to lvagents.Items: list index i is agents[i], and Agent
            /// relies on that.
            /// </summary>
            private RX_agent[] agents = new RX_agent[0];

            internal StepAgent(FmNewDataSet wizard)
            {
                this.wizard = wizard;
                Size = new Size(600, 360);
                var note = new Label { Text = RSResource.GetText("SelectDataAgentandAgenttocontinue"), AutoSize = true, Location = new Point(0, 0) };
                lvagents.Location = new Point(0, 30);
                Controls.AddRange(new Control[] { note, lvagents });
                // Back stays disabled on this first step, and Next follows whether an agent is
                // selected.
                lvagents.SelectedIndexChanged += (s, e) => _btnsControl(false, Agent != null, true);
            }

            internal RX_agent Agent
            {
                // Returns null when nothing is selected. MultiSelect is off, so the first selected
                // index is the choice.
                get { return lvagents.SelectedIndices.Count > 0 ? agents[lvagents.SelectedIndices[0]] : null; }
            }

            public override void ShowStep(Control parent)
            {
                base.ShowStep(parent);
                // Agents are loaded only while the list is empty. Returning via Back keeps the
                // loaded list and selection and only re-checks Next, but an empty result is loaded
                // again on the next show.
                if (lvagents.Items.Count > 0) { _btnsControl(false, Agent != null, true); return; }
                // Fills agents from the wizard's DataAgent, which must be available by the time
                // this step is first shown.
                AgentLoader.Load(wizard.DataAgent.P_id, out agents);
                // Shows the localized name when GetText returns one and the raw P_name otherwise.
                // Items are added in array order, so the indexes line up with agents.
                foreach (RX_agent agent in agents) lvagents.Items.Add(RSResource.GetText(agent.P_name) ?? agent.P_name);
            }

            public override UcNewDataSetStepBase NextStep
            {
                get { return wizard.nameStep; }
            }
        }

        /// <summary>Step 2: the dataset's name (required) and description.</summary>
        internal class StepName : UcNewDataSetStepBase
        {
            private readonly FmNewDataSet wizard;
            private readonly TextBox txname = new TextBox { Width = 400 };
            private readonly TextBox txdescription = new TextBox { Width = 400, Height = 80, Multiline = true };
            /// <summary>
            /// Caches the contents step and reuses it while the agent type stays the same, so Back
            /// then Next keeps the user's choices there.
            /// </summary>
            private StepContents contents;

            internal StepName(FmNewDataSet wizard)
            {
                this.wizard = wizard;
                Size = new Size(600, 360);
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                flow.Controls.AddRange(new Control[] { new Label { Text = RSResource.GetText("NametheDataSetandprovideoptionaldescription"), AutoSize = true },
                    new Label { Text = RSResource.GetText("Name"), AutoSize = true }, txname,
                    new Label { Text = RSResource.GetText("Description"), AutoSize = true }, txdescription });
                Controls.Add(flow);
                // Next follows whether the trimmed name is non-empty, so a name of spaces alone
                // keeps Next off.
                txname.TextChanged += (s, e) => _btnsControl(true, DataSetName.Length > 0, true);
            }

            internal string DataSetName { get { return txname.Text.Trim(); } }
            internal string Description { get { return txdescription.Text.Trim(); } }

            public override void ShowStep(Control parent)
            {
                base.ShowStep(parent);
                _btnsControl(true, DataSetName.Length > 0, true);
            }

            public override UcNewDataSetStepBase NextStep
            {
                get
                {
                    int type = wizard.agentStep.Agent.P_agenttype_id;
                    // A new contents step is built when none exists or the agent now chosen has a
                    // different type. SQL Server and MySQL share StepSQLServer, file systems get
                    // StepFileSystem and every other type falls to StepComponents.
                    if (contents == null || contents.AgentType != type)
                        contents = RSC_agenttype.IsMSSQLBackup(type) || RSC_agenttype.IsMYSQLBackup(type) ? new StepSQLServer(wizard, type)
                            : RSC_agenttype.IsFileSystem(type) ? (StepContents)new StepFileSystem(wizard, type) : new StepComponents(wizard, type);
                    return contents;
                }
            }
        }

        internal abstract class StepContents : UcNewDataSetStepBase
        {
            protected readonly FmNewDataSet wizard;
            /// <summary>
            /// AgentType records the agent type the step was built for. StepName compares it to
            /// decide on reuse, and subclasses branch on it.
            /// </summary>
            internal readonly int AgentType;

            protected StepContents(FmNewDataSet wizard, int agentType)
            {
                this.wizard = wizard;
                AgentType = agentType;
                Size = new Size(600, 360);
            }

            /// <summary>
            /// Every contents step is the last one, so the wizard turns its Next into Finish here.
            /// </summary>
            public override bool IsFinishStep
            {
                get { return true; }
            }

            /// <summary>
            /// Create sends the dataset with the step's chosen contents to the data agent and
            /// returns its error code, which the wizard reads as success only when it is 0.
            /// </summary>
            internal abstract int Create(RX_dataset dataset);
        }

        /// <summary>Step 3 for file-system agents: the folders and files of the data agent, and an optional include filter.</summary>
        internal class StepFileSystem : StepContents
        {
            private readonly TreeView tvfiles = new TreeView { CheckBoxes = true, Size = new Size(580, 280) };
            private readonly TextBox txinclude = new TextBox { Width = 300 };

            internal StepFileSystem(FmNewDataSet wizard, int agentType) : base(wizard, agentType)
            {
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                flow.Controls.AddRange(new Control[] { tvfiles, new Label { Text = RSResource.GetText("Include") ?? "Include", AutoSize = true }, txinclude });
                Controls.Add(flow);
                // Loading is lazy: each directory node starts with one empty placeholder child so
                // the expand arrow shows, and its real children are fetched on first expand.
                tvfiles.BeforeExpand += (s, e) => Fill(e.Node.Nodes, (string)e.Node.Tag);
                tvfiles.AfterCheck += (s, e) => _btnsControl(true, Checked(tvfiles.Nodes).Count > 0, true);
                // The roots are loaded once, from an empty parent path, while the step is built.
                Fill(tvfiles.Nodes, "");
            }

            public override void ShowStep(Control parent)
            {
                base.ShowStep(parent);
                _btnsControl(true, Checked(tvfiles.Nodes).Count > 0, true);
            }

            private void Fill(TreeNodeCollection nodes, string parentPath)
            {
                // A lone child with a null Tag is the placeholder, so it is removed and the real
                // children are loaded. Any other existing children mean the node was already
                // filled, so the method returns.
                if (nodes.Count == 1 && nodes[0].Tag == null) nodes.Clear();
                if (nodes.Count > 0) return;
                RX_fspath[] paths;
                DataAgentLoader.Loadfspaths(wizard.DataAgent, parentPath, 1, out paths, false);
                foreach (RX_fspath path in paths)
                {
                    TreeNode node = nodes.Add(path.P_name);
                    // Tag holds the entry's full path, which Checked collects and the expand
                    // handler passes back as the parent path.
                    node.Tag = path.P_path;
                    // Directories get a placeholder child with a null Tag, which both Fill and
                    // Checked recognise.
                    if (path.GetAttribute(RX_fspath.AttributeKey.isdir.ToString()) == "1") node.Nodes.Add("");
                }
            }

            private static List<string> Checked(TreeNodeCollection nodes)
            {
                var paths = new List<string>();
                foreach (TreeNode node in nodes)
                {
                    // A checked node with a path ends the descent, so its children are not
                    // collected. For example, checking folder A and its child B returns only A's
                    // path. Placeholders are never collected because their Tag is null.
                    if (node.Checked && node.Tag != null) paths.Add((string)node.Tag);
                    else paths.AddRange(Checked(node.Nodes));
                }
                return paths;
            }

            internal override int Create(RX_dataset dataset)
            {
                var contents = new List<RX_fscontent>();
                // Builds one RX_fscontent per collected path, each with a fresh id and the new
                // dataset's id.
                foreach (string path in Checked(tvfiles.Nodes))
                {
                    RX_fscontent content = new RX_fscontent();
                    content.SetAttribute(RX_fscontent.AttributeKey.fscontent_id.ToString(), Guid.NewGuid().ToString());
                    content.SetAttribute("path", RX_base.FormatXml(path));
                    content.P_dataset_id = dataset.P_id;
                    contents.Add(content);
                }
                var extprops = new List<RX_dataset_extprop>();
                // The include filter is sent only when it is not blank, as an extprop named
                // include.
                if (txinclude.Text.Trim().Length > 0)
                {
                    RX_dataset_extprop include = new RX_dataset_extprop();
                    include.SetAttribute("name", "include");
                    include.SetAttribute("value", RX_base.FormatXml(txinclude.Text.Trim()));
                    extprops.Add(include);
                }
                return new Comm.RSDataSet_fs().createDataSet(dataset, contents, extprops);
            }
        }

        /// <summary>Step 3 for Microsoft SQL Server and MySQL: the server, its login and the databases to protect.</summary>
        internal class StepSQLServer : StepContents
        {
            private readonly ComboBox cbinstance = new ComboBox { Width = 300 };
            private readonly TextBox txuser = new TextBox { Width = 200 }, txpassword = new TextBox { Width = 200, UseSystemPasswordChar = true };
            private readonly CheckedListBox lbdatabases = new CheckedListBox { Size = new Size(580, 160), CheckOnClick = true };

            internal StepSQLServer(FmNewDataSet wizard, int agentType) : base(wizard, agentType)
            {
                var list = new Button { Text = RSResource.GetText("SelectDatabase") ?? "Select Database", AutoSize = true };
                // The database list is cleared first, then filled using the server, user and
                // password currently entered. A null result leaves the list empty and Next off.
                list.Click += (s, e) =>
                {
                    lbdatabases.Items.Clear();
                    List<string> databases = MySql
                        ? new Comm.RSDataAgent().getMySQLDatabases(wizard.DataAgent, cbinstance.Text, txuser.Text, txpassword.Text)
                        : new Comm.RSDataAgent().getSQLDatabases(wizard.DataAgent, cbinstance.Text, txuser.Text, txpassword.Text);
                    if (databases != null) foreach (string database in databases) lbdatabases.Items.Add(database);
                    _btnsControl(true, lbdatabases.CheckedItems.Count > 0, true);
                };
                // ItemCheck fires before CheckedItems changes, so the button update is posted with
                // BeginInvoke to run after the new check state is applied.
                lbdatabases.ItemCheck += (s, e) => BeginInvoke(new MethodInvoker(() => _btnsControl(true, lbdatabases.CheckedItems.Count > 0, true)));
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                flow.Controls.AddRange(new Control[] { new Label { Text = RSResource.GetText(MySql ? "ProvideMySQLServersettingsandselectdatabaseforthisDataSet" : "ProvideSQLServersettingsandselectdatabaseforthisDataSet"), AutoSize = true },
                    cbinstance, new Label { Text = RSResource.GetText("Username"), AutoSize = true }, txuser,
                    new Label { Text = RSResource.GetText("Password"), AutoSize = true }, txpassword, list, lbdatabases });
                Controls.Add(flow);
                var instances = new List<RX_dbcontent>();
                // Instances are looked up only for SQL Server. For MySQL the combo stays empty and
                // the server is typed in.
                if (!MySql) new Comm.RSDataAgent().getSQLInstance(wizard.DataAgent, new RX_dbcontent(), ref instances);
                foreach (RX_dbcontent instance in instances) cbinstance.Items.Add(instance.GetAttribute(RX_dbcontent.AttributeKey.sqlserver.ToString()));
                if (cbinstance.Items.Count > 0) cbinstance.SelectedIndex = 0;
            }

            private bool MySql
            {
                get { return RSC_agenttype.IsMYSQLBackup(AgentType); }
            }

            public override void ShowStep(Control parent)
            {
                base.ShowStep(parent);
                _btnsControl(true, lbdatabases.CheckedItems.Count > 0, true);
            }

            internal override int Create(RX_dataset dataset)
            {
                var contents = new List<RX_dbcontent>();
                // Builds one RX_dbcontent per checked database, each carrying the same server,
                // user and password.
                foreach (string database in lbdatabases.CheckedItems)
                {
                    RX_dbcontent content = new RX_dbcontent();
                    content.SetAttribute(RX_dbcontent.AttributeKey.sqlserver.ToString(), RX_base.FormatXml(cbinstance.Text));
                    content.SetAttribute(RX_dbcontent.AttributeKey.username.ToString(), RX_base.FormatXml(txuser.Text));
                    content.SetAttribute(RX_dbcontent.AttributeKey.password.ToString(), RX_base.FormatXml(txpassword.Text));
                    content.SetAttribute(RX_dbcontent.AttributeKey.name.ToString(), RX_base.FormatXml(database));
                    content.P_dataset_id = dataset.P_id;
                    contents.Add(content);
                }
                var files = new List<RX_dbcontent_file>();
                // The connection test runs before anything is created and receives contents and
                // files by ref. Any nonzero code is returned, and then no dataset is created.
                int err = MySql ? new Comm.RSDataAgent().testMySQLConnection(wizard.DataAgent, ref contents, ref files)
                    : new Comm.RSDataAgent().testSQLConnection(wizard.DataAgent, ref contents, ref files);
                if (err != 0) return err;
                // The dataset id is applied again after the test, because contents came back
                // through a ref parameter.
                contents.ForEach(c => c.P_dataset_id = dataset.P_id);
                return new Comm.RSDataSet_db().createDataSet(dataset, contents, files);
            }
        }

        /// <summary>
        /// Step 3 for Exchange, Exchange mailboxes, bare-metal and system state agents: the components the data agent
        /// finds (for mailboxes, on the Exchange server and profile given), of which the checked ones are protected.
        /// </summary>
        internal class StepComponents : StepContents
        {
            private readonly CheckedListBox lbcomponents = new CheckedListBox { Size = new Size(580, 220), CheckOnClick = true };
            private readonly TextBox txserver = new TextBox { Width = 300 }, txprofile = new TextBox { Width = 300 }, txpassword = new TextBox { Width = 300, UseSystemPasswordChar = true };
            /// <summary>
            /// found keeps the probed records in list order: lbcomponents index i is found[i], and
            /// Checked&lt;T&gt; relies on that.
            /// </summary>
            private readonly List<RX_base> found = new List<RX_base>();

            internal StepComponents(FmNewDataSet wizard, int agentType) : base(wizard, agentType)
            {
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                // Only mailbox agents ask for a server, user and password and probe on Browse. All
                // other types probe once while the step is built.
                if (RSC_agenttype.IsExchangeMailbox(agentType))
                {
                    var probe = new Button { Text = RSResource.GetText("Browse"), AutoSize = true };
                    probe.Click += (s, e) => { Probe(); _btnsControl(true, lbcomponents.CheckedItems.Count > 0, true); };
                    flow.Controls.AddRange(new Control[] { new Label { Text = RSResource.GetText("Exchange Server"), AutoSize = true }, txserver,
                        new Label { Text = RSResource.GetText("Username"), AutoSize = true }, txprofile,
                        new Label { Text = RSResource.GetText("Password"), AutoSize = true }, txpassword, probe });
                }
                flow.Controls.Add(lbcomponents);
                Controls.Add(flow);
                lbcomponents.ItemCheck += (s, e) => BeginInvoke(new MethodInvoker(() => _btnsControl(true, lbcomponents.CheckedItems.Count > 0, true)));
                if (!RSC_agenttype.IsExchangeMailbox(agentType)) Probe();
            }

            public override void ShowStep(Control parent)
            {
                base.ShowStep(parent);
                _btnsControl(true, lbcomponents.CheckedItems.Count > 0, true);
            }

            /// <summary>
            /// Probe chooses the call by agent type, and any type that is not Exchange, mailbox or
            /// bare-metal is treated as system state.
            /// </summary>
            private void Probe()
            {
                var agent = new Comm.RSDataAgent();
                found.Clear();
                lbcomponents.Items.Clear();
                if (RSC_agenttype.IsExchange(AgentType))
                {
                    var list = new List<RX_excontent>();
                    agent.probeExchangeComponents(wizard.DataAgent, ref list);
                    found.AddRange(list);
                }
                else if (RSC_agenttype.IsExchangeMailbox(AgentType))
                {
                    var list = new List<RX_exmbcontent>();
                    agent.probeExchangeMailboxes(wizard.DataAgent, txserver.Text, txprofile.Text, txpassword.Text, ref list);
                    found.AddRange(list);
                }
                else if (RSC_agenttype.IsBareMetal(AgentType))
                {
                    var list = new List<RX_bmrcontent>();
                    agent.probeBMRComponents(wizard.DataAgent, ref list);
                    found.AddRange(list);
                }
                else
                {
                    var list = new List<RX_syscontent>();
                    agent.probeSystemStateComponents(wizard.DataAgent, ref list);
                    found.AddRange(list);
                }
                foreach (RX_base component in found)
                    lbcomponents.Items.Add(component.GetAttribute("name") ?? component.GetAttribute("component") ?? component.GetAttribute("volumename") ?? "");
            }

            private List<T> Checked<T>() where T : RX_base
            {
                var list = new List<T>();
                // The cast holds because Create asks for the same record type that Probe stored
                // for this AgentType.
                foreach (int index in lbcomponents.CheckedIndices) list.Add((T)found[index]);
                return list;
            }

            internal override int Create(RX_dataset dataset)
            {
                // The branch order matches Probe, so each agent type reaches the create call for
                // the kind of records it probed.
                if (RSC_agenttype.IsExchange(AgentType)) return new Comm.RSDataSet_ex().createDataSet(dataset, Checked<RX_excontent>());
                if (RSC_agenttype.IsExchangeMailbox(AgentType)) return new Comm.RSDataSet_exmb().createDataSet(dataset, Checked<RX_exmbcontent>(), null);
                if (RSC_agenttype.IsBareMetal(AgentType)) return new Comm.RSDataSet_bmr().createDataSet(dataset, Checked<RX_bmrcontent>());
                return new Comm.RSDataSet_sys().createDataSet(dataset, Checked<RX_syscontent>());
            }
        }
    }
}
