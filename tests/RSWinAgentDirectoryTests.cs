/*
 * Tests of RSWinAgent.exe's directory commands against a real slapd. LdapDirectory runs a bash
 * script that starts slapd in a temporary root on a free loopback port, and kills it through its
 * pid file when disposed. As a class fixture it is created once and shared by every test in
 * RSWinAgentDirectoryTests. Each test runs the agent with -adprobe, -adlogin or -adusers and reads
 * error codes and attributes from its XML reply.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using RSWinXml;
using SqlServer;
using Xunit;

namespace DraneVel.Tests
{
    /// <summary>A test directory: slapd with the AD-like schema and entries of tests/ldap, on a free port of 127.0.0.1.</summary>
    public class LdapDirectory : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so Root and Port are set when the
        /// start script is launched.
        /// </summary>
        public readonly string Root = Tools.TempDir();
        public readonly int Port = FreePort();

        public LdapDirectory()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ldap", "start-slapd.sh");
            // The script path and root are quoted and the port appended, so the script receives
            // three arguments.
            using (Process p = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" \"" + Root + "\" " + Port) { UseShellExecute = false }))
            {
                p.WaitForExit();
                // A nonzero exit code from the script fails fixture creation, and with it every
                // test of the class.
                if (p.ExitCode != 0) throw new InvalidOperationException("slapd did not start");
            }
        }

        /// <summary>
        /// Passed as the agent's -domain, so the directory is addressed by IP and port.
        /// </summary>
        public string Host
        {
            get { return "127.0.0.1:" + Port; }
        }

        /// <summary>
        /// Port 0 asks the OS for an unused loopback port, which is read back and released before
        /// slapd is started on it.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Reads the pid from slapd.pid in Root and waits for kill to finish.
            Process.Start("kill", File.ReadAllText(Path.Combine(Root, "slapd.pid")).Trim()).WaitForExit();
        }
    }

    public class RSWinAgentDirectoryTests : IClassFixture<LdapDirectory>
    {
        /// <summary>
        /// Ends with "-pwd ", so each test appends the password it wants to try.
        /// </summary>
        private const string Admin = "-username \"cn=admin,dc=example,dc=com\" -pwd ";
        private readonly LdapDirectory directory;

        public RSWinAgentDirectoryTests(LdapDirectory directory)
        {
            this.directory = directory;
        }

        [Fact]
        public void ProbeFindsUsersAndGroupsByName()
        {
            string user = Tools.Run("RSWinAgent.exe", "-adprobe -domain " + directory.Host + " -orgunit User -objectname jdoe " + Admin + "secret");
            // Error code "0" marks a successful probe.
            Assert.Equal("0", new RX_ack(user).GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            XElement found = XElement.Parse(user).Elements("users").Single();
            // The returned user name is the host followed by a backslash and the account name.
            Assert.Equal(directory.Host + "\\jdoe", (string)found.Attribute("username"));
            Assert.Equal("John Doe, Engineer", (string)found.Attribute("notes"));
            Assert.Equal("jdoe@example.com", (string)found.Attribute("email"));

            // A group is probed with -orgunit Group, and its result still comes back as a "users"
            // element.
            string group = Tools.Run("RSWinAgent.exe", "-adprobe -domain " + directory.Host + " -orgunit Group -objectname Finance " + Admin + "secret");
            Assert.Equal("Finance Team, Department", (string)XElement.Parse(group).Elements("users").Single().Attribute("notes"));
        }

        [Fact]
        public void WrongPasswordAndLoginAreReportedWithTheirCodes()
        {
            var refused = new RX_ack(Tools.Run("RSWinAgent.exe", "-adprobe -domain " + directory.Host + " -orgunit User -objectname jdoe " + Admin + "wrong"));
            // A wrong password is reported as 642 together with the description text.
            Assert.Equal("642", refused.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            Assert.Equal("Invalid Credentials", refused.GetAttribute(RX_ack.AttributeKey.description.ToString()));

            // Mono's DirectoryEntry.NativeObject is not implemented, so the login always reports 643 here
            var login = new RX_ack(Tools.Run("RSWinAgent.exe", "-adlogin \"" + directory.Host + "\\cn=jdoe,ou=Users,dc=example,dc=com\" jdoe-pw"));
            Assert.Equal("643", login.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            // A login with no domain part also reports 643.
            var noDomain = new RX_ack(Tools.Run("RSWinAgent.exe", "-adlogin jdoe jdoe-pw"));
            Assert.Equal("643", noDomain.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
        }

        [Fact]
        public void UserSyncFillsTheUsersWhoLackAnEmail()
        {
            XElement seed = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver-seed.xml"));
            // The seed's community domain is pointed at the test directory, so the sync looks
            // users up there.
            seed.Element("community_domain").SetAttributeValue("domain", directory.Host);
            var server = new SqlServerStandIn(seed);
            server.Start(0);
            try
            {
                string reply = Tools.Run("RSWinAgent.exe", "-adusers -community C1 -email 1 -expiration 1 -dsname \"127.0.0.1," + server.Port + "\" -dbname backupdb -username backup -pwd backup-pw");
                Assert.Equal("0", new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
                Func<string, string, string> user = (id, column) => (string)seed.Elements("users").Single(u => (string)u.Attribute("id") == id).Attribute(column);
                Assert.Equal("jdoe@example.com", user("1", "email"));
                Assert.Equal("John Doe, Engineer", user("1", "notes"));
                // The expiration is stored as a Unix time in milliseconds, compared as a string.
                Assert.Equal(RSWinUtil.UnixTimeStampConvert.ToUnixTimeStampMS(new DateTime(2027, 6, 30)).ToString(), user("1", "expire"));
                Assert.Equal("asmith@example.com", user("2", "email"));
                // User 3's notes stay "kept", and user 4 is left without an email.
                Assert.Equal("kept", user("3", "notes"));
                Assert.Null(user("4", "email"));

                // A wrong database password is reported as 642.
                string refused = Tools.Run("RSWinAgent.exe", "-adusers -community C1 -email 1 -expiration 1 -dsname \"127.0.0.1," + server.Port + "\" -dbname backupdb -username backup -pwd wrong");
                Assert.Equal("642", new RX_ack(refused).GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
