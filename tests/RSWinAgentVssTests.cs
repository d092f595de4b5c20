using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    /// <summary>A drive C: that is a folder here, the VSS stand-in's configuration, and the Windows tools' stand-ins.</summary>
    public class VssMachine
    {
        public readonly string Root = Tools.TempDir();
        /// <summary>
        /// Passed to every child process run through Agent, Tools.Run or Tools.Start, so they all
        /// see the same configuration and PATH.
        /// </summary>
        public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

        public VssMachine()
        {
            Directory.CreateDirectory(Path.Combine(Root, "c/data"));
            File.WriteAllText(Path.Combine(Root, "c/data/db1.mdf"), "rows");
            // The volume is named "C:\" in the XML, and its root is the c folder made above.
            File.WriteAllText(Path.Combine(Root, "vss.xml"), "<vss snapshots=\"" + Root + "/snap\"><volume name=\"C:\\\" root=\"" + Root + "/c\"/></vss>");
            Environment["VSS_STANDIN_CONFIG"] = Path.Combine(Root, "vss.xml");

            string bin = Path.Combine(Root, "bin"), win = Path.Combine(Root, "install/win");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(win);
            // Copied without the .exe extension and made executable, so it runs as plain vssadmin
            // from PATH.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vssadmin.exe"), Path.Combine(bin, "vssadmin"));
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "vssadmin") + "\"").WaitForExit();
            foreach (string tool in new[] { "vssreq.exe", "vsswrt.exe" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, tool), Path.Combine(win, tool));
            Environment["PATH"] = bin + ":" + System.Environment.GetEnvironmentVariable("PATH");
        }

        public XElement Agent(string arguments)
        {
            return XElement.Parse(Tools.Run("RSWinAgent.exe", arguments, Environment));
        }

        /// <summary>-vss2 or -vss2003: the writer's file comes out in the staging folder under VOLUMEC.</summary>
        public void StageThroughTheWriter(string command)
        {
            string staging = Path.Combine(Root, "staging");
            // The arguments are the file to stage, the install folder that holds win, the suffix
            // "sfx" and the staging folder.
            XElement reply = Agent(command + " -create \"C:\\data\\db1.mdf\" \"" + Path.Combine(Root, "install") + "\" sfx \"" + staging + "\"");
            Assert.Equal("0", (string)reply.Attribute("error"));
            // The agent reports the source with backslashes, while the file is read back with
            // forward slashes.
            Assert.Equal(staging + "\\sfx\\VOLUMEC", (string)reply.Attribute("source"));
            Assert.Equal("rows", File.ReadAllText(Path.Combine(staging, "sfx/VOLUMEC/data/db1.mdf")));
        }
    }

    public class RSWinAgentVssTests
    {
        [Fact]
        public void ListDriveListsTheMountedFileSystems()
        {
            string reply = Tools.Run("RSWinAgent.exe", "-listdrive");
            Assert.Equal("0", new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            // The root "/" must be listed as a directory with a positive space value.
            Assert.Contains(RX_fspath.fromXml2List(reply), d => d.P_path == "/" && d.GetAttribute("isdir") == "Directory" && long.Parse(d.GetAttribute("space")) > 0);
        }

        [Fact]
        public void ShadowIsMadeListedAndRemovedThroughVssadmin()
        {
            var machine = new VssMachine();
            // The probe is expected to answer with error 1000 on this machine.
            Assert.Equal("1000", (string)machine.Agent("-vss -probe").Attribute("error"));

            XElement made = machine.Agent("-vss -create C:");
            Assert.Equal("0", (string)made.Attribute("error"));
            string id = (string)made.Attribute("shadowid");
            // Backslashes in the reported source are turned into slashes so the copied file can be
            // checked on this file system.
            Assert.True(File.Exists(((string)made.Attribute("source")).Replace('\\', '/') + "/data/db1.mdf"));
            Assert.Contains(id, Tools.Run("vssadmin.exe", "List Shadows", machine.Environment));

            Assert.Equal("0", (string)machine.Agent("-vss -delete " + id.Trim('{', '}')).Attribute("error"));
            Assert.DoesNotContain(id, Tools.Run("vssadmin.exe", "List Shadows", machine.Environment));
            // Deleting the same id again fails with 1004, and the description names the id.
            XElement again = machine.Agent("-vss -delete " + id);
            Assert.Equal("1004", (string)again.Attribute("error"));
            Assert.Contains(id, (string)again.Attribute("error_desc"));
        }

        [Fact]
        public void MissingArgumentsGiveTheErrorElement()
        {
            var machine = new VssMachine();
            XElement reply = machine.Agent("-vsssnapshot");
            // -vsssnapshot without its arguments gives 1002 with a description.
            Assert.Equal("1002", (string)reply.Attribute("error"));
            Assert.NotNull(reply.Attribute("error_desc"));
            // Q: is not a volume in vss.xml, so creating a shadow of it gives 1003.
            Assert.Equal("1003", (string)machine.Agent("-vss -create Q:").Attribute("error"));
        }
    }

    public class RSWinAgentVss2Tests
    {
        [Fact]
        public void Vss2StagesTheFileThroughTheTestWriter()
        {
            new VssMachine().StageThroughTheWriter("-vss2");
        }
    }

    public class RSWinAgentVss2003Tests
    {
        [Fact]
        public void Vss2003StagesTheFileThroughTheTestWriter()
        {
            new VssMachine().StageThroughTheWriter("-vss2003");
        }
    }

    public class RSWinAgentSnapshotTests
    {
        [Fact]
        public void PersistentSnapshotHoldsTheDriveAndEndsOnItsDoneFile()
        {
            var machine = new VssMachine();
            string backup = Path.Combine(machine.Root, "backup");
            Directory.CreateDirectory(Path.Combine(backup, "task"));
            // Started rather than run, because the agent keeps the snapshot open after printing
            // its reply.
            using (Process p = Tools.Start("RSWinAgent.exe", "-vsssnapshot S1 C: \"" + backup + "\"", machine.Environment))
            {
                // Only the first output line is read; it is the reply, passed through Tools.Clean
                // before parsing.
                XElement reply = XElement.Parse(Tools.Clean(p.StandardOutput.ReadLine()));
                Assert.Equal("0", (string)reply.Attribute("error"));
                Assert.Equal("rows", File.ReadAllText(Path.Combine((string)reply.Attribute("source"), "data/db1.mdf")));
                // The snapshot's source folder ends with its shadow id.
                Assert.EndsWith((string)reply.Attribute("shadowid"), (string)reply.Attribute("source"));

                // The done file is named from the snapshot id, the drive letter without the colon
                // and ".done", inside backup/task.
                File.WriteAllText(Path.Combine(backup, "task", "S1.C.done"), "");
                // The agent must exit within 30 seconds of the done file appearing and remove the
                // file; the source folder still exists afterwards.
                Assert.True(p.WaitForExit(30000));
                Assert.False(File.Exists(Path.Combine(backup, "task", "S1.C.done")));
                Assert.True(Directory.Exists((string)reply.Attribute("source")));
            }
        }
    }
}
