/*
 * Runs Exchange backups through the Volume Shadow Copy Service from the command line and writes
 * XML results to standard output. Main picks an action from the first argument. -vssex runs
 * ProcessVSS, which starts the shadow copy services, finds the requested components of the
 * Exchange writer, snapshots the volumes that hold their files and lists those files inside the
 * snapshots. It then keeps the snapshot set alive until a .done or .fail marker file for the task
 * appears. -probe runs Probe, which starts an external vssreq.exe and parses its text listing into
 * one XML element per Exchange writer component. Child process output goes into two static
 * StringBuilders filled by shared event handlers, so the builders must exist before a process's
 * output arrives.
 */
using Alphaleonis.Win32.Vss;
using BelriVan;
using RSWinXml;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace TaldeDor
{
    /// <summary>
    /// Holds every action as a static method; the only state shared between methods is the pair of
    /// output builders below.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Filled by ErrorTextHandler. It is replaced with a new builder before a group of child
        /// processes, so text from every process started after that point piles up in one buffer.
        /// </summary>
        static StringBuilder standardErrorText;
        /// <summary>
        /// Filled by OutputTextHandler. Probe splits and parses its contents after vssreq.exe
        /// exits; the service-start calls in ProcessVSS only collect into it.
        /// </summary>
        static StringBuilder standardOutputText;
        /// <summary>
        /// Only the first argument selects an action, and it is lower-cased before the compare, so
        /// -VSSEX and -vssex both match. With no arguments, or with an unknown first argument,
        /// nothing is printed and the process ends.
        /// </summary>
        static void Main(string[] args)
        {
            // UTF-8 lets non-ASCII file paths and error messages inside the XML reach standard
            // output without being mapped to the console code page.
            Console.OutputEncoding = System.Text.Encoding.UTF8;

            if (args != null && args.Length > 0)
            {
                if (args[0].ToLower().Equals("-vssex"))
                {
                    ProcessVSS(args);
                }
                else if (args[0].ToLower().Equals("-probe"))
                {
                    Probe(args);
                }
                // The method returns whichever branch ran. For a backup, that happens only after
                // ProcessVSS has seen its marker file and cleaned up the snapshot set.
                return;
            }
        }

        /// <summary>
        /// Expects args[1] to be -createfull, -createincr or -restore, args[2] a working folder and
        /// args[3] a task id. From args[4] on come pairs of component instance id and Exchange
        /// logical path. For example, -vssex -createfull W 7 c1 p1 c2 p2 requests two components:
        /// c1 with path p1 and c2 with path p2. The two create branches run the same steps and
        /// differ only in the backup type passed to SetBackupState.
        /// </summary>
        private static void ProcessVSS(string[] args)
        {
            RX_vssadmin vssAdmin = new RX_vssadmin();
            // The error code starts as AgentShadowCopyException. Every XML reply printed before
            // the success point therefore carries that code, including the -restore reply, the
            // empty-method reply and the catch output.
            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.AgentShadowCopyException.ToString());
            // location
            string location = "";
            // taskid
            string taskid = "";
            // componente | logicalpath
            List<BackupComponent> backupComponents = new List<BackupComponent>();
            // conteudos
            string termFS = "";

            // args[1] is read before any try block, so this method needs at least two arguments.
            string method = args[1];
            // Declared outside the using block so the final catch can still reach the requester;
            // it is still null if setup fails before CreateVssBackupComponents.
            IVssBackupComponents vssbackupComponents = null;
            // Overwritten by the id that StartSnapshotSet returns. The error path reads it only
            // when snapshotSetStarted is true, and by then it has already been replaced.
            Guid _snapshotSetId = Guid.NewGuid();
            // Becomes true right after StartSnapshotSet, so the error path deletes a snapshot set
            // only when one was actually begun.
            bool snapshotSetStarted = false;

            if (!string.IsNullOrEmpty(method))
            {
                // Five arguments is the minimum here: the method, the folder, the task id and one
                // component pair.
                if (method.ToLower().Equals("-createfull") && args.Length >= 5)
                {
                    try
                    {
                        location = args[2];
                        // The wait loop at the end polls this task subfolder for <taskid>.done and
                        // <taskid>.fail, so the folder is created up front if it is missing.
                        string path = location + @"\task";
                        DirectoryInfo dir = new DirectoryInfo(path);
                        if (!dir.Exists)
                        {
                            dir.Create();
                        }

                        taskid = args[3];

                        try
                        {
                            // Starts the Volume Shadow Copy service with cmd /C net start. Any
                            // exception is swallowed, and the exit code of net is not checked, so
                            // a service that is already running does not stop the run.
                            Process p = new Process();
                            p.StartInfo.FileName = "cmd";
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.Arguments = "/C net start vss";
                            p.StartInfo.UseShellExecute = false;
                            // New builders are made only here; the swprv start below appends to
                            // these same builders.
                            standardOutputText = new StringBuilder();
                            standardErrorText = new StringBuilder();
                            p.OutputDataReceived += new DataReceivedEventHandler(OutputTextHandler);
                            p.ErrorDataReceived += new DataReceivedEventHandler(ErrorTextHandler);
                            p.Start();
                            // Asynchronous reads begin after Start and before WaitForExit, so both
                            // redirected pipes are drained while the code waits for the exit.
                            p.BeginOutputReadLine();
                            p.BeginErrorReadLine();
                            p.WaitForExit();
                            p.Dispose();
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            // Same pattern for the Microsoft Software Shadow Copy Provider service
                            // (swprv), again ignoring any failure.
                            Process p = new Process();
                            p.StartInfo.FileName = "cmd";
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.Arguments = "/C net start swprv";
                            p.StartInfo.UseShellExecute = false;
                            p.OutputDataReceived += new DataReceivedEventHandler(OutputTextHandler);
                            p.ErrorDataReceived += new DataReceivedEventHandler(ErrorTextHandler);
                            p.Start();
                            p.BeginOutputReadLine();
                            p.BeginErrorReadLine();
                            p.WaitForExit();
                            p.Dispose();
                        }
                        catch (Exception)
                        {
                        }

                        // Pauses 15000 ms, that is 15 seconds, after the service starts and before
                        // VSS is loaded.
                        Thread.Sleep(15000);

                        List<RX_excontent> components = new List<RX_excontent>();
                        // Steps two at a time from index 4, using args[i] as the instance id and
                        // args[i + 1] as the logical path. If the number of trailing arguments is
                        // odd, args[i + 1] runs past the end, and the outer catch reports the
                        // IndexOutOfRangeException.
                        for (int i = 4; i < args.Length; i++, i++)
                        {
                            RX_excontent excontent = new RX_excontent();
                            excontent.SetAttribute(RX_excontent.AttributeKey.instanceId.ToString(), args[i]);
                            excontent.SetAttribute(RX_excontent.AttributeKey.logicalpath.ToString(), args[i + 1]);
                            components.Add(excontent);
                        }

                        // LoadImplementation returns the AlphaVSS implementation that matches the
                        // running platform; all later VSS calls go through the requester it
                        // creates.
                        IVssImplementation vssImplementation = VssUtils.LoadImplementation();
                        // Everything from metadata gathering through the marker-file wait runs
                        // inside this using block, so the requester stays alive for the whole life
                        // of the snapshot.
                        using (vssbackupComponents = vssImplementation.CreateVssBackupComponents())
                        {
                            // These requester calls must keep their order: initialize, set context
                            // and state, gather metadata, start the set, add volumes, prepare,
                            // then snapshot. VSS refuses calls made out of sequence.
                            vssbackupComponents.InitializeForBackup(null);
                            vssbackupComponents.SetContext(VssSnapshotContext.Backup);
                            // The arguments select component-mode backup, no bootable system
                            // state, the full backup type and partial file support.
                            vssbackupComponents.SetBackupState(true, false, VssBackupType.Full, true);
                            // Atualiza os metadados de todos os escritores 
                            using (IVssAsync async = vssbackupComponents.GatherWriterMetadata())
                            {
                                async.Wait();
                            }

                            List<ShadowCopyFile> shadowCopyFiles = new List<ShadowCopyFile>();
                            List<ShadowCopyID> shadowCopyIDs = new List<ShadowCopyID>();
                            List<string> drives = new List<string>();

                            // Only the writer named exactly Microsoft Exchange Writer is examined;
                            // components of every other writer are ignored.
                            foreach (IVssExamineWriterMetadata writerMetaData in vssbackupComponents.WriterMetadata)
                            {
                                if (writerMetaData.WriterName.Equals("Microsoft Exchange Writer"))
                                {
                                    foreach (IVssWMComponent component in writerMetaData.Components)
                                    {
                                        // Joins the logical path and component name in lower case
                                        // to compare with the requested paths without regard to
                                        // case. For example, logical path A and component B give
                                        // a\b.
                                        string oabpath = component.LogicalPath.ToLower() + @"\" + component.ComponentName.ToLower();

                                        // Each requested pair from the arguments is checked
                                        // against this component; contentid travels with any files
                                        // collected for that pair.
                                        for (int i = 0; i < components.Count; i++)
                                        {
                                            string xpath = components[i].GetAttribute(RX_excontent.AttributeKey.logicalpath.ToString());
                                            string contentid = components[i].GetAttribute(RX_excontent.AttributeKey.instanceId.ToString());

                                            // On an exact match, the component is registered with
                                            // VSS through AddComponent. It is also remembered in
                                            // backupComponents so the done branch can mark it as
                                            // succeeded.
                                            if (oabpath.Equals(xpath.ToLower()))
                                            {
                                                BackupComponent backupComponent = new BackupComponent();
                                                backupComponent.InstanceId = writerMetaData.InstanceId;
                                                backupComponent.WriterId = writerMetaData.WriterId;
                                                backupComponent.Type = component.Type;
                                                backupComponent.LogicalPath = component.LogicalPath;
                                                backupComponent.ComponentName = component.ComponentName;
                                                backupComponents.Add(backupComponent);
                                                vssbackupComponents.AddComponent(writerMetaData.InstanceId,
                                                    writerMetaData.WriterId,
                                                    component.Type,
                                                    component.LogicalPath,
                                                    component.ComponentName);
                                            }

                                            // A prefix match, which every exact match also passes,
                                            // collects the component's files even when the
                                            // component itself was not added. A request for a\b
                                            // also gathers the files of a component whose full
                                            // path is a\b\c. The test compares plain text, so a\bc
                                            // qualifies as well.
                                            if (oabpath.StartsWith(xpath.ToLower()))
                                            {
                                                foreach (var item in component.Files)
                                                {
                                                    // Entries with an empty path are skipped, since no
                                                    // volume root can be taken from them.
                                                    if (!string.IsNullOrEmpty(item.Path))
                                                    {
                                                        ShadowCopyFile shadowCopyFile = new ShadowCopyFile();
                                                        // Path and file specification are kept joined, for
                                                        // example E:\data plus *.log gives E:\data\*.log.
                                                        // The mapping step later splits them again at the
                                                        // last backslash.
                                                        shadowCopyFile.filepath = item.Path + @"\" + item.FileSpecification;
                                                        shadowCopyFile.content_id = contentid;
                                                        shadowCopyFiles.Add(shadowCopyFile);
                                                        // The first three characters give the volume root,
                                                        // for example E:\ from E:\data. Only roots that
                                                        // contain a colon and a backslash are kept,
                                                        // upper-cased and without duplicates, so each volume
                                                        // is snapshotted once. A path shorter than three
                                                        // characters throws, and the outer catch ends the
                                                        // run.
                                                        string drive = item.Path.Substring(0, 3);
                                                        if (drive.Contains(":") && drive.Contains(@"\") && !drives.Contains(drive.ToUpper()))
                                                        {
                                                            drives.Add(drive.ToUpper());
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // From this point a snapshot set exists, which is why the flag below
                            // tells the error path to delete it.
                            _snapshotSetId = vssbackupComponents.StartSnapshotSet();
                            snapshotSetStarted = true;

                            foreach (var drive in drives)
                            {
                                // Each collected volume root becomes one snapshot. Its id is
                                // stored with the drive so each file specification can be matched
                                // to the snapshot of its own volume.
                                Guid gSnapshotID = vssbackupComponents.AddToSnapshotSet(drive);
                                ShadowCopyID shadowCopyID = new ShadowCopyID();
                                shadowCopyID.DriveID = drive;
                                shadowCopyID.SnapshotID = gSnapshotID;
                                shadowCopyIDs.Add(shadowCopyID);
                            }

                            // PrepareForBackup must complete before writer status is checked and
                            // before DoSnapshotSet.
                            using (IVssAsync async = vssbackupComponents.PrepareForBackup())
                            {
                                async.Wait();
                            }

                            using (IVssAsync asyncGather = vssbackupComponents.GatherWriterStatus())
                            {
                                asyncGather.Wait();
                            }

                            try
                            {
                                // Checks the Exchange writer after preparation. A failed status
                                // records IncompatibleOSorMailboxVersion and throws. The empty
                                // catch around the loop absorbs that throw, which ends the check
                                // and lets the run go on to DoSnapshotSet.
                                foreach (VssWriterStatusInfo vssWriterStatusInfo in vssbackupComponents.WriterStatus)
                                {
                                    if (vssWriterStatusInfo.Name.Equals("Microsoft Exchange Writer") &&
                                        vssWriterStatusInfo.Failure != VssError.Success)
                                    {
                                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.IncompatibleOSorMailboxVersion.ToString());
                                        throw new Exception("Microsoft Exchange Writer in error state: " + vssWriterStatusInfo.Failure.ToString());
                                    }
                                }
                            }
                            catch (Exception) { }

                            // DoSnapshotSet creates the snapshots of every added volume. Writer
                            // status is then gathered a second time so the state after the
                            // snapshot is also checked.
                            using (IVssAsync async = vssbackupComponents.DoSnapshotSet())
                            {
                                async.Wait();
                            }

                            using (IVssAsync asyncGather = vssbackupComponents.GatherWriterStatus())
                            {
                                asyncGather.Wait();
                            }

                            try
                            {
                                // Same check as before the snapshot, handled the same way when the
                                // Exchange writer reports a failure.
                                foreach (VssWriterStatusInfo vssWriterStatusInfo in vssbackupComponents.WriterStatus)
                                {
                                    if (vssWriterStatusInfo.Name.Equals("Microsoft Exchange Writer") &&
                                        vssWriterStatusInfo.Failure != VssError.Success)
                                    {
                                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.IncompatibleOSorMailboxVersion.ToString());
                                        throw new Exception("Microsoft Exchange Writer in error state: " + vssWriterStatusInfo.Failure.ToString());
                                    }
                                }
                            }
                            catch (Exception) { }

                            // For each snapshot, every collected file specification on the same
                            // drive is resolved to the matching files inside the snapshot device.
                            foreach (var shadowID in shadowCopyIDs)
                            {
                                VssSnapshotProperties properties = vssbackupComponents.GetSnapshotProperties(shadowID.SnapshotID);
                                // The snapshot's device path takes the place of the volume root
                                // when paths inside the snapshot are built.
                                string snapshotPath = properties.SnapshotDeviceObject;
                                foreach (var shadowFile in shadowCopyFiles)
                                {
                                    // The drive compare ignores case, because the drive list is
                                    // upper-cased while the file paths keep their original case.
                                    string shadowFileDrive = shadowFile.filepath.Substring(0, 3);
                                    if (shadowID.DriveID.ToLower().Equals(shadowFileDrive.ToLower()))
                                    {
                                        // Example: snapshot device S and file spec E:\data\*.log
                                        // give S\data\*.log. The next two lines cut that into the
                                        // folder S\data and the pattern *.log.
                                        string shadowFilePath = snapshotPath + @"\" + shadowFile.filepath.Substring(3);
                                        shadowFilePath = shadowFilePath.Substring(0, shadowFilePath.LastIndexOf(@"\"));
                                        string shadowFilePattern = shadowFile.filepath.Substring(shadowFile.filepath.LastIndexOf(@"\") + 1);
                                        // Lists the files in the snapshot folder that match the
                                        // pattern, using the AlphaFS file system API.
                                        var find = Alphaleonis.Win32.Filesystem.Directory.GetFiles(shadowFilePath, shadowFilePattern);

                                        foreach (var item in find)
                                        {
                                            RX_fspath fspath = new RX_fspath();
                                            // path is the file inside the snapshot. hometarget
                                            // swaps the snapshot prefix back to the drive root, so
                                            // S\data\x.log becomes E:\data\x.log. hashnumber
                                            // carries the instance id of the matching request.
                                            fspath.SetAttribute(RX_fspath.AttributeKey.path.ToString(), RX_base.FormatXml(item));
                                            fspath.SetAttribute(RX_fspath.AttributeKey.hometarget.ToString(), RX_base.FormatXml(item.Replace(snapshotPath + @"\", shadowFileDrive)));
                                            fspath.SetAttribute(RX_fspath.AttributeKey.hashnumber.ToString(), shadowFile.content_id);
                                            // All file elements are joined into one string, which
                                            // is printed between the start and end tags of the
                                            // result.
                                            termFS += fspath.ToXml();
                                        }

                                        // shadowids holds a comma-separated list of snapshot ids
                                        // for drives that had at least one matching file spec,
                                        // whether or not any files were found. The Contains check
                                        // keeps each id only once, although this step runs once
                                        // per file spec.
                                        string existingShadowids = vssAdmin.GetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString());
                                        if (string.IsNullOrEmpty(existingShadowids))
                                        {
                                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString(), shadowID.SnapshotID.ToString());
                                        }
                                        else
                                        {
                                            if (!existingShadowids.Contains(shadowID.SnapshotID.ToString()))
                                            {
                                                vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString(), existingShadowids + "," + shadowID.SnapshotID.ToString());
                                            }
                                        }

                                    }
                                }
                            }

                            // Success and the snapshot set id are set only after every file is
                            // mapped. An exception before this point leaves the earlier error code
                            // in the output that the catch prints.
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.Sucess.ToString());
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.snapsetid.ToString(), _snapshotSetId.ToString());

                            // The result is printed while the snapshot set still exists, so the
                            // snapshot paths it lists stay readable until a marker file appears.
                            Console.WriteLine(vssAdmin.WriteStartElement() + termFS + vssAdmin.WriteEndElement());

                            try
                            {
                                // Polls every 15 seconds with no upper limit until
                                // location\task\<taskid>.done or .fail exists. If both files are
                                // present, .done is checked first.
                                while (true)
                                {
                                    Thread.Sleep(15000);      
                                    FileInfo doneFile = new FileInfo(location + @"\task\" + taskid + ".done");
                                    FileInfo failFile = new FileInfo(location + @"\task\" + taskid + ".fail");

                                    if (doneFile.Exists)
                                    {
                                        try
                                        {
                                            // Marks each exactly matched component as backed up.
                                            // An exception here is swallowed, so BackupComplete
                                            // and the deletion of the set still run.
                                            foreach (var component in backupComponents)
                                            {
                                                vssbackupComponents.SetBackupSucceeded(component.InstanceId,
                                                            component.WriterId,
                                                            component.Type,
                                                            component.LogicalPath,
                                                            component.ComponentName,
                                                            true);
                                            }
                                        }
                                        catch (Exception) { }
                                        // BackupComplete ends the backup for the writers. The
                                        // snapshot set is then deleted, with true forcing the
                                        // deletion, and the marker file is removed before the loop
                                        // exits.
                                        vssbackupComponents.BackupComplete();
                                        vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                                        doneFile.Delete();
                                        break;
                                    }
                                    else if (failFile.Exists)
                                    {
                                        try
                                        {
                                            // On failure, the backup is aborted without marking
                                            // any component, and then the set is deleted. Errors
                                            // from either call are ignored, so the marker file is
                                            // still removed.
                                            vssbackupComponents.AbortBackup();
                                            vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                                        }
                                        catch (Exception) { }
                                        failFile.Delete();
                                        break;
                                    }
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure during setup or snapshotting prints the result with the
                        // exception message. error keeps whichever code was set last,
                        // AgentShadowCopyException by default.
                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.errormessage.ToString(), RX_base.FormatXml(e.Message));
                        Console.WriteLine(vssAdmin.WriteStartElement() + vssAdmin.WriteEndElement());
                        try
                        {
                            // Ends the requester's backup, then deletes the snapshot set only when
                            // one was started; any exception from these calls is ignored.
                            vssbackupComponents.AbortBackup();
                            if (snapshotSetStarted)
                            {
                                vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else if (method.ToLower().Equals("-createincr") && args.Length >= 5)
                {
                    // Incremental branch: every step matches the -createfull branch, except the
                    // backup type passed to SetBackupState, so a change to one branch needs the
                    // same change in the other.
                    try
                    {
                        location = args[2];
                        // Same task folder that the marker wait loop below polls.
                        string path = location + @"\task";
                        DirectoryInfo dir = new DirectoryInfo(path);
                        if (!dir.Exists)
                        {
                            dir.Create();
                        }

                        taskid = args[3];

                        try
                        {
                            // Starts the vss service and then swprv, ignoring failures, exactly as
                            // in the full branch.
                            Process p = new Process();
                            p.StartInfo.FileName = "cmd";
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.Arguments = "/C net start vss";
                            p.StartInfo.UseShellExecute = false;
                            standardOutputText = new StringBuilder();
                            standardErrorText = new StringBuilder();
                            p.OutputDataReceived += new DataReceivedEventHandler(OutputTextHandler);
                            p.ErrorDataReceived += new DataReceivedEventHandler(ErrorTextHandler);
                            p.Start();
                            p.BeginOutputReadLine();
                            p.BeginErrorReadLine();
                            p.WaitForExit();
                            p.Dispose();
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "cmd";
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.RedirectStandardError = true;
                            p.StartInfo.Arguments = "/C net start swprv";
                            p.StartInfo.UseShellExecute = false;
                            p.OutputDataReceived += new DataReceivedEventHandler(OutputTextHandler);
                            p.ErrorDataReceived += new DataReceivedEventHandler(ErrorTextHandler);
                            p.Start();
                            p.BeginOutputReadLine();
                            p.BeginErrorReadLine();
                            p.WaitForExit();
                            p.Dispose();
                        }
                        catch (Exception)
                        {
                        }

                        // Same 15-second pause before loading VSS.
                        Thread.Sleep(15000);

                        List<RX_excontent> components = new List<RX_excontent>();
                        // Same pairing of instance id and logical path from args[4] onward; an odd
                        // count throws into the outer catch.
                        for (int i = 4; i < args.Length; i++, i++)
                        {
                            RX_excontent excontent = new RX_excontent();
                            excontent.SetAttribute(RX_excontent.AttributeKey.instanceId.ToString(), args[i]);
                            excontent.SetAttribute(RX_excontent.AttributeKey.logicalpath.ToString(), args[i + 1]);
                            components.Add(excontent);
                        }

                        IVssImplementation vssImplementation = VssUtils.LoadImplementation();
                        using (vssbackupComponents = vssImplementation.CreateVssBackupComponents())
                        {                          
                            vssbackupComponents.InitializeForBackup(null);
                            vssbackupComponents.SetContext(VssSnapshotContext.Backup);
                            // VssBackupType.Incremental is the only setting that differs from the
                            // -createfull branch.
                            vssbackupComponents.SetBackupState(true, false, VssBackupType.Incremental, true);
                            // Atualiza os metadados de todos os escritores 
                            using (IVssAsync async = vssbackupComponents.GatherWriterMetadata())
                            {
                                async.Wait();
                            }

                            List<ShadowCopyFile> shadowCopyFiles = new List<ShadowCopyFile>();
                            List<ShadowCopyID> shadowCopyIDs = new List<ShadowCopyID>();
                            List<string> drives = new List<string>();

                            foreach (IVssExamineWriterMetadata writerMetaData in vssbackupComponents.WriterMetadata)
                            {
                                if (writerMetaData.WriterName.Equals("Microsoft Exchange Writer"))
                                {
                                    foreach (IVssWMComponent component in writerMetaData.Components)
                                    {
                                        // Lower-cased logical path plus component name, compared
                                        // for exact match to add the component and by prefix to
                                        // collect its files.
                                        string oabpath = component.LogicalPath.ToLower() + @"\" + component.ComponentName.ToLower();

                                        for (int i = 0; i < components.Count; i++)
                                        {
                                            string xpath = components[i].GetAttribute(RX_excontent.AttributeKey.logicalpath.ToString());
                                            string contentid = components[i].GetAttribute(RX_excontent.AttributeKey.instanceId.ToString());

                                            if (oabpath.Equals(xpath.ToLower()))
                                            {   
                                                BackupComponent backupComponent = new BackupComponent();
                                                backupComponent.InstanceId = writerMetaData.InstanceId;
                                                backupComponent.WriterId = writerMetaData.WriterId;
                                                backupComponent.Type = component.Type;
                                                backupComponent.LogicalPath = component.LogicalPath;
                                                backupComponent.ComponentName = component.ComponentName;
                                                backupComponents.Add(backupComponent);
                                                vssbackupComponents.AddComponent(writerMetaData.InstanceId,
                                                    writerMetaData.WriterId,
                                                    component.Type,
                                                    component.LogicalPath,
                                                    component.ComponentName);
                                            }

                                            if (oabpath.StartsWith(xpath.ToLower()))
                                            {
                                                foreach (var item in component.Files)
                                                {
                                                    if (!string.IsNullOrEmpty(item.Path))
                                                    {
                                                        ShadowCopyFile shadowCopyFile = new ShadowCopyFile();
                                                        shadowCopyFile.filepath = item.Path + @"\" + item.FileSpecification;
                                                        shadowCopyFile.content_id = contentid;
                                                        shadowCopyFiles.Add(shadowCopyFile);                                                       
                                                        // Volume root taken from the first three characters,
                                                        // kept only when it holds a colon and a backslash,
                                                        // upper-cased and deduplicated.
                                                        string drive = item.Path.Substring(0, 3);
                                                        if (drive.Contains(":") && drive.Contains(@"\") && !drives.Contains(drive.ToUpper()))
                                                        {
                                                            drives.Add(drive.ToUpper());
                                                        }
                                                     }
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // The snapshot set exists from here, so the error path deletes it.
                            _snapshotSetId = vssbackupComponents.StartSnapshotSet();
                            snapshotSetStarted = true;

                            foreach (var drive in drives)
                            {
                                Guid gSnapshotID = vssbackupComponents.AddToSnapshotSet(drive);
                                ShadowCopyID shadowCopyID = new ShadowCopyID();
                                shadowCopyID.DriveID = drive;
                                shadowCopyID.SnapshotID = gSnapshotID;
                                shadowCopyIDs.Add(shadowCopyID);
                            }

                            using (IVssAsync async = vssbackupComponents.PrepareForBackup())
                            {
                                async.Wait();
                            }

                            using (IVssAsync asyncGather = vssbackupComponents.GatherWriterStatus())
                            {
                                asyncGather.Wait();
                            }

                            try
                            {
                                // Writer check after preparation; the throw is absorbed by the
                                // empty catch, so the run continues.
                                foreach (VssWriterStatusInfo vssWriterStatusInfo in vssbackupComponents.WriterStatus)
                                {
                                    if (vssWriterStatusInfo.Name.Equals("Microsoft Exchange Writer") &&
                                        vssWriterStatusInfo.Failure != VssError.Success)
                                    {
                                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.IncompatibleOSorMailboxVersion.ToString());
                                        throw new Exception("Microsoft Exchange Writer in error state: " + vssWriterStatusInfo.Failure.ToString());
                                    }
                                }
                            }
                            catch (Exception) { }

                            using (IVssAsync async = vssbackupComponents.DoSnapshotSet())
                            {
                                async.Wait();
                            }

                            using (IVssAsync asyncGather = vssbackupComponents.GatherWriterStatus())
                            {
                                asyncGather.Wait();
                            }

                            try
                            {
                                 // Writer check after the snapshot, handled the same way.
                                 foreach (VssWriterStatusInfo vssWriterStatusInfo in vssbackupComponents.WriterStatus)
                                {
                                    if (vssWriterStatusInfo.Name.Equals("Microsoft Exchange Writer") &&
                                        vssWriterStatusInfo.Failure != VssError.Success)
                                    {
                                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.IncompatibleOSorMailboxVersion.ToString());
                                        throw new Exception("Microsoft Exchange Writer in error state: " + vssWriterStatusInfo.Failure.ToString());
                                    }
                                }
                            }
                            catch (Exception) { }

                            // Maps each collected file spec to the matching files inside the
                            // snapshot of its drive.
                            foreach (var shadowID in shadowCopyIDs)
                            {  
                                VssSnapshotProperties properties = vssbackupComponents.GetSnapshotProperties(shadowID.SnapshotID);
                                string snapshotPath = properties.SnapshotDeviceObject;
                                foreach (var shadowFile in shadowCopyFiles)
                                {
                                    string shadowFileDrive = shadowFile.filepath.Substring(0, 3);
                                    if (shadowID.DriveID.ToLower().Equals(shadowFileDrive.ToLower()))
                                    {
                                        // Snapshot device plus the path without its drive root,
                                        // cut at the last backslash into a folder and a file
                                        // pattern.
                                        string shadowFilePath = snapshotPath + @"\" + shadowFile.filepath.Substring(3);
                                        shadowFilePath = shadowFilePath.Substring(0, shadowFilePath.LastIndexOf(@"\"));
                                        string shadowFilePattern = shadowFile.filepath.Substring(shadowFile.filepath.LastIndexOf(@"\") + 1);
                                        var find = Alphaleonis.Win32.Filesystem.Directory.GetFiles(shadowFilePath, shadowFilePattern);

                                        foreach (var item in find)
                                        {
                                            RX_fspath fspath = new RX_fspath();
                                            fspath.SetAttribute(RX_fspath.AttributeKey.path.ToString(), RX_base.FormatXml(item));
                                            // hometarget gives the file's original location by
                                            // replacing the snapshot prefix with the drive root.
                                            fspath.SetAttribute(RX_fspath.AttributeKey.hometarget.ToString(), RX_base.FormatXml(item.Replace(snapshotPath + @"\", shadowFileDrive)));
                                            fspath.SetAttribute(RX_fspath.AttributeKey.hashnumber.ToString(), shadowFile.content_id);
                                            termFS += fspath.ToXml();
                                        }

                                        string existingShadowids = vssAdmin.GetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString());
                                        if (string.IsNullOrEmpty(existingShadowids))
                                        {
                                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString(), shadowID.SnapshotID.ToString());
                                        }
                                        else
                                        {
                                            if (!existingShadowids.Contains(shadowID.SnapshotID.ToString()))
                                            {
                                                vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.shadowids.ToString(), existingShadowids + "," + shadowID.SnapshotID.ToString());
                                            }
                                        }

                                    }
                                }
                            }

                            // Success is recorded only after every file has been mapped.
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.Sucess.ToString());
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.snapsetid.ToString(), _snapshotSetId.ToString());

                            Console.WriteLine(vssAdmin.WriteStartElement() + termFS + vssAdmin.WriteEndElement());

                            try
                            {
                                // Waits every 15 seconds, with no limit, for the .done or .fail
                                // marker of this task.
                                while (true)
                                {
                                    Thread.Sleep(15000);
                                    FileInfo doneFile = new FileInfo(location + @"\task\" + taskid + ".done");
                                    FileInfo failFile = new FileInfo(location + @"\task\" + taskid + ".fail");

                                    if (doneFile.Exists)
                                    {
                                        try
                                        {
                                            foreach (var component in backupComponents)
                                            {
                                                vssbackupComponents.SetBackupSucceeded(component.InstanceId,
                                                            component.WriterId,
                                                            component.Type,
                                                            component.LogicalPath,
                                                            component.ComponentName,
                                                            true);
                                            }
                                        }
                                        catch (Exception) { }
                                        // Completes the backup, deletes the snapshot set and
                                        // removes the marker.
                                        vssbackupComponents.BackupComplete();
                                        vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                                        doneFile.Delete();
                                        break;
                                    }
                                    else if (failFile.Exists)
                                    {
                                        try
                                        {
                                            // Aborts and deletes the snapshot set, ignoring
                                            // errors, so that the marker is still removed.
                                            vssbackupComponents.AbortBackup();
                                            vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                                        }
                                        catch (Exception) { }
                                        failFile.Delete();
                                        break;
                                    }
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception e)
                    {
                        // Prints the result with the exception message, keeping the error code
                        // that was set last.
                        vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.errormessage.ToString(), RX_base.FormatXml(e.Message));
                        Console.WriteLine(vssAdmin.WriteStartElement() + vssAdmin.WriteEndElement());
                        try
                        {
                            vssbackupComponents.AbortBackup();
                            if (snapshotSetStarted)
                            {
                                vssbackupComponents.DeleteSnapshotSet(_snapshotSetId, true);
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else if (method.ToLower().Equals("-restore") && args.Length >= 5)
                {
                    // -restore only echoes the default result, with error
                    // AgentShadowCopyException; no VSS call is made.
                    Console.WriteLine(vssAdmin.WriteStartElement() + vssAdmin.WriteEndElement());
                    return;
                }
            }
            else
            {
                // An empty method also gets the default result. A non-empty method that matches no
                // branch, or has too few arguments, prints nothing.
                Console.WriteLine(vssAdmin.WriteStartElement() + vssAdmin.WriteEndElement());
            }
        }

        /// <summary>
        /// Deletes the shadow copies listed in args[1] as comma-separated ids by running vssadmin
        /// once per id, then prints one XML result. Ids may be given with or without braces. error
        /// reflects the last non-empty id processed: Sucess if its vssadmin run finished, or
        /// vss_fail_to_delete_shadow_copy with a message if it threw. A missing args[1] is caught
        /// and reported in errormessage under the default code.
        /// </summary>
        private static void DeleteAlphaVSS(string[] args)
        {
            RX_vssadmin vssAdmin = new RX_vssadmin();
            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.AgentShadowCopyException.ToString());

            try
            {
                string[] values = args[1].Split(',');
                foreach (var snapid in values)
                {
                    if (!string.IsNullOrEmpty(snapid))
                    {
                        try
                        {
                            string sShadowId = snapid;
                            // Braces are added when missing, so x and {x} are both accepted.
                            // TryParse then rejects anything that is not a GUID before it can
                            // reach the command line.
                            if (!sShadowId.StartsWith("{")) sShadowId = "{" + sShadowId;
                            if (!sShadowId.EndsWith("}")) sShadowId += "}";
                            Guid shadowGuid;
                            if (!Guid.TryParse(sShadowId, out shadowGuid))
                            {
                                throw new FormatException("Invalid shadow id: " + snapid);
                            }
                            Process p = new Process();
                            p.StartInfo.RedirectStandardOutput = true;
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.FileName = @"vssadmin";
                            // Format B writes the GUID inside braces for the /Shadow option, and
                            // /Quiet suppresses vssadmin's confirmation prompt.
                            p.StartInfo.Arguments = "Delete Shadows /Shadow=" + shadowGuid.ToString("B") + " /Quiet";
                            p.Start();
                            // Output is read line by line and discarded until the stream ends,
                            // which keeps the pipe from filling and returns once vssadmin closes
                            // it.
                            while (!p.StandardOutput.EndOfStream)
                            {
                                StreamReader reader = p.StandardOutput;
                                reader.ReadLine();
                            }

                            // Sucess is set once the process has run and its output has ended; the
                            // exit code is not read.
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RX_ack.Sucess.ToString());
                        }
                        catch (Exception e)
                        {
                            // A failure for one id is recorded, and the loop moves on to the next
                            // id. A later success overwrites error but leaves the earlier
                            // errormessage in place.
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.error.ToString(), RSC_errorcode.vss_fail_to_delete_shadow_copy.ToString());
                            vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.errormessage.ToString(), RX_base.FormatXml(e.Message));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                vssAdmin.SetAttribute(RX_vssadmin.AttributeKey.errormessage.ToString(), RX_base.FormatXml(e.Message));
            }

            // ToXml writes the whole element at once, because no child elements go inside this
            // result.
            Console.WriteLine(vssAdmin.ToXml());

        }

        /// <summary>
        /// Runs on a background thread for each line the child writes. Each non-empty line is
        /// appended with a leading newline, so the collected text begins with a line break.
        /// </summary>
        private static void OutputTextHandler(Object process, DataReceivedEventArgs outputText)
        {
            if (!String.IsNullOrEmpty(outputText.Data))
            {
                standardOutputText.Append(Environment.NewLine + outputText.Data);
            }
        }

        /// <summary>
        /// Counterpart for standard error, with the same skipping of empty lines and the same
        /// leading newline.
        /// </summary>
        private static void ErrorTextHandler(Object process, DataReceivedEventArgs outputText)
        {
            if (!String.IsNullOrEmpty(outputText.Data))
            {
                standardErrorText.Append(Environment.NewLine + outputText.Data);
            }
        }

        /// <summary>
        /// Runs vssreq.exe from &lt;install folder&gt;\win, with the folder taken from args[3], and
        /// turns its text listing of writers into XML. Parsing reads lines in order. A WriterName
        /// line naming Microsoft Exchange Writer starts collection, and the first WriterId after it
        /// fixes the writer id. Each later line containing Component begins a component described
        /// by the next 14 lines. A WriterName for any other writer ends parsing. fault starts as
        /// AgentNotDetected and becomes Sucess once a component element is produced.
        /// </summary>
        private static void Probe(string[] args)
        {
            string terms = "";
            string server = "";
            string logicalpath = "";
            string oabpath = "";
            string caption = "";
            string componentName = "";
            string writerid = "";
            RX_excontent excontent = new RX_excontent();
            RX_ack rx_ack = new RX_ack();
            rx_ack.SetAttribute(RX_ack.AttributeKey.fault.ToString(), RX_ack.AgentNotDetected.ToString());
            try
            {
                // Scans indexes 1, 3, 5 and so on for -server and takes the value that follows it;
                // for example, -probe -server S D sets the server to S. The install folder is read
                // from args[3] regardless of which flag came before it.
                for (int i = 1; i < args.Length; i++, i++)
                {
                    if (args[i].Equals("-server"))
                    {
                        server = args[i + 1];
                        // excontent is reused for every component, so a server value, once set,
                        // appears in every component element.
                        excontent.SetAttribute(RX_excontent.AttributeKey.server.ToString(), server);
                    }
                }

                string installdir = args[3];

                standardOutputText = new StringBuilder();
                standardErrorText = new StringBuilder();
                Process p = new Process();
                p.StartInfo.FileName = installdir + @"\win\vssreq.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.OutputDataReceived += new DataReceivedEventHandler(OutputTextHandler);
                p.ErrorDataReceived += new DataReceivedEventHandler(ErrorTextHandler);
                p.Start();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                // Waits at most 1800000 ms, that is 30 minutes. When the process exits in time,
                // the parameterless WaitForExit also waits for the asynchronous handlers to
                // finish, so standardOutputText is complete. On a timeout, parsing goes on with
                // whatever output has arrived.
                if (p.WaitForExit(1800000))
                    p.WaitForExit();

                bool loadwriter = false;
                bool loadwriterid = false;
                // Splitting on \r and \n as separate characters leaves an empty entry between each
                // pair, and the IsNullOrEmpty check below skips those.
                string[] response = standardOutputText.ToString().Split(Environment.NewLine.ToCharArray());
                for (int i = 0; i < response.Length; i++)
                {
                    var line = response[i];
                    if (!string.IsNullOrEmpty(line))
                    {
                        // A WriterName line for another writer is skipped before the Exchange
                        // writer is found and stops parsing after it, so only the first Exchange
                        // writer block is read.
                        if (line.StartsWith("WriterName"))
                        {
                            if (line.Contains("Microsoft Exchange Writer"))
                            {
                                loadwriter = true;
                            }
                            else
                            {
                                if (!loadwriter)
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (loadwriter)
                            {
                                // Only the first non-empty WriterId value is kept: the text after
                                // the first equals sign, trimmed, so 'WriterId = g' gives g.
                                if (!loadwriterid && line.Contains("WriterId"))
                                {
                                    if (line.IndexOf('=') > 0)
                                    {
                                        writerid = line.Substring(line.IndexOf('=') + 1).Trim();
                                        if (!string.IsNullOrEmpty(writerid))
                                        {
                                            loadwriterid = true;
                                        }
                                    }
                                }
                                else if (loadwriterid && line.Contains("Component"))
                                {
                                    try
                                    {
                                        // The component name is the text before the first comma,
                                        // with the word Component removed. A line without a comma
                                        // makes IndexOf return -1, Substring throws, and the empty
                                        // catch drops this component.
                                        componentName = line.Substring(0,line.IndexOf(',')).Replace("Component", "").Trim();

                                        // Advances the shared index i through the next 14 lines,
                                        // so the outer loop never examines those lines again.
                                        // Running past the end of response throws into the catch
                                        // below and drops the component. Later matches in the
                                        // window overwrite earlier ones, and any line containing
                                        // Name sets oabpath. Values not found keep those of the
                                        // previous component, since the variables are declared
                                        // once.
                                        for (int j = 14; j > 0; j--)
                                        {
                                            i++;
                                            line = response[i];

                                            if (line.Contains("LogicalPath") && line.IndexOf('=') > 0)
                                            {
                                                logicalpath = line.Substring(line.IndexOf('=') + 1).Trim();
                                            }
                                            if (line.Contains("Name") && line.IndexOf('=') > 0)
                                            {
                                                oabpath = line.Substring(line.IndexOf('=') + 1).Trim();
                                            }
                                            if (line.Contains("Caption") && line.IndexOf('=') > 0)
                                            {
                                                caption = line.Substring(line.IndexOf('=') + 1).Trim();
                                            }
                                        }

                                        // Each component gets a newly generated GUID as its
                                        // instanceId; this value is not taken from the vssreq.exe
                                        // listing.
                                        string instanceId = Guid.NewGuid().ToString();
                                        excontent.SetAttribute(RX_excontent.AttributeKey.instanceId.ToString(), instanceId);
                                        excontent.SetAttribute(RX_excontent.AttributeKey.writerid.ToString(), writerid);
                                        excontent.SetAttribute(RX_excontent.AttributeKey.component.ToString(), componentName);
                                        // Path and caption text go through FormatXml before being
                                        // stored; writerid and componentName are stored as read.
                                        excontent.SetAttribute(RX_excontent.AttributeKey.logicalpath.ToString(), RX_base.FormatXml(logicalpath));
                                        excontent.SetAttribute(RX_excontent.AttributeKey.oabpath.ToString(), RX_base.FormatXml(oabpath));
                                        excontent.SetAttribute(RX_excontent.AttributeKey.xpath.ToString(), RX_base.FormatXml(caption));
                                        // The element is serialized at once, so reusing excontent
                                        // for the next component cannot alter output already
                                        // produced.
                                        terms += excontent.ToXml();
                                        rx_ack.SetAttribute(RX_ack.AttributeKey.fault.ToString(), RX_ack.Sucess.ToString());
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure outside a component block, such as a missing args[3] or a vssreq.exe
                // that cannot start, resets fault to AgentNotDetected with the message. This
                // happens even if components were produced earlier, and those elements are still
                // printed.
                rx_ack.SetAttribute(RX_ack.AttributeKey.fault.ToString(), RX_ack.AgentNotDetected.ToString());
                rx_ack.SetAttribute(RX_ack.AttributeKey.faultmessage.ToString(), RX_base.FormatXml(e.Message));
            }

            // Prints the ack element wrapping all component elements; when nothing was found, it
            // is an empty ack with fault AgentNotDetected.
            Console.WriteLine(rx_ack.WriteStartElement() + terms + rx_ack.WriteEndElement());
        }
    }
}
