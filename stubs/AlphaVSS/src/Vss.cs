// Stand-in for AlphaVSS 1.0 (Windows Volume Shadow Copy Service), which no registry serves and which
// runs only on Windows. It offers the calls that TaldeDor.exe and RSWinAgent.exe make and works on
// folders of this machine, as set in a configuration file (path in VSS_STANDIN_CONFIG, else
// vss-standin.xml beside the program):
//   <vss snapshots="/var/tmp/vss">
//     <volume name="C:\" root="/srv/c"/>
//     <writer name="Microsoft Exchange Writer" id="GUID" instance="GUID" [failure="1"]>
//       <component logicalPath="..." name="..." caption="..." type="Database"><file path="C:\Dir" spec="*.edb"/></component>
//     </writer>
//   </vss>
// A snapshot is a copy of the volume's folder made at DoSnapshotSet, kept in <snapshots>/<set id>/<snapshot id>;
// its SnapshotDeviceObject is that folder. A running test writer (stubs/vsswrt) registers its TestWriter
// configuration as <snapshots>/writers/<process id>.xml and is listed while that process lives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Alphaleonis.Win32.Vss
{
    public enum VssError : uint { Success = 0 }
    public enum VssBackupType { Undefined, Full, Incremental, Differential, Log, Copy, Other }
    public enum VssComponentType { Undefined, Database, FileGroup }
    public enum VssSnapshotContext : uint { Backup = 0, AppRollback = 0x9 }
    [Flags] public enum VssVolumeSnapshotAttributes : int { Persistent = 1, NoAutoRecovery = 2, ClientAccessible = 4, NoAutoRelease = 8, NoWriters = 0x10 }

    public interface IVssAsync : IDisposable { void Wait(); }

    public class VssWMFileDescription
    {
        public string Path { get; internal set; }
        public string FileSpecification { get; internal set; }
    }

    public interface IVssWMComponent : IDisposable
    {
        VssComponentType Type { get; }
        string LogicalPath { get; }
        string ComponentName { get; }
        string Caption { get; }
        IList<VssWMFileDescription> Files { get; }
    }

    public interface IVssExamineWriterMetadata : IDisposable
    {
        Guid InstanceId { get; }
        Guid WriterId { get; }
        string WriterName { get; }
        IList<IVssWMComponent> Components { get; }
    }

    public class VssWriterStatusInfo
    {
        public string Name { get; internal set; }
        public VssError Failure { get; internal set; }
    }

    public sealed class VssSnapshotProperties
    {
        public Guid SnapshotId { get; internal set; }
        public Guid SnapshotSetId { get; internal set; }
        public string SnapshotDeviceObject { get; internal set; }
        public string OriginalVolumeName { get; internal set; }
    }

    public interface IVssBackupComponents : IDisposable
    {
        void InitializeForBackup(string xml);
        void SetContext(VssSnapshotContext context);
        void SetContext(VssVolumeSnapshotAttributes context);
        void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport);
        IVssAsync GatherWriterMetadata();
        IList<IVssExamineWriterMetadata> WriterMetadata { get; }
        void AddComponent(Guid instanceId, Guid writerId, VssComponentType type, string logicalPath, string componentName);
        Guid StartSnapshotSet();
        Guid AddToSnapshotSet(string volumeName);
        Guid AddToSnapshotSet(string volumeName, Guid providerId);
        IVssAsync PrepareForBackup();
        IVssAsync GatherWriterStatus();
        IList<VssWriterStatusInfo> WriterStatus { get; }
        IVssAsync DoSnapshotSet();
        VssSnapshotProperties GetSnapshotProperties(Guid snapshotId);
        void SetBackupSucceeded(Guid instanceId, Guid writerId, VssComponentType type, string logicalPath, string componentName, bool succeeded);
        IVssAsync BackupComplete();
        void AbortBackup();
        int DeleteSnapshotSet(Guid snapshotSetId, bool forceDelete);
    }

    public interface IVssImplementation
    {
        IVssBackupComponents CreateVssBackupComponents();
    }

    public static class VssUtils
    {
        /// <summary>Reads the configuration; throws when there is none, as VSS is then not available.</summary>
        public static IVssImplementation LoadImplementation()
        {
            // Unlike AlphaVSS, which loads the VSS implementation for the running platform, this
            // stub's behaviour rests wholly on the XML file. Every BackupComponents created from
            // the result shares that same configuration.
            string file = Environment.GetEnvironmentVariable("VSS_STANDIN_CONFIG");
            if (string.IsNullOrEmpty(file))
                file = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "vss-standin.xml");
            if (!File.Exists(file))
                throw new NotSupportedException("Volume Shadow Copy Service is not available: no " + file);
            return new Implementation(XElement.Load(file));
        }

        /// <summary>The folder of this machine that stands for a Windows path such as C:\Dir, or null.</summary>
        public static string MapPath(XElement config, string windowsPath)
        {
            // This method is not part of AlphaVSS. The first volume whose name starts the path,
            // ignoring case, wins: with name C:\ and root /srv/c, C:\Dir\a.edb gives
            // /srv/c/Dir/a.edb, and a path under no volume gives null.
            foreach (XElement volume in config.Elements("volume"))
            {
                string name = (string)volume.Attribute("name");
                if (windowsPath.StartsWith(name, StringComparison.OrdinalIgnoreCase))
                    return Path.Combine((string)volume.Attribute("root"), windowsPath.Substring(name.Length).Replace('\\', '/'));
            }
            return null;
        }
    }

    class Done : IVssAsync
    {
        /// <summary>
        /// Wait returns at once because each call in this stub finishes its work before handing
        /// back a Done. In AlphaVSS, Wait blocks until the VSS service completes the operation.
        /// </summary>
        public void Wait() { }
        public void Dispose() { }
    }

    class Component : IVssWMComponent
    {
        public VssComponentType Type { get; set; }
        public string LogicalPath { get; set; }
        public string ComponentName { get; set; }
        public string Caption { get; set; }
        public IList<VssWMFileDescription> Files { get; set; }
        public void Dispose() { }
    }

    class Writer : IVssExamineWriterMetadata
    {
        public Guid InstanceId { get; set; }
        public Guid WriterId { get; set; }
        public string WriterName { get; set; }
        public IList<IVssWMComponent> Components { get; set; }
        public void Dispose() { }
    }

    class Implementation : IVssImplementation
    {
        private readonly XElement config;
        public Implementation(XElement config) { this.config = config; }
        public IVssBackupComponents CreateVssBackupComponents() { return new BackupComponents(config); }
    }

    class BackupComponents : IVssBackupComponents
    {
        private readonly XElement config;
        private readonly string snapshots;
        private readonly Dictionary<Guid, VssSnapshotProperties> set = new Dictionary<Guid, VssSnapshotProperties>();
        private Guid setId = Guid.Empty;

        public BackupComponents(XElement config)
        {
            this.config = config;
            snapshots = (string)config.Attribute("snapshots") ?? Path.Combine(Path.GetTempPath(), "vss-standin");
        }

        public IList<IVssExamineWriterMetadata> WriterMetadata { get; private set; }
        public IList<VssWriterStatusInfo> WriterStatus { get; private set; }

        /// <summary>
        /// These calls have no effect in this stub. AlphaVSS passes each one to the VSS service,
        /// which can reject them when they are made out of order.
        /// </summary>
        public void InitializeForBackup(string xml) { }
        public void SetContext(VssSnapshotContext context) { }
        public void SetContext(VssVolumeSnapshotAttributes context) { }
        public void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport) { }
        public void AddComponent(Guid instanceId, Guid writerId, VssComponentType type, string logicalPath, string componentName) { }
        public void SetBackupSucceeded(Guid instanceId, Guid writerId, VssComponentType type, string logicalPath, string componentName, bool succeeded) { }
        public IVssAsync PrepareForBackup() { return new Done(); }
        public IVssAsync BackupComplete() { return new Done(); }
        public void AbortBackup() { }

        public const string TestWriterId = "5affb034-969f-4919-8875-88f830d0ef89";

        public string Snapshots { get { return snapshots; } }

        /// <summary>The TestWriter configurations of the test writers that are running, as writer elements.</summary>
        private IEnumerable<XElement> TestWriters()
        {
            string dir = Path.Combine(snapshots, "writers");
            if (!Directory.Exists(dir)) yield break;
            foreach (string file in Directory.GetFiles(dir, "*.xml"))
            {
                try { System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileNameWithoutExtension(file))); }
                catch (ArgumentException) { continue; }
                yield return new XElement("writer", new XAttribute("name", "TestVssWriter"), new XAttribute("id", TestWriterId), new XAttribute("instance", Guid.NewGuid()),
                    XElement.Load(file).Elements("Component").Select(c => new XElement("component", new XAttribute("logicalPath", ""),
                        new XAttribute("name", (string)c.Attribute("componentName")), new XAttribute("type", "FileGroup"),
                        c.Elements("ComponentFile").Select(f => new XElement("file", new XAttribute("path", ((string)f.Attribute("path")).TrimEnd('\\')),
                            new XAttribute("spec", (string)f.Attribute("filespec")))))));
            }
        }

        public IVssAsync GatherWriterMetadata()
        {
            WriterMetadata = config.Elements("writer").Concat(TestWriters()).Select(w => (IVssExamineWriterMetadata)new Writer
            {
                WriterName = (string)w.Attribute("name"),
                WriterId = new Guid((string)w.Attribute("id")),
                InstanceId = new Guid((string)w.Attribute("instance")),
                Components = w.Elements("component").Select(c => (IVssWMComponent)new Component
                {
                    LogicalPath = (string)c.Attribute("logicalPath"),
                    ComponentName = (string)c.Attribute("name"),
                    Caption = (string)c.Attribute("caption"),
                    Type = (VssComponentType)Enum.Parse(typeof(VssComponentType), (string)c.Attribute("type") ?? "Database"),
                    Files = c.Elements("file").Select(f => new VssWMFileDescription { Path = (string)f.Attribute("path"), FileSpecification = (string)f.Attribute("spec") }).ToList()
                }).ToList()
            }).ToList();
            return new Done();
        }

        public IVssAsync GatherWriterStatus()
        {
            WriterStatus = config.Elements("writer").Select(w => new VssWriterStatusInfo
            {
                Name = (string)w.Attribute("name"),
                Failure = (VssError)uint.Parse((string)w.Attribute("failure") ?? "0")
            }).ToList();
            return new Done();
        }

        public Guid StartSnapshotSet()
        {
            setId = Guid.NewGuid();
            return setId;
        }

        public Guid AddToSnapshotSet(string volumeName)
        {
            return AddToSnapshotSet(volumeName, Guid.Empty);
        }

        public Guid AddToSnapshotSet(string volumeName, Guid providerId)
        {
            // providerId is ignored, so every snapshot is a folder copy, whatever provider
            // AlphaVSS would have used.
            if (VssUtils.MapPath(config, volumeName) == null)
                throw new NotSupportedException("Volume not supported: " + volumeName);
            Guid id = Guid.NewGuid();
            set[id] = new VssSnapshotProperties { SnapshotId = id, SnapshotSetId = setId, OriginalVolumeName = volumeName };
            return id;
        }

        public IVssAsync DoSnapshotSet()
        {
            foreach (VssSnapshotProperties snapshot in set.Values)
            {
                snapshot.SnapshotDeviceObject = Path.Combine(snapshots, setId.ToString(), snapshot.SnapshotId.ToString());
                Copy(new DirectoryInfo(VssUtils.MapPath(config, snapshot.OriginalVolumeName)), snapshot.SnapshotDeviceObject);
            }
            return new Done();
        }

        public VssSnapshotProperties GetSnapshotProperties(Guid snapshotId)
        {
            return set[snapshotId];
        }

        public int DeleteSnapshotSet(Guid snapshotSetId, bool forceDelete)
        {
            // forceDelete is ignored, and 0 is returned however many snapshots are removed;
            // AlphaVSS returns the number of snapshots deleted.
            string dir = Path.Combine(snapshots, snapshotSetId.ToString());
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            return 0;
        }

        public void Dispose() { }

        private static void Copy(DirectoryInfo from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (FileInfo file in from.GetFiles()) file.CopyTo(Path.Combine(to, file.Name));
            foreach (DirectoryInfo dir in from.GetDirectories()) Copy(dir, Path.Combine(to, dir.Name));
        }
    }
}
