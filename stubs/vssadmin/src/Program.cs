// Stand-in for the Windows vssadmin tool, working through the VSS stand-in (stubs/AlphaVSS) and its
// configuration: with no command it lists the commands; Create Shadow /For=C: makes a persistent snapshot;
// List Shadows lists the snapshots kept; Delete Shadows /Shadow={id} removes one. Volume names are printed
// in Windows form (\ for /), which MONO_IOMAP=all programs read as the snapshot's folder.
using System;
using System.IO;
using System.Linq;
using Alphaleonis.Win32.Vss;

class Program
{
    static int Main(string[] args)
    {
        var backup = (BackupComponents)VssUtils.LoadImplementation().CreateVssBackupComponents();
        string command = string.Join(" ", args.Take(2)).ToLower();
        string option = args.Length > 2 ? args[2] : "";
        if (command == "create shadow" && option.StartsWith("/For=", StringComparison.OrdinalIgnoreCase))
        {
            string volume = option.Substring(5).TrimEnd('\\') + "\\";
            backup.SetContext(VssVolumeSnapshotAttributes.Persistent | VssVolumeSnapshotAttributes.NoAutoRelease);
            Guid set = backup.StartSnapshotSet();
            Guid id;
            try
            {
                id = backup.AddToSnapshotSet(volume);
            }
            catch (NotSupportedException e)
            {
                Console.WriteLine("Error: " + e.Message);
                return 2;
            }
            using (IVssAsync async = backup.DoSnapshotSet()) async.Wait();
            Console.WriteLine("Successfully created shadow copy for '{0}'", volume);
            Console.WriteLine("    Shadow Copy ID: {{{0}}}", id);
            Console.WriteLine("    Shadow Copy Volume Name: {0}", backup.GetSnapshotProperties(id).SnapshotDeviceObject.Replace('/', '\\'));
            return 0;
        }
        if (command == "list shadows")
        {
            foreach (string dir in Shadows(backup, "*"))
                Console.WriteLine("Contents of shadow copy set ID: {{{0}}}\n    Shadow Copy ID: {{{1}}}\n        Shadow Copy Volume: {2}",
                    Path.GetFileName(Path.GetDirectoryName(dir)), Path.GetFileName(dir), dir.Replace('/', '\\'));
            return 0;
        }
        if (command == "delete shadows" && option.StartsWith("/Shadow=", StringComparison.OrdinalIgnoreCase))
        {
            string id = option.Substring(8).Trim('{', '}');
            string[] found = Shadows(backup, id);
            if (found.Length == 0)
            {
                Console.WriteLine("Error: Either the specified shadow copy does not exist or you do not have permission: {" + id + "}");
                return 2;
            }
            foreach (string dir in found) Directory.Delete(dir, true);
            Console.WriteLine("Successfully deleted the shadow copy.");
            return 0;
        }
        Console.WriteLine("---- Commands Supported ----");
        Console.WriteLine();
        Console.WriteLine("Create Shadow  - Create a new volume shadow copy");
        Console.WriteLine("Delete Shadows - Delete volume shadow copies");
        Console.WriteLine("List Shadows   - List existing volume shadow copies");
        return command.Length == 0 ? 0 : 1;
    }

    /// <summary>The snapshot folders named id (or all, for "*"), in every snapshot set.</summary>
    static string[] Shadows(BackupComponents backup, string id)
    {
        if (!Directory.Exists(backup.Snapshots)) return new string[0];
        return Directory.GetDirectories(backup.Snapshots).Where(d => Path.GetFileName(d) != "writers")
            .SelectMany(d => Directory.GetDirectories(d, id)).ToArray();
    }
}
