using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataAgent;
using DorvoRix;

namespace DraneVel.Tests
{
    /// <summary>
    /// Runs the real console against the data agent stand-in, seeded with stubs/DataAgent/seed.xml, on the port of
    /// the console's own settings file. UI work runs on an STA thread; message boxes are answered (Yes/OK by
    /// default) and their texts kept, and dialogs that open are handed to a test's callback.
    /// </summary>
    class ConsoleDriver
    {
        public readonly DataAgentStandIn Agent;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<Form> OnDialog = f => f.Close();
        public RSDataAgentConsoleMain Form;

        public ConsoleDriver()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Program.workingfolder = Path.Combine(dir, "conf", "dataagent.properties");
            // each run is a fresh start of the program
            typeof(RSDataAgentConsoleMain).GetField("licenseWarningShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Agent = new DataAgentStandIn(XElement.Load(Path.Combine(dir, "seed.xml")));
            Agent.Start(int.Parse(RSWinUtil.PropertyFileHelper.Load(Program.workingfolder).GetProperty("port")));
        }

        /// <summary>Starts the console as Program.Main does and runs test on its thread.</summary>
        public void Run(Action<ConsoleDriver> test)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Answer_(timer);
                timer.Start();
                try
                {
                    Program.LoadDataAgentProperty();
                    Form = new RSDataAgentConsoleMain();
                    Form.LoadDataAgentConfig();
                    Form.Show();
                    test(this);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                finally
                {
                    timer.Stop();
                    if (Form != null) Form.Dispose();
                    Agent.Stop();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void Answer_(System.Windows.Forms.Timer timer)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open == Form || !open.Visible) continue;
                if (open.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(string.Join(" ", open.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open)).Where(v => v != null)));
                    open.DialogResult = Answer;
                }
                else
                {
                    timer.Stop();
                    try { OnDialog(open); } finally { timer.Start(); }
                }
            }
        }

        /// <summary>Pumps messages until condition holds or seconds pass.</summary>
        public bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        public T Control<T>(string name)
        {
            return (T)typeof(RSDataAgentConsoleMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Call(string handler, EventArgs args = null)
        {
            typeof(RSDataAgentConsoleMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Form, args ?? EventArgs.Empty });
        }
    }
}
