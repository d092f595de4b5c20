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
    /// Runs the real console against the data agent stand-in, seeded with stubs/DataAgent/seed.xml, on a port of its
    /// own, written into a copy of the console's settings file. UI work runs on an STA thread; message boxes are answered (Yes/OK by
    /// default) and their texts kept, and dialogs that open are handed to a test's callback.
    /// </summary>
    class ConsoleDriver
    {
        public readonly DataAgentStandIn Agent;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<Form> OnDialog = f => f.Close();
        public RSDataAgentConsoleMain Form;
        private Exception dialogFailure;
        private readonly HashSet<Form> handling = new HashSet<Form>();

        public ConsoleDriver(string locale = "en-US")
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Agent = new DataAgentStandIn(XElement.Load(Path.Combine(dir, "seed.xml")));
            Agent.Start(0);
            // the console's own settings file, pointed at this stand-in's port
            Program.workingfolder = Path.Combine(dir, "conf", locale + ".properties");
            File.WriteAllText(Program.workingfolder, File.ReadAllText(Path.Combine(dir, "conf", "dataagent.properties"))
                .Replace("locale=en-US", "locale=" + locale).Replace("port=19091", "port=" + Agent.Port));
            DorvoRix.Comm.RSBase.setCloudEndPoint("localhost", Agent.Port);
            // each run is a fresh start of the program
            typeof(RSDataAgentConsoleMain).GetField("licenseWarningShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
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
            failure = dialogFailure ?? failure;
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void Answer_(System.Windows.Forms.Timer timer)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (open == Form || !open.Visible || handling.Contains(open)) continue;
                if (open.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(string.Join(" ", open.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open)).Where(v => v != null)));
                    open.DialogResult = Answer;
                }
                else
                {
                    handling.Add(open);
                    Form dialog = open;
                    // after this tick, so that message boxes the dialog opens are answered by later ticks
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        try { OnDialog(dialog); }
                        catch (Exception ex) { dialogFailure = dialogFailure ?? ex; dialog.Close(); }
                    }));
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

        /// <summary>Types the values into the dialog's text boxes and lists, in their order on the form.</summary>
        public static void Fill(Control form, params string[] values)
        {
            var fields = new List<Control>();
            Collect(form, fields);
            for (int i = 0; i < values.Length; i++)
                if (values[i] != null) fields[i].Text = values[i];
        }

        public static List<Control> Fields(Control form)
        {
            var fields = new List<Control>();
            Collect(form, fields);
            return fields;
        }

        private static void Collect(Control parent, List<Control> fields)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TextBox || control is ComboBox) fields.Add(control);
                Collect(control, fields);
            }
        }

        /// <summary>Clicks the dialog's button with that text.</summary>
        public static void Press(Control form, string text)
        {
            foreach (Control control in form.Controls)
            {
                if (control is Button && control.Text == text) { ((Button)control).PerformClick(); return; }
                Press(control, text);
            }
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
