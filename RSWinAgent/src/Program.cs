/*
 * Runs one action chosen by its first argument and prints the outcome as XML on standard output.
 * The actions are volume shadow copies (through vssadmin, the AlphaVSS API, or the external
 * vssreq.exe and vsswrt.exe tools), Active Directory lookups, login checks, syncing a user table
 * from the directory, and listing local drives. Most handlers seed an RX_ result object with a
 * failure code and switch it to success only once the work completes. They turn exceptions into a
 * description attribute instead of letting them escape. The VSS paths share static state: the
 * writer process, the install and staging folders, and the buffers that the two data-received
 * handlers fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alphaleonis.Win32;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using System.Diagnostics;
using Alphaleonis.Win32.Vss;
using System.Xml;
using System.Threading;
using System.DirectoryServices;
using System.Data.SqlClient;
using RSWinXml;
using BelriVan;

namespace RSWinAgent
{
    /// <summary>
    /// Holds every command as a static method. Because the fields are static, one process run
    /// serves one command, and the VSS commands set those fields before the writer thread reads
    /// them.
    /// </summary>
    class Program
    {
        /// <summary>
        /// A single Process instance shared by two threads. StartVSSWriter or StartVSSWriter2003
        /// starts it on the writer thread, and ProcessVSS2 or ProcessVSS2003 kills it from the main
        /// thread once the requester has finished.
        /// </summary>
        private static Process pvswriter = new Process();
        /// <summary>
        /// Install root taken from args[3] by -vss2 and -vss2003. It must be assigned before the
        /// writer thread starts, because that thread builds the path to win\vsswrt.exe from it.
        /// </summary>
        private static string installfolder;
        /// <summary>
        /// Staging root taken from args[5]; vssreq.exe writes under stagingFolder\suffix, and the
        /// VOLUME&lt;drive letter&gt; folder that appears there is what the VSS2 commands treat as
        /// success.
        /// </summary>
        private static string stagingFolder;
        /// <summary>
        /// Fixed writer identifier written into the request file by both -vss2 (as the writerid
        /// attribute) and -vss2003 (braced, as a quoted key), so every request names the same
        /// writer.
        /// </summary>
        private static string writerId = "5affb034-969f-4919-8875-88f830d0ef89";
        /// <summary>
        /// Collects stderr lines from child processes. Each VSS command replaces it with a fresh
        /// builder before starting its first child, and lines are appended under a lock because the
        /// async handlers run on thread-pool threads.
        /// </summary>
        private static StringBuilder standardErrorText;
        /// <summary>
        /// Collects stdout lines from child processes, set up and guarded the same way as
        /// standardErrorText.
        /// </summary>
        private static StringBuilder standardOutputText;

        /// <summary>
        /// Dispatches on args[0], compared after lower-casing, so "-VSS" and "-vss" behave alike.
        /// The first match runs and returns. With no arguments, or with an unrecognised command,
        /// nothing is printed and the process exits normally.
        /// </summary>
        static void Main(string[] args)
        {
            // UTF-8 output, so non-ASCII directory names and file paths reach the process reading
            // this output intact.
            Console.OutputEncoding = Encoding.UTF8;

            // Commands compare by full equality, so "-vss2" and "-vss2003" never fall through to
            // the "-vss" branch whatever the order of checks.
            if (args != null && args.Length > 0)
            {
                if (args[0].ToLower().Equals("-vss2"))
                {
                    ProcessVSS2(args);
                    return;
                }

                if (args[0].ToLower().Equals("-vss2003"))
                {
                    ProcessVSS2003(args);
                    return;
                }

                if (args[0].ToLower().Equals("-vss"))
                {
                    ProcessVSS(args);
                    return;
                }

                if (args[0].ToLower().Equals("-adprobe"))
                {
                    ProbeActiveDirectoryUser(args);
                    return;
                }

                if (args[0].ToLower().Equals("-adusers"))
                {
                    ProcessActiveDirectoryUsers(args);
                    return;
                }

                if (args[0].ToLower().Equals("-adlogin"))
                {
                    ProcessActiveDirectoryAuthenticate(args);
                    return;
                }

                if (args[0].ToLower().Equals("-listdrive"))
                {
                    ProcessListDrives(args);
                    return;
                }

                if (args[0].ToLower().Equals("-vsssnapshot"))
                {
                    ProcessVSSSnapshot(args);
                    return;
                }
            }
        }

        /// <summary>
        /// Expects args[1] as a snapshot id, used only to name the signal file, args[2] as a drive
        /// such as "C:", and args[3] as a backup folder. A missing argument throws
        /// IndexOutOfRangeException, which is reported as error_desc. The method creates a snapshot
        /// of that one volume, prints its device path and ids, then blocks until the caller creates
        /// the signal file, keeping its backup components open while the caller reads from the
        /// snapshot.
        /// </summary>
        public static void ProcessVSSSnapshot(string[] args)
        {
            RX_vssadmin retval = new RX_vssadmin();
            // Seeded with vss_wrong_command. Only the properties loop below replaces it with
            // success, so a failure at any earlier step leaves this code in the printed XML.
            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_wrong_command.ToString());

            // Stays Guid.Empty until StartSnapshotSet assigns the real set id.
            Guid snapshotSetId = new Guid();
            try
            {
                string snapshotId = args[1];
                string serverdrive = args[2];
                string backupfolder = args[3];

                // Start MS VSS Service

                try
                {
                    // Launches "net start vss" through cmd. Only exceptions from launching the
                    // process are caught; the net exit code is never checked, so an already
                    // running service does not stop the command.
                    Process netStartVss = new Process();
                    netStartVss.StartInfo.FileName = "cmd";
                    netStartVss.StartInfo.RedirectStandardOutput = true;
                    netStartVss.StartInfo.RedirectStandardError = true;
                    netStartVss.StartInfo.Arguments = "/C net start vss";
                    netStartVss.StartInfo.UseShellExecute = false;
                    // Fresh buffers are created before the first child starts. The swprv process
                    // below reuses them, so output from both services lands in the same builders.
                    standardOutputText = new StringBuilder();
                    standardErrorText = new StringBuilder();
                    netStartVss.OutputDataReceived += OutputTextHandler;
                    netStartVss.ErrorDataReceived += ErrorTextHandler;
                    netStartVss.Start();
                    netStartVss.BeginOutputReadLine();
                    netStartVss.BeginErrorReadLine();
                    netStartVss.WaitForExit();
                }
                catch { }

                try
                {
                    // Starts the software shadow copy provider service the same way, with the same
                    // disregard for its exit code.
                    Process netStartSwprv = new Process();
                    netStartSwprv.StartInfo.FileName = "cmd";
                    netStartSwprv.StartInfo.RedirectStandardOutput = true;
                    netStartSwprv.StartInfo.RedirectStandardError = true;
                    netStartSwprv.StartInfo.Arguments = "/C net start swprv";
                    netStartSwprv.StartInfo.UseShellExecute = false;
                    netStartSwprv.OutputDataReceived += OutputTextHandler;
                    netStartSwprv.ErrorDataReceived += ErrorTextHandler;
                    netStartSwprv.Start();
                    netStartSwprv.BeginOutputReadLine();
                    netStartSwprv.BeginErrorReadLine();
                    netStartSwprv.WaitForExit();
                }
                catch { }

                // Fixed 15-second pause after both service starts, before the VSS API is loaded.
                Thread.Sleep(15000);

                // initialize VSS

                IVssImplementation vss = VssUtils.LoadImplementation();
                // The backup components are disposed when this block exits, including on the
                // normal return after the signal file appears.
                using (IVssBackupComponents vssBackup = vss.CreateVssBackupComponents())
                {
                    // InitializeForBackup(null) begins a new backup with no saved backup document.
                    // It must come before SetContext and SetBackupState.
                    vssBackup.InitializeForBackup(null);
                    // Persistent plus NoAutoRelease keeps the shadow copy alive after the backup
                    // components are released, instead of deleting it with them.
                    vssBackup.SetContext(VssVolumeSnapshotAttributes.NoAutoRelease |
                        VssVolumeSnapshotAttributes.Persistent);

                    // Copy backup type with no component selection, no bootable system state and
                    // no partial-file support. Writers therefore do not treat this as a full
                    // backup that resets backup history.
                    vssBackup.SetBackupState(false, false, Alphaleonis.Win32.Vss.VssBackupType.Copy, false);

                    // GatherWriterMetadata is asynchronous, and waiting for it to finish is
                    // required before the snapshot set is started.
                    using (IVssAsync m = vssBackup.GatherWriterMetadata())
                    {
                        m.Wait();
                    }

                    snapshotSetId = vssBackup.StartSnapshotSet();

                    // Maps the drive argument to its snapshot id. Only one entry is ever added, so
                    // the loop below runs once; the drive gets a trailing backslash, for example
                    // "C:" becomes "C:\".
                    Dictionary<string, Guid> snapshots = new Dictionary<string, Guid>();

                    // Add drive volume to snapshot set
                    snapshots.Add(serverdrive, (vssBackup.AddToSnapshotSet(serverdrive + "\\", Guid.Empty)));

                    // Prepare for snapshot
                    using (IVssAsync prepareForSnapshot = vssBackup.PrepareForBackup())
                    {
                        // Writers receive their prepare notification here, and it has to complete
                        // before DoSnapshotSet.
                        prepareForSnapshot.Wait();
                    }

                    // create the snapshots for all volumes
                    using (IVssAsync doSnapshotSet = vssBackup.DoSnapshotSet())
                    {
                        // Blocks until the shadow copy is committed; GetSnapshotProperties only
                        // returns the device path after this.
                        doSnapshotSet.Wait();
                    }

                    foreach (KeyValuePair<string, Guid> snapshot in snapshots)
                    {
                        VssSnapshotProperties snapshotProperties = vssBackup.GetSnapshotProperties(snapshot.Value);
                        // SnapshotDeviceObject is the shadow copy device path that the caller
                        // reads files through. It is returned as the source attribute.
                        string sourceDrive = snapshotProperties.SnapshotDeviceObject;

                        retval.SetAttribute(RX_vssadmin.AttributeKey.source.ToString(), sourceDrive);
                        retval.SetAttribute(RX_vssadmin.AttributeKey.shadowid.ToString(), snapshotProperties.SnapshotId.ToString());
                        // Success is set only here, after the snapshot's properties have been read
                        // back.
                        retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.success.ToString());
                        retval.SetAttribute(RX_vssadmin.AttributeKey.snapshotsetid.ToString(), snapshotSetId.ToString());
                        break;
                    }

                    // First output. The result is printed before the wait, so the caller gets the
                    // source path while this process still holds the snapshot.
                    Console.WriteLine(retval.WriteStartElement() + retval.WriteEndElement());

                    // hold processing for a file signal
                    bool donextprocess = false;
                    // Polls every 5 seconds with no timeout. For example, snapshotId "job7", drive
                    // "D:" and backup folder "E:\bk" give E:\bk\task\job7.D.done.
                    FileInfo signalfile = null;
                    while (!donextprocess)
                    {
                        Thread.Sleep(5000);
                        signalfile = new FileInfo(backupfolder + "\\task\\" + snapshotId + "." + serverdrive.Substring(0, 1) + ".done");
                        if (signalfile.Exists)
                        {
                            // The signal file is deleted once seen, so a later run with the same
                            // id and drive does not find it and return at once.
                            signalfile.Delete();
                            donextprocess = true;
                        }
                    }
                    // Returns without reaching the final WriteLine, so a run that gets this far
                    // prints exactly one XML element.
                    return;
                }
            }
            catch (Exception e)
            {
                // The exception text passes through FormatXml before it becomes an attribute. An
                // exception raised after the first print, for example while deleting the signal
                // file, makes the method print a second element.
                retval.SetAttribute(RX_vssadmin.AttributeKey.error_desc.ToString(), RX_base.FormatXml(e.Message));
            }
            Console.WriteLine(retval.WriteStartElement() + retval.WriteEndElement());
        }

        /// <summary>
        /// Depth-first walk that recurses into every subdirectory before listing the folder's own
        /// files, so files in deeper folders come out first. Each full path goes to both the
        /// console and sw. Directory here is the AlphaFS class aliased in the usings, and access
        /// errors propagate to the caller.
        /// </summary>
        public static void GetFiles(StreamWriter sw, string folder)
        {

            var subdirentries = Directory.GetDirectories(folder);
            foreach (var subdir in subdirentries)
            {
                GetFiles(sw, subdir);
            }

            var fileentries = Directory.GetFiles(folder, "*.*");
            foreach (var fileName in fileentries)
            {
                Console.WriteLine(fileName);
                sw.WriteLine(fileName);
            }
        }

        /// <summary>
        /// Prints one ack element that wraps an fspath element for each local drive.
        /// </summary>
        private static void ProcessListDrives(string[] args)
        {
            RX_ack retval = new RX_ack();
            // Default failure code, left in place when GetDrives itself throws.
            int result = RSC_errorcode.device_fail_detect_child_folder;
            string error_desc = "";
            string drivesxml = "";

            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    // Network and CD-ROM drives are skipped. Fixed, removable, RAM and unknown
                    // drive types are all listed.
                    if (drive.DriveType != DriveType.Network && drive.DriveType != DriveType.CDRom)
                    {
                        RX_fspath path = new RX_fspath();
                        path.SetAttribute(RX_fspath.AttributeKey.path.ToString(), RX_base.FormatXml(drive.Name));

                        try
                        {
                            // TotalSize throws for a drive that is not ready, such as an empty
                            // card reader. That drive is still listed, with space "0", instead of
                            // failing the whole listing.
                            path.SetAttribute(RX_fspath.AttributeKey.space.ToString(), drive.TotalSize.ToString());
                        }
                        catch
                        {
                            path.SetAttribute(RX_fspath.AttributeKey.space.ToString(), "0");
                        }

                        // Each drive is reported as a directory whose alias equals its name, for
                        // example "C:\".
                        path.SetAttribute(RX_fspath.AttributeKey.isdir.ToString(), "Directory");
                        path.SetAttribute(RX_fspath.AttributeKey.alias.ToString(), RX_base.FormatXml(drive.Name));
                        // Each fspath element is concatenated into the body of the ack element.
                        drivesxml += path.ToXml();
                    }
                }

                result = RSC_errorcode.success;
            }
            catch(Exception ex)
            {
                // Line breaks are removed so the description stays a single attribute value.
                error_desc = ex.Message.Replace("\r\n", "");
            }
            
            if (!string.IsNullOrEmpty(error_desc))
            {
                retval.SetAttribute(RX_ack.AttributeKey.description.ToString(), error_desc);
            }
            retval.SetAttribute(RX_ack.AttributeKey.errorcode.ToString(), result.ToString());

            // The drive elements sit between the ack start and end tags. On failure the body is
            // whatever was collected before the exception.
            Console.WriteLine(retval.WriteStartElement() + drivesxml + retval.WriteEndElement());

        }

        /// <summary>
        /// Searches Active Directory for one name, using credentials passed as arguments. Prints
        /// one users element per match inside an ack element that carries the result code.
        /// </summary>
        private static void ProbeActiveDirectoryUser(string[] args)
        {
            RX_ack retval = new RX_ack();
            int result = RSC_errorcode.dataserver_fail_to_access_active_directory;
            string error_desc = null;
            string domain = "";
            // Defaults to a user search when -orgunit is absent.
            string orgunit = "User";
            string objname = "";
            string username = "";
            string pwd = "";
            string userxml = "";

            try
            {
                // Arguments are read as key/value pairs from index 1, stepping by 2, and unknown
                // keys are ignored. A key in the last position makes args[i + 1] throw
                // IndexOutOfRangeException, which the catch below reports. Example: "-adprobe
                // -domain dom.local -objectname user1" sets domain and objname and keeps orgunit
                // "User".
                for (int i = 1; i < args.Length; i++, i++)
                {
                    if (args[i].Equals("-domain"))
                    {
                        domain = args[i + 1];
                    }
                    if (args[i].Equals("-orgunit"))
                    {
                        orgunit = args[i + 1];
                    }
                    if (args[i].Equals("-objectname"))
                    {
                        objname = args[i + 1];
                    }
                    if (args[i].Equals("-username"))
                    {
                        username = args[i + 1];
                    }
                    if (args[i].Equals("-pwd"))
                    {
                        pwd = args[i + 1];
                    }
                }

                // The LDAP path is the bare domain with the given username and password. The bind
                // is deferred until FindAll, so bad credentials surface there as
                // DirectoryServicesCOMException.
                DirectorySearcher search = new DirectorySearcher(new DirectoryEntry("LDAP://" + domain, username, pwd));
                // Escaping keeps characters such as '*' or ')' in the name from altering the
                // structure of the filter built below.
                string filtername = EscapeLdapFilterValue(objname);
                // Users match on cn or sAMAccountName; groups and computers match on cn or dn. Any
                // other orgunit leaves Filter unset, so the searcher's default filter applies.
                if (orgunit.Equals("User"))
                {
                    search.Filter = "(&(objectClass=user)(|(cn=" + filtername + ")(sAMAccountName=" + filtername + ")))";
                }
                else if (orgunit.Equals("Group"))
                {
                    search.Filter = "(&(objectClass=group)(|(cn=" + filtername + ")(dn=" + filtername + ")))";
                }
                else if (orgunit.Equals("Computer"))
                {
                    search.Filter = "(&(objectClass=computer)(|(cn=" + filtername + ")(dn=" + filtername + ")))";
                }

                // FindAll returns every match, and each match becomes its own users element.
                SearchResultCollection searchResults = search.FindAll();
                foreach (SearchResult searchResult in searchResults)
                {
                    RX_users user = new RX_users();
                    // A fresh random id for each result, not taken from the directory.
                    user.P_id = System.Guid.NewGuid().ToString();
                    user.P_email = "";
                    user.P_expire = DateTime.MinValue;
                    // The username is built from the input domain and object name, not from the
                    // directory entry, so every match carries the same username.
                    user.P_username = domain + "\\" + objname;
                    user.P_notes = "";
                    // Notes combine displayName and title as "Name, Title". An entry with only a
                    // title gets notes starting with ", ".
                    if (searchResult.Properties["displayName"].Count > 0)
                    {
                        user.P_notes = searchResult.Properties["displayName"][0].ToString();
                    }
                    if (searchResult.Properties["title"].Count > 0)
                    {
                        user.P_notes += ", " + searchResult.Properties["title"][0].ToString();
                    }
                    if (searchResult.Properties["mail"].Count > 0)
                    {
                        user.P_email = searchResult.Properties["mail"][0].ToString();
                    }
                    // maxpwdage is read as a date string. When TryParse fails, its out value is
                    // DateTime.MinValue, which becomes expire.
                    if (searchResult.Properties["maxpwdage"].Count > 0)
                    {
                        DateTime expire = DateTime.MinValue;
                        DateTime.TryParse(searchResult.Properties["maxpwdage"][0].ToString(), out expire);
                        user.P_expire = expire;
                    }
                    if (!string.IsNullOrEmpty(user.P_username))
                    {
                        userxml += user.ToXml();
                    }
                }
                // These disposals run only when nothing above throws.
                searchResults.Dispose();
                search.SearchRoot.Dispose();
                search.Dispose();
                // Success is recorded only after every result has been serialized.
                result = RSC_errorcode.success;
            }
            catch (DirectoryServicesCOMException eError)
            {
                // COM errors from binding or searching, such as rejected credentials, are reported
                // the same way as other exceptions, with line breaks removed.
                error_desc = eError.Message.Replace("\r\n", "");
            }
            catch (Exception ex)
            {
                error_desc = ex.Message.Replace("\r\n", "");
            }

            if (!string.IsNullOrEmpty(error_desc))
            {
                retval.SetAttribute(RX_ack.AttributeKey.description.ToString(), error_desc);
            }
            retval.SetAttribute(RX_ack.AttributeKey.errorcode.ToString(), result.ToString());
            Console.WriteLine(retval.WriteStartElement() + userxml + retval.WriteEndElement());
        }

        /// <summary>
        /// Fills in email, notes and expiry for database users from Active Directory. It connects
        /// to SQL Server with SQL credentials and collects a community's users that have no email,
        /// bit 2 of attr clear, and a backslash in the username. It reads the community's directory
        /// settings, searches for each user, and writes the fields back. The output is an ack
        /// element with the code and an optional description.
        /// </summary>
        private static void ProcessActiveDirectoryUsers(string[] args)
        {
            RX_ack retval = new RX_ack();
            int result = RSC_errorcode.dataserver_fail_to_access_active_directory;
            string error_desc = null;
            string community = "";
            // "1" enables copying mail into the email field. Any other value leaves email unset,
            // and it is then written back as an empty string.
            string email = "0";
            // "1" enables copying maxpwdage into expire; otherwise expire stays DateTime.MinValue.
            string expiration = "0";
            string dsname = "";
            string dbname = "";
            string username = "";
            string pwd = "";

            try
            {
                // Same key/value pair parsing as ProbeActiveDirectoryUser, with the same exception
                // for a trailing key.
                for (int i = 1; i < args.Length; i++, i++)
                {
                    if (args[i].Equals("-community"))
                    {
                        community = args[i + 1];
                    }
                    if (args[i].Equals("-email"))
                    {
                        email = args[i + 1];
                    }
                    if (args[i].Equals("-expiration"))
                    {
                        expiration = args[i + 1];
                    }
                    if (args[i].Equals("-dsname"))
                    {
                        dsname = args[i + 1];
                    }
                    if (args[i].Equals("-dbname"))
                    {
                        dbname = args[i + 1];
                    }
                    if (args[i].Equals("-username"))
                    {
                        username = args[i + 1];
                    }
                    if (args[i].Equals("-pwd"))
                    {
                        pwd = args[i + 1];
                    }
                }

                List<RX_users> users = new List<RX_users>();
                // SqlConnectionStringBuilder quotes each value, so characters such as ';' in a
                // password cannot split it into extra connection keywords.
                SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
                connBuilder.DataSource = dsname;
                connBuilder.InitialCatalog = dbname;
                connBuilder.UserID = username;
                connBuilder.Password = pwd;
                string conn = connBuilder.ConnectionString;
                string adUsername = "";
                string adPwd = "", orgunit = "", domain = "";
                using (SqlConnection cn = new SqlConnection(conn))
                {
                    SqlCommand cmd = cn.CreateCommand();
                    // Opened through cmd.Connection; the using block closes it.
                    cmd.Connection.Open();
                    // The C# literal '\\' is a single backslash in SQL, so only DOMAIN\name
                    // entries qualify. The name part is split off from these entries below.
                    cmd.CommandText = "select id, username from users where community_id = @community and (email is null or len(email) <= 0) and (attr&2) = 0 and charindex('\\', username) > 0";
                    cmd.Parameters.AddWithValue("@community", community);

                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        RX_users auser = new RX_users();
                        auser.P_id = reader["id"].ToString();
                        auser.P_username = reader["username"].ToString();
                        auser.P_expire = DateTime.MinValue;
                        users.Add(auser);
                    }
                    // The reader is closed before the command runs again, since a connection
                    // without MARS allows only one open reader.
                    reader.Close();

                    // The same command object keeps the @community parameter added for the first
                    // query.
                    cmd.CommandText = "select top 1 * from community_domain where community_id = @community";
                    SqlDataReader domainReader = cmd.ExecuteReader();
                    // Only the first row is used. With no row, the domain and credentials stay
                    // empty and the bind below uses empty values.
                    if (domainReader.Read())
                    {
                        adUsername = domainReader["username"].ToString();
                        adPwd = domainReader["pwd"].ToString();
                        orgunit = domainReader["orgunit"].ToString();
                        domain = domainReader["domain"].ToString();
                    }
                    domainReader.Close();
                }

                // One searcher is reused for all users, and only its Filter changes per user.
                DirectorySearcher search = new DirectorySearcher(new DirectoryEntry("LDAP://" + domain, adUsername, adPwd));
                foreach (RX_users user in users)
                {
                    string objname = EscapeLdapFilterValue(user.P_username.Substring(user.P_username.IndexOf('\\') + 1));
                    // orgunit from the database row selects the filter. Any other value leaves the
                    // filter from the previous user in place, or the searcher's default for the
                    // first user.
                    if (orgunit.Equals("User"))
                    {
                        search.Filter = "(&(objectClass=user)(|(cn=" + objname + ")(sAMAccountName=" + objname + ")))";
                    }
                    else if (orgunit.Equals("Group"))
                    {
                        search.Filter = "(&(objectClass=group)(|(cn=" + objname + ")(dn=" + objname + ")))";
                    }
                    else if (orgunit.Equals("Computer"))
                    {
                        search.Filter = "(&(objectClass=computer)(|(cn=" + objname + ")(dn=" + objname + ")))";
                    }
                    SearchResultCollection searchResults = search.FindAll();
                    // If several entries match, each later one overwrites the notes, email and
                    // expiry set by earlier ones, so the last match wins.
                    foreach (SearchResult searchResult in searchResults)
                    {
                        if (searchResult.Properties["displayName"].Count > 0)
                        {
                            user.P_notes = searchResult.Properties["displayName"][0].ToString();
                        }
                        if (searchResult.Properties["title"].Count > 0)
                        {
                            user.P_notes += ", " + searchResult.Properties["title"][0].ToString();
                        }
                        if (searchResult.Properties["mail"].Count > 0 && email == "1")
                        {
                            user.P_email = searchResult.Properties["mail"][0].ToString();
                        }
                        if (searchResult.Properties["maxpwdage"].Count > 0 && expiration == "1")
                        {
                            DateTime expire = DateTime.MinValue;
                            DateTime.TryParse(searchResult.Properties["maxpwdage"][0].ToString(), out expire);
                            user.P_expire = expire;
                        }
                    }
                    // Each result collection is disposed inside the loop. The searcher and its
                    // root are disposed once after all users.
                    searchResults.Dispose();
                }
                search.SearchRoot.Dispose();
                search.Dispose();

                // Every collected user is updated, including users with no directory match.
                if (users.Count > 0)
                {
                    using (SqlConnection updateConnection = new SqlConnection(conn))
                    {
                        SqlCommand updateCommand = updateConnection.CreateCommand();
                        updateCommand.Connection.Open();
                        foreach (RX_users user in users)
                        {
                            // expire enters the statement text from the user's expire attribute as
                            // returned by GetAttribute, while email, notes and id go in as
                            // parameters. Parameters.Clear is needed because the same command is
                            // reused for every row.
                            updateCommand.CommandText = "update users set email=@email, expire=" + user.GetAttribute(RX_users.AttributeKey.expire.ToString()) + ", notes=@notes where id=@id";
                            updateCommand.Parameters.Clear();
                            updateCommand.Parameters.AddWithValue("@email", user.P_email ?? "");
                            updateCommand.Parameters.AddWithValue("@notes", user.P_notes);
                            updateCommand.Parameters.AddWithValue("@id", user.P_id);
                            updateCommand.ExecuteNonQuery();
                        }
                    }
                }

                result = RSC_errorcode.success;
            }
            catch (DirectoryServicesCOMException eError)
            {
                error_desc = eError.Message.Replace("\r\n", "");
            }
            catch (Exception ex)
            {
                error_desc = ex.Message.Replace("\r\n", "");
            }

            if (!string.IsNullOrEmpty(error_desc))
            {
                // Forces the failure code whenever a description exists, so SQL errors are also
                // reported with the directory failure code.
                result = RSC_errorcode.dataserver_fail_to_access_active_directory;
                retval.SetAttribute(RX_ack.AttributeKey.description.ToString(), error_desc);
            }
            retval.SetAttribute(RX_ack.AttributeKey.errorcode.ToString(), result.ToString());
            Console.WriteLine(retval.WriteStartElement() + retval.WriteEndElement());
        }

        private static void ProcessActiveDirectoryAuthenticate(string[] args)
        {
            RX_ack retval = new RX_ack();
            int result = RSC_errorcode.dataserver_fail_to_authenticate_active_directory;
            string error_desc = null;
            bool login = false;

            try
            {
                string username = args[1]; // username
                string pwd = args[2]; // password
                string domain = username.Substring(0, username.IndexOf('\\'));
                username = username.Substring(username.IndexOf('\\') + 1);
                DirectoryEntry de = new DirectoryEntry("LDAP://" + domain, username, pwd);
                // Reading NativeObject forces the bind that the constructor defers. Wrong
                // credentials throw here, so login stays false.
                object o = de.NativeObject;
                login = true;
            }
            catch (DirectoryServicesCOMException eError)
            {
                error_desc = eError.Message.Replace("\r\n", "");
            }
            catch (Exception ex)
            {
                error_desc = ex.Message.Replace("\r\n", "");
            }

            if (login)
            {
                result = RSC_errorcode.success;
            }

            if (!string.IsNullOrEmpty(error_desc))
            {
                retval.SetAttribute(RX_ack.AttributeKey.description.ToString(), error_desc);
            }
            retval.SetAttribute(RX_ack.AttributeKey.errorcode.ToString(), result.ToString());
            Console.WriteLine(retval.WriteStartElement() + retval.WriteEndElement());
        }

        /// <summary>
        /// Drives vssadmin for three sub-commands given in args[1]: -probe, -create &lt;volume&gt;
        /// and -delete &lt;shadow id&gt;. Results come from scanning the tool's text output line by
        /// line. An unknown sub-command, or -create with fewer than three arguments, prints the
        /// initial vss_wrong_command.
        /// </summary>
        private static void ProcessVSS(string[] args)
        {
            RX_vssadmin retval = new RX_vssadmin();
            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_wrong_command.ToString());

            string cmd = args[1];
            if (!string.IsNullOrEmpty(cmd))
            {
                try
                {
                    // vssadmin run with no arguments prints its list of commands. A line starting
                    // with "create shadow" is taken to mean shadow creation is offered here.
                    if (cmd.ToLower().Equals("-probe"))
                    {
                        Process process = new Process();
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = "vssadmin";
                        process.Start();
                        bool created = false;
                        // Reading until EndOfStream waits for vssadmin to close its output, which
                        // usually means it has finished.
                        while (!process.StandardOutput.EndOfStream)
                        {
                            string line = process.StandardOutput.ReadLine();
                            if (line != null && line.ToLower().StartsWith("create shadow"))
                            {
                                created = true;
                                // Stops at the first match and leaves the rest of the output
                                // unread.
                                break;
                            }
                        }

                        if (created)
                            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_create_shadow_supported.ToString());
                        else
                            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_create_shadow_not_supported.ToString());
                    }
                    else if (cmd.ToLower().Equals("-create") && args.Length >= 3)
                    {
                        Process process = new Process();
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = "vssadmin";
                        process.StartInfo.Arguments = "Create Shadow /For=" + args[2] + " /AutoRetry=2";
                        process.Start();
                        bool created = false;
                        // The failure code is preset once the command is known to be valid.
                        // Success replaces it only if an id line or a volume-name line is seen.
                        retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_fail_to_create_shadow_copy.ToString());
                        retval.SetAttribute(RX_vssadmin.AttributeKey.drive.ToString(), args[2]);
                        while (!process.StandardOutput.EndOfStream)
                        {
                            string line = process.StandardOutput.ReadLine();
                            if (line != null && line.ToLower().Contains("shadow copy id:"))
                            {
                                created = true;
                                // Keeps the text from the first '{', so "Shadow Copy ID: {id}"
                                // yields "{id}". The volume-name branch below keeps the text from
                                // the first backslash, which is the shadow copy device path.
                                retval.SetAttribute(RX_vssadmin.AttributeKey.shadowid.ToString(), line.Substring(line.IndexOf('{')).Trim());
                            }
                            else if (line != null && line.ToLower().Contains("shadow copy volume name:"))
                            {
                                created = true;
                                retval.SetAttribute(RX_vssadmin.AttributeKey.source.ToString(), line.Substring(line.IndexOf('\\')).Trim());
                            }
                        }

                        if (created)
                            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.success.ToString());

                    }
                    else if (cmd.ToLower().Equals("-delete"))
                    {
                        string shadowid = args[2];
                        // Adds any missing braces, so "abc" becomes "{abc}" and "{abc}" is
                        // unchanged.
                        if (!shadowid.StartsWith("{"))
                            shadowid = "{" + shadowid;
                        if (!shadowid.EndsWith("}"))
                            shadowid += "}";

                        Process process = new Process();
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = "vssadmin";
                        process.StartInfo.Arguments = "Delete Shadows /Shadow=" + shadowid + " /Quiet";
                        process.Start();
                        // Success is assumed here and replaced only if an output line contains
                        // "error". The last such line becomes the description.
                        retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.success.ToString());
                        while (!process.StandardOutput.EndOfStream)
                        {
                            string line = process.StandardOutput.ReadLine();
                            if (line != null && line.ToLower().Contains("error"))
                            {
                                retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_fail_to_delete_shadow_copy.ToString());
                                retval.SetAttribute(RX_vssadmin.AttributeKey.error_desc.ToString(), line);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    retval.SetAttribute(RX_vssadmin.AttributeKey.error_desc.ToString(), RX_base.FormatXml(e.Message));
                }
            }

            // Printed once after any sub-command, including when an exception was caught.
            Console.WriteLine(retval.ToXml());
        }

        /// <summary>
        /// Entry point of the writer thread. xml is the path of the writer definition file, quoted
        /// on the command line so spaces survive. Runs vsswrt.exe from installfolder\win, waits up
        /// to 1800000 ms (30 minutes), then kills it whether or not it has exited. Errors from
        /// either step are ignored.
        /// </summary>
        private static void StartVSSWriter(object xml)
        {
            try
            {
                pvswriter.StartInfo.FileName = installfolder + "\\win\\vsswrt.exe";
                pvswriter.StartInfo.Arguments = "\"" + xml.ToString() + "\"";
                pvswriter.StartInfo.UseShellExecute = false;
                pvswriter.StartInfo.RedirectStandardOutput = true;
                pvswriter.StartInfo.RedirectStandardError = true;
                // Output from vsswrt.exe goes to the shared builders, which the calling command
                // has already created.
                pvswriter.OutputDataReceived += OutputTextHandler;
                pvswriter.ErrorDataReceived += ErrorTextHandler;
                pvswriter.Start();
                pvswriter.BeginOutputReadLine();
                pvswriter.BeginErrorReadLine();
                pvswriter.WaitForExit(1800000);
                int exitCode = pvswriter.ExitCode;
            }
            catch (System.Exception)
            {
            }
            try
            {
                pvswriter.Kill();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Argument layout: args[1] "-create", args[2] the full path of the file to snapshot,
        /// args[3] the install folder, args[4] a component name used as suffix, args[5] the staging
        /// folder. Fewer than six arguments leave vss_wrong_command. The steps run in order: create
        /// folders, write the request and writer files, start the services, wait out older
        /// vsswrt.exe instances, start the writer, run vssreq.exe, then poll for the staged volume
        /// folder.
        /// </summary>
        private static void ProcessVSS2(string[] args)
        {
            RX_vssadmin retval = new RX_vssadmin();
            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_wrong_command.ToString());

            string cmd = args[1];
            if (!string.IsNullOrEmpty(cmd))
            {
                try
                {
                    if (cmd.ToLower().Equals("-create") && args.Length >= 6)
                    {
                        // A new GUID per run keeps this run's vsreq_ and vswrt_ files distinct
                        // from earlier ones in the same folder.
                        Guid guid = System.Guid.NewGuid();
                        string idr = guid.ToString();
                        installfolder = args[3];

                        // Creates install\task and install\task\suffix if missing. The staging
                        // folders below are created the same way.
                        string backupfolder = installfolder + "\\task";
                        DirectoryInfo backupdir = new DirectoryInfo(backupfolder);
                        if ((!backupdir.Exists))
                        {
                            backupdir.Create();
                        }

                        string suffix = args[4];
                        DirectoryInfo subbackupdir = new DirectoryInfo(backupfolder + "\\" + suffix);
                        if ((!subbackupdir.Exists))
                        {
                            subbackupdir.Create();
                        }

                        stagingFolder = args[5];
                        DirectoryInfo snapshotdir = new DirectoryInfo(stagingFolder);
                        if ((!snapshotdir.Exists))
                        {
                            snapshotdir.Create();
                        }
                        DirectoryInfo subsnapshotdir = new DirectoryInfo(stagingFolder + "\\" + suffix);
                        if ((!subsnapshotdir.Exists))
                        {
                            subsnapshotdir.Create();
                        }

                        XmlDocument xmlDoc = new XmlDocument();
                        // Request file naming the fixed writer id and the component suffix. suffix
                        // is inserted without escaping, so text that is not valid in an XML
                        // attribute makes LoadXml throw, and that is reported as error_desc.
                        xmlDoc.LoadXml("<BETest><Writer writerid=\"" + writerId + "\"><Component componentName=\"" + suffix + "\"></Component></Writer></BETest>");
                        xmlDoc.Save(backupfolder + "\\" + suffix + "\\vsreq_" + idr + ".xml");

                        XmlDocument wrtDoc = new XmlDocument();
                        // Writer definition: a non-recursive file group whose path is the folder
                        // of args[2] and whose filespec is the file name. For example,
                        // "C:\data\db.mdf" gives path "C:\data" and filespec "db.mdf".
                        wrtDoc.LoadXml("<TestWriter usage=\"USER_DATA\" deleteFiles=\"no\"><RestoreMethod method=\"RESTORE_IF_CAN_BE_REPLACED\" writerRestore=\"always\" rebootRequired=\"no\" /><Component componentType=\"filegroup\" componentName=\"" + suffix + "\"><ComponentFile path=\"" + getPath(args[2]) + "\" filespec=\"" + RX_base.FormatXml(args[2].Substring(1 + args[2].LastIndexOf('\\'))) + "\" recursive=\"no\" /></Component></TestWriter>");
                        wrtDoc.Save(backupfolder + "\\" + suffix + "\\vswrt_" + idr + ".xml");

                        // Start MS VSS Service

                        try
                        {
                            Process netStartVss = new Process();
                            netStartVss.StartInfo.FileName = "cmd";
                            netStartVss.StartInfo.RedirectStandardOutput = true;
                            netStartVss.StartInfo.RedirectStandardError = true;
                            netStartVss.StartInfo.Arguments = "/C net start vss";
                            netStartVss.StartInfo.UseShellExecute = false;
                            standardOutputText = new StringBuilder();
                            standardErrorText = new StringBuilder();
                            netStartVss.OutputDataReceived += OutputTextHandler;
                            netStartVss.ErrorDataReceived += ErrorTextHandler;
                            netStartVss.Start();
                            netStartVss.BeginOutputReadLine();
                            netStartVss.BeginErrorReadLine();
                            netStartVss.WaitForExit();
                        }
                        catch { }

                        try
                        {
                            Process netStartSwprv = new Process();
                            netStartSwprv.StartInfo.FileName = "cmd";
                            netStartSwprv.StartInfo.RedirectStandardOutput = true;
                            netStartSwprv.StartInfo.RedirectStandardError = true;
                            netStartSwprv.StartInfo.Arguments = "/C net start swprv";
                            netStartSwprv.StartInfo.UseShellExecute = false;
                            netStartSwprv.OutputDataReceived += OutputTextHandler;
                            netStartSwprv.ErrorDataReceived += ErrorTextHandler;
                            netStartSwprv.Start();
                            netStartSwprv.BeginOutputReadLine();
                            netStartSwprv.BeginErrorReadLine();
                            netStartSwprv.WaitForExit();
                        }
                        catch { }

                        Thread writer = new Thread(new ParameterizedThreadStart(StartVSSWriter));
                        // Loops until no process named vsswrt is running, killing any that has run
                        // longer than 30 minutes and checking again each second. A younger
                        // instance keeps this loop waiting with no other limit. Processes whose
                        // StartTime cannot be read are skipped.
                        while (true)
                        {
                            Process[] processes = Process.GetProcessesByName("vsswrt");
                            if (processes == null || processes.Length <= 0)
                            {
                                break;
                            }
                            else
                            {
                                foreach (Process p in processes)
                                {
                                    try
                                    {
                                        DateTime now = DateTime.Now;
                                        TimeSpan ts = now.Subtract(p.StartTime);
                                        if (ts.TotalMinutes > 30)
                                        {
                                            p.Kill();
                                        }
                                    }
                                    catch { }
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        }

                        // The writer runs on its own thread because StartVSSWriter blocks for the
                        // life of vsswrt.exe. Join(15000) gives it up to 15 seconds before the
                        // requester starts, and returns sooner only if that thread ends.
                        writer.Start(backupfolder + "\\" + suffix + "\\vswrt_" + idr + ".xml");
                        writer.Join(15000);

                        Process process = new Process();
                        process.StartInfo.FileName = installfolder + "\\win\\vssreq.exe";
                        // /D names the staging output folder and /X the XML request file; the 2003
                        // path passes /C with a text request instead.
                        process.StartInfo.Arguments = "/B /D \"" + stagingFolder + "\\" + suffix + "\" /X \"" + backupfolder + "\\" + suffix + "\\vsreq_" + idr + ".xml\"";
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.RedirectStandardError = true;
                        process.OutputDataReceived += OutputTextHandler;
                        process.ErrorDataReceived += ErrorTextHandler;
                        process.Start();
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        // Waits up to 30 minutes and then continues, whether or not vssreq.exe has
                        // exited.
                        process.WaitForExit(1800000);

                        // verify that the volume did get created
                        for (int i = 360; i > 0; i--)
                        {
                            // Checked up to 360 times, one second apart, which is about six
                            // minutes. The folder is staging\suffix\VOLUME plus the first
                            // character of args[2], so "C:\data\db.mdf" gives VOLUMEC. If it never
                            // appears, the printed code stays vss_wrong_command.
                            DirectoryInfo volumeDir = new DirectoryInfo(stagingFolder + "\\" + suffix + "\\VOLUME" + args[2][0]);
                            if (volumeDir.Exists)
                            {
                                retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.success.ToString());
                                retval.SetAttribute(RX_vssadmin.AttributeKey.source.ToString(), stagingFolder + "\\" + suffix + "\\VOLUME" + args[2][0]);
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }

                        try
                        {
                            // Stops vsswrt.exe once the requester is done. If it never started or
                            // has already exited, the exception is ignored.
                            pvswriter.Kill();
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Interrupt wakes the writer thread only if it is blocked in a managed
                            // wait, sleep or join; otherwise it takes effect at that thread's next
                            // such block.
                            writer.Interrupt();
                        }
                        catch
                        { }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from folder creation, file writing or argument indexing are
                    // reported here, XML-escaped.
                    retval.SetAttribute(RX_vssadmin.AttributeKey.error_desc.ToString(), RX_base.FormatXml(e.Message));
                }
            }


            Console.WriteLine(retval.ToXml());
        }

        /// <summary>
        /// Same steps as StartVSSWriter, using the same shared pvswriter and installfolder. It
        /// serves as the thread entry for ProcessVSS2003.
        /// </summary>
        private static void StartVSSWriter2003(object xml)
        {
            try
            {
                pvswriter.StartInfo.FileName = installfolder + "\\win\\vsswrt.exe";
                pvswriter.StartInfo.Arguments = "\"" + xml.ToString() + "\"";
                pvswriter.StartInfo.UseShellExecute = false;
                pvswriter.StartInfo.RedirectStandardOutput = true;
                pvswriter.StartInfo.RedirectStandardError = true;
                pvswriter.OutputDataReceived += OutputTextHandler;
                pvswriter.ErrorDataReceived += ErrorTextHandler;
                pvswriter.Start();
                pvswriter.BeginOutputReadLine();
                pvswriter.BeginErrorReadLine();
                pvswriter.WaitForExit(1800000);
                int exitCode = pvswriter.ExitCode;
            }
            catch (System.Exception)
            {
            }
            try
            {
                pvswriter.Kill();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the five characters that are special in LDAP filter values with a backslash and
        /// two hex digits; all other characters pass through. For example, "a*(b)" becomes
        /// "a\2a\28b\29", and null yields an empty string.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
                return "";
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // An input backslash must itself be escaped, or it would start an escape
                    // sequence in the filter.
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the XML-escaped text before the last backslash of rootpath. A bare drive such as
        /// "C:" gets two backslashes appended, so "C:\file.txt" yields "C:\\". With no backslash,
        /// Substring(0, -1) throws ArgumentOutOfRangeException, which the caller's handler reports.
        /// </summary>
        private static String getPath(string rootpath)
        {
            string path = RX_base.FormatXml(rootpath.Substring(0, rootpath.LastIndexOf('\\')));
            if (path.EndsWith(":"))
            {
                path = path + "\\\\";
            }
            return path;
        }

        /// <summary>
        /// Same argument layout and sequence as ProcessVSS2, with three differences. The request
        /// file holds a single text entry of the form "{writer id}": "suffix"; instead of XML. The
        /// writer definition omits deleteFiles. vssreq.exe gets /C in place of /X.
        /// </summary>
        private static void ProcessVSS2003(string[] args)
        {
            RX_vssadmin retval = new RX_vssadmin();
            retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_wrong_command.ToString());

            string cmd = args[1];
            if (!string.IsNullOrEmpty(cmd))
            {
                try
                {
                    if (cmd.ToLower().Equals("-create") && args.Length >= 6)
                    {
                        Guid guid = System.Guid.NewGuid();
                        string idr = guid.ToString();
                        installfolder = args[3];

                        string backupfolder = installfolder + "\\task";
                        DirectoryInfo backupdir = new DirectoryInfo(backupfolder);
                        if ((!backupdir.Exists))
                        {
                            backupdir.Create();
                        }

                        string suffix = args[4];
                        DirectoryInfo subbackupdir = new DirectoryInfo(backupfolder + "\\" + suffix);
                        if ((!subbackupdir.Exists))
                        {
                            subbackupdir.Create();
                        }

                        stagingFolder = args[5];
                        DirectoryInfo snapshotdir = new DirectoryInfo(stagingFolder);
                        if ((!snapshotdir.Exists))
                        {
                            snapshotdir.Create();
                        }
                        DirectoryInfo subsnapshotdir = new DirectoryInfo(stagingFolder + "\\" + suffix);
                        if ((!subsnapshotdir.Exists))
                        {
                            subsnapshotdir.Create();
                        }

                        // Disposed in finally, so the file is closed before vssreq.exe reads it,
                        // even if Write throws.
                        StreamWriter sw = new StreamWriter(backupfolder + "\\" + suffix + "\\vsreq_" + idr + ".xml");
                        try
                        {
                            sw.Write("\"{" + writerId + "}\": \"" + suffix + "\";");
                        }
                        finally
                        {
                            sw.Dispose();
                        }

                        XmlDocument wrtDoc = new XmlDocument();
                        // Same writer definition as the -vss2 path, minus the deleteFiles
                        // attribute. getPath and the filespec are derived from args[2] in the same
                        // way.
                        wrtDoc.LoadXml("<TestWriter usage=\"USER_DATA\"><RestoreMethod method=\"RESTORE_IF_CAN_BE_REPLACED\" writerRestore=\"always\" rebootRequired=\"no\" /><Component componentType=\"filegroup\" componentName=\"" + suffix + "\"><ComponentFile path=\"" + getPath(args[2]) + "\" filespec=\"" + RX_base.FormatXml(args[2].Substring(1 + args[2].LastIndexOf('\\'))) + "\" recursive=\"no\" /></Component></TestWriter>");
                        wrtDoc.Save(backupfolder + "\\" + suffix + "\\vswrt_" + idr + ".xml");

                        // Start MS VSS Service

                        try
                        {
                            Process netStartVss = new Process();
                            netStartVss.StartInfo.FileName = "cmd";
                            netStartVss.StartInfo.RedirectStandardOutput = true;
                            netStartVss.StartInfo.RedirectStandardError = true;
                            netStartVss.StartInfo.Arguments = "/C net start vss";
                            netStartVss.StartInfo.UseShellExecute = false;
                            standardOutputText = new StringBuilder();
                            standardErrorText = new StringBuilder();
                            netStartVss.OutputDataReceived += OutputTextHandler;
                            netStartVss.ErrorDataReceived += ErrorTextHandler;
                            netStartVss.Start();
                            netStartVss.BeginOutputReadLine();
                            netStartVss.BeginErrorReadLine();
                            netStartVss.WaitForExit();
                        }
                        catch { }

                        try
                        {
                            Process netStartSwprv = new Process();
                            netStartSwprv.StartInfo.FileName = "cmd";
                            netStartSwprv.StartInfo.RedirectStandardOutput = true;
                            netStartSwprv.StartInfo.RedirectStandardError = true;
                            netStartSwprv.StartInfo.Arguments = "/C net start swprv";
                            netStartSwprv.StartInfo.UseShellExecute = false;
                            netStartSwprv.OutputDataReceived += OutputTextHandler;
                            netStartSwprv.ErrorDataReceived += ErrorTextHandler;
                            netStartSwprv.Start();
                            netStartSwprv.BeginOutputReadLine();
                            netStartSwprv.BeginErrorReadLine();
                            netStartSwprv.WaitForExit();
                        }
                        catch { }

                        // The thread targets StartVSSWriter2003. It is started only after the loop
                        // below finds no running vsswrt process.
                        Thread writer = new Thread(new ParameterizedThreadStart(StartVSSWriter2003));
                        while (true)
                        {
                            Process[] processes = Process.GetProcessesByName("vsswrt");
                            if (processes == null || processes.Length <= 0)
                            {
                                break;
                            }
                            else
                            {
                                foreach (Process p in processes)
                                {
                                    try
                                    {
                                        DateTime now = DateTime.Now;
                                        TimeSpan ts = now.Subtract(p.StartTime);
                                        if (ts.TotalMinutes > 30)
                                        {
                                            p.Kill();
                                        }
                                    }
                                    catch { }
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        }

                        writer.Start(backupfolder + "\\" + suffix + "\\vswrt_" + idr + ".xml");
                        writer.Join(15000);
                        
                        Process process = new Process();
                        process.StartInfo.FileName = installfolder + "\\win\\vssreq.exe";
                        // The request file is passed with /C because it is the text form written
                        // above, not XML.
                        process.StartInfo.Arguments = "/B /D \"" + stagingFolder + "\\" + suffix + "\" /C \"" + backupfolder + "\\" + suffix + "\\vsreq_" + idr + ".xml\"";
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.RedirectStandardError = true;
                        process.OutputDataReceived += OutputTextHandler;
                        process.ErrorDataReceived += ErrorTextHandler;
                        process.Start();
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        process.WaitForExit(1800000);

                        // verify that the volume did get created
                        for (int i = 360; i > 0; i--)
                        {
                            // Same polling as ProcessVSS2: up to 360 one-second checks for the
                            // VOLUME folder named after the first character of args[2].
                            DirectoryInfo volumeDir = new DirectoryInfo(stagingFolder + "\\" + suffix + "\\VOLUME" + args[2][0]);
                            if (volumeDir.Exists)
                            {
                                retval.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.success.ToString());
                                retval.SetAttribute(RX_vssadmin.AttributeKey.source.ToString(), stagingFolder + "\\" + suffix + "\\VOLUME" + args[2][0]);
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }

                        try
                        {
                            pvswriter.Kill();
                        }
                        catch
                        {
                        }
                        try
                        {
                            writer.Interrupt();
                        }
                        catch
                        { }
                    }
                }
                catch (Exception e)
                {
                    retval.SetAttribute(RX_vssadmin.AttributeKey.error_desc.ToString(), RX_base.FormatXml(e.Message));
                }
            }


            Console.WriteLine(retval.ToXml());
        }

        /// <summary>
        /// Called on a thread-pool thread for each line of redirected output. A null Data marks the
        /// end of the stream, and empty lines are dropped as well. Each kept line is appended after
        /// a newline under a lock on the builder, since several child processes may report at once.
        /// </summary>
        private static void OutputTextHandler(object process, DataReceivedEventArgs outputText)
        {
            if (!string.IsNullOrEmpty(outputText.Data))
                lock (standardOutputText) standardOutputText.Append(Environment.NewLine + outputText.Data);
        }

        /// <summary>
        /// Mirrors OutputTextHandler for redirected stderr: null and empty lines are dropped and
        /// each kept line is appended after a newline under a lock on standardErrorText.
        /// </summary>
        private static void ErrorTextHandler(object process, DataReceivedEventArgs outputText)
        {
            if (!string.IsNullOrEmpty(outputText.Data))
                lock (standardErrorText) standardErrorText.Append(Environment.NewLine + outputText.Data);
        }


        
    }
}
