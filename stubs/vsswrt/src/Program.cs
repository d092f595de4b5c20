// Stand-in for vsswrt.exe, the VSS test writer that the data agent ships in its win folder: it registers the
// TestWriter configuration it is given with the VSS stand-in (stubs/AlphaVSS), so that requesters list its
// component, and then runs until it is killed, as a writer does (at most 30 minutes).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Alphaleonis.Win32.Vss;

class Program
{
    static int Main(string[] args)
    {
        var backup = (BackupComponents)VssUtils.LoadImplementation().CreateVssBackupComponents();
        string writers = Path.Combine(backup.Snapshots, "writers");
        Directory.CreateDirectory(writers);
        string registration = Path.Combine(writers, Process.GetCurrentProcess().Id + ".xml");
        File.Copy(args[0].Replace('\\', '/'), registration, true);
        Console.WriteLine("Test writer registered: " + args[0]);
        Thread.Sleep(TimeSpan.FromMinutes(30));
        File.Delete(registration);
        return 0;
    }
}
