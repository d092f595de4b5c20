/*
 * Tests of TaldeDor.exe's Exchange snapshot and probe commands. ExchangeMachine builds a drive C:
 * folder holding a mailbox database, a log and a stray notes file, plus a vss.xml that describes a
 * System Writer and a Microsoft Exchange Writer whose two components cover the database and the
 * log. Snapshot starts "-vssex" with a method and hash/component pairs, checks the first reply
 * line and the snapshot copy, then ends the run by writing a T1 task file. Afterwards it checks
 * that the snapshot set and the task file are gone and returns the listed files. The probe tests
 * check the components reported and the fault codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    /// <summary>An Exchange writer with two components whose files sit in a folder that stands for C:\.</summary>
    public class ExchangeMachine
    {
        public readonly string Root = Tools.TempDir();
        public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();
        /// <summary>
        /// Logical path that both Exchange components share; a component is addressed as Store plus
        /// a backslash and its name.
        /// </summary>
        public const string Store = @"Microsoft Exchange Server\Microsoft Information Store\EX01";

        public ExchangeMachine()
        {
            Directory.CreateDirectory(Path.Combine(Root, "c/ExchDB/MDB1"));
            Directory.CreateDirectory(Path.Combine(Root, "c/ExchDB/Logs"));
            File.WriteAllText(Path.Combine(Root, "c/ExchDB/MDB1/mdb1.edb"), "db");
            // Its name does not match the MDB1 component's *.edb spec, so it must not appear among
            // the listed files.
            File.WriteAllText(Path.Combine(Root, "c/ExchDB/MDB1/notes.txt"), "not in the writer");
            File.WriteAllText(Path.Combine(Root, "c/ExchDB/Logs/E00.log"), "log");
            File.WriteAllText(Path.Combine(Root, "vss.xml"),
                "<vss snapshots=\"" + Root + "/snap\"><volume name=\"C:\\\" root=\"" + Root + "/c\"/>" +
                "<writer name=\"System Writer\" id=\"" + Guid.NewGuid() + "\" instance=\"" + Guid.NewGuid() + "\">" +
                "<component logicalPath=\"\" name=\"System Files\" caption=\"System Files\"><file path=\"C:\\Windows\" spec=\"*.sys\"/></component></writer>" +
                "<writer name=\"Microsoft Exchange Writer\" id=\"76fe1ac4-15f7-4bcd-987e-8e1acb462fb7\" instance=\"" + Guid.NewGuid() + "\">" +
                "<component logicalPath=\"" + Store + "\" name=\"MDB1\" caption=\"Mailbox Database\"><file path=\"C:\\ExchDB\\MDB1\" spec=\"*.edb\"/></component>" +
                "<component logicalPath=\"" + Store + "\" name=\"Logs\" caption=\"Logs\" type=\"FileGroup\"><file path=\"C:\\ExchDB\\Logs\" spec=\"*.log\"/></component>" +
                "</writer></vss>");
            Environment["VSS_STANDIN_CONFIG"] = Path.Combine(Root, "vss.xml");
        }

        /// <summary>Starts a snapshot, checks what it prints, ends it through the task file and checks the copy is gone.</summary>
        public List<RX_fspath> Snapshot(string method, string pairs, string ending)
        {
            string location = Path.Combine(Root, "loc");
            // The arguments are the method, the quoted location, the task id T1 and the pairs.
            using (var p = Tools.Start("TaldeDor.exe", "-vssex " + method + " \"" + location + "\" T1 " + pairs, Environment))
            {
                // Only the first output line is read while the process keeps running; it is
                // cleaned before parsing.
                string reply = Tools.Clean(p.StandardOutput.ReadLine());
                var vss = System.Xml.Linq.XElement.Parse(reply);
                Assert.Equal("0", (string)vss.Attribute("error"));
                string set = (string)vss.Attribute("snapsetid");
                // The copy lies under snap, the snapshot set id and the shadow id reported for the
                // single volume.
                string copy = Path.Combine(Root, "snap", set, (string)vss.Attribute("shadowids"));
                Assert.True(File.Exists(Path.Combine(copy, "ExchDB/MDB1/mdb1.edb")));

                // The ending file, T1.done or T1.fail, goes into the location's task folder and
                // makes the process finish.
                File.WriteAllText(Path.Combine(location, "task", "T1." + ending), "");
                Assert.True(p.WaitForExit(60000));
                // Once the process has ended, the snapshot set folder and the ending file must
                // both be gone.
                Assert.False(Directory.Exists(Path.Combine(Root, "snap", set)));
                Assert.False(File.Exists(Path.Combine(location, "task", "T1." + ending)));
                List<RX_fspath> files = RX_fspath.fromXml2List(reply);
                // Every listed file path must lie inside the snapshot copy.
                files.ForEach(f => Assert.StartsWith(copy, f.P_path));
                return files;
            }
        }
    }

    public class TaldeDorFullTests
    {
        [Fact]
        public void CreateFullListsTheChosenComponentsFilesAndEndsOnDone()
        {
            var machine = new ExchangeMachine();
            // Pairs are a hash number followed by a quoted component path, so c7 names MDB1 and c8
            // names Logs.
            var files = machine.Snapshot("-createfull", "c7 \"" + ExchangeMachine.Store + "\\MDB1\" c8 \"" + ExchangeMachine.Store + "\\Logs\"", "done");
            // hometarget holds each file's original C: path and hashnumber the hash number of its
            // pair, both in the order the pairs were given.
            Assert.Equal(new[] { @"C:\ExchDB\MDB1\mdb1.edb", @"C:\ExchDB\Logs\E00.log" }, files.ConvertAll(f => f.GetAttribute(RX_fspath.AttributeKey.hometarget.ToString())));
            Assert.Equal(new[] { "c7", "c8" }, files.ConvertAll(f => f.GetAttribute(RX_fspath.AttributeKey.hashnumber.ToString())));
        }
    }

    public class TaldeDorIncrementalTests
    {
        [Fact]
        public void CreateIncrIgnoresUnknownComponentsAndAbortsOnFail()
        {
            var machine = new ExchangeMachine();
            // c9 names a component the writer lacks, so only c7's file is listed; ending on "fail"
            // still removes the snapshot.
            var files = machine.Snapshot("-createincr", "c7 \"" + ExchangeMachine.Store + "\\MDB1\" c9 \"Other Server\\Nothing\"", "fail");
            Assert.Equal(@"C:\ExchDB\MDB1\mdb1.edb", Assert.Single(files).GetAttribute(RX_fspath.AttributeKey.hometarget.ToString()));
        }
    }

    public class TaldeDorProbeTests
    {
        [Fact]
        public void ProbeListsTheExchangeWritersComponents()
        {
            var machine = new ExchangeMachine();
            string install = Path.Combine(machine.Root, "install");
            Directory.CreateDirectory(Path.Combine(install, "win"));
            // Only vssreq.exe is put under install/win, and that is enough for the probe to
            // succeed.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vssreq.exe"), Path.Combine(install, "win", "vssreq.exe"));

            string reply = Tools.Run("TaldeDor.exe", "-probe -server EX01 \"" + install + "\"", machine.Environment);
            // Fault "0" marks success for TaldeDor replies, which report through the fault
            // attribute.
            Assert.Equal("0", new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.fault.ToString()));
            List<RX_excontent> components = RX_excontent.fromXml2List(reply);
            // The component name comes back in the oabpath attribute, in the order MDB1, Logs.
            Assert.Equal(new[] { "MDB1", "Logs" }, components.ConvertAll(c => c.GetAttribute(RX_excontent.AttributeKey.oabpath.ToString())));
            Assert.All(components, c => Assert.Equal(ExchangeMachine.Store, c.GetAttribute(RX_excontent.AttributeKey.logicalpath.ToString())));
            Assert.All(components, c => Assert.Equal("EX01", c.GetAttribute(RX_excontent.AttributeKey.server.ToString())));
        }

        [Fact]
        public void ProbeWithoutTheRequesterReportsTheAgentNotDetected()
        {
            // An empty install folder has no requester, so the probe reports AgentNotDetected with
            // a message and lists no components.
            string reply = Tools.Run("TaldeDor.exe", "-probe -server EX01 \"" + Tools.TempDir() + "\"");
            Assert.Equal(RX_ack.AgentNotDetected.ToString(), new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.fault.ToString()));
            Assert.NotNull(new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.faultmessage.ToString()));
            Assert.Empty(RX_excontent.fromXml2List(reply));
        }

        [Fact]
        public void RestorePrintsTheEmptyElement()
        {
            string reply = Tools.Run("TaldeDor.exe", "-vssex -restore x T1 c7 path");
            // The whole reply is compared, so restore must print exactly this element with the
            // shadow-copy fault code and nothing more.
            Assert.Equal("<vssadmin error=\"" + RX_ack.AgentShadowCopyException + "\"></vssadmin>", reply);
        }
    }
}
