using System;

namespace BelriVan
{
    /// <summary>
    /// Define Config Name Constants.
    /// </summary>
    public class RSC_configname
    {
        /// <summary>
        /// DataServer Sync Interval
        /// </summary>
        public const string DataServerSyncIntervalSeconds = "DataServer Sync Interval Seconds";

        /// <summary>
        /// DataServer Scheduler Interval
        /// </summary>
        public const string DataServerSchedulerIntervalSeconds = "DataServer Scheduler Interval Seconds";

        /// <summary>
        /// DataServer Task Monitor Interval
        /// </summary>
        public const string DataServerTaskMonitorIntervalSeconds = "DataServer Task Monitor Interval Seconds";

        /// <summary>
        /// Restore Task Auto Retry Interval Seconds
        /// </summary>
        public const string RestoreTaskAutoRetryIntervalSeconds = "Restore Task Auto Retry Interval Seconds";

        /// <summary>
        /// Restore Task Max Concurrent Data Streams
        /// </summary>
        public const string RestoreTaskMaxConcurrentDataStreams = "Restore Task Max Concurrent Data Streams";

        /// <summary>
        /// Chunk Size in MBs
        /// </summary>
        public const string ChunkSizeMBs = "Chunk Size MBs";

        /// <summary>
        /// Chunks In Volume
        /// </summary>
        public const string ChunksInVolume = "Chunks In Volume";

        /// <summary>
        /// DataServer Index File Size in KBs
        /// </summary>
        public const string DataServerIndexFileSizeKB = "DataServer Index File Size KB";

        /// <summary>
        /// Max FullText Indexing File Count
        /// </summary>
        public const string MaxFullTextIndexingFileCount = "Max FullText Indexing File Count";

        /// <summary>
        /// Mail Server Address
        /// </summary>
        public const string MailServer = "Mail Server";

        /// <summary>
        /// Mail Server Port
        /// </summary>
        public const string MailServerPort = "Mail Server Port";

        /// <summary>
        ///  Mail Server Login
        /// </summary>
        public const string MailServerLogin = "Mail Server Login";

        /// <summary>
        ///  Mail Server Password
        /// </summary>
        public const string MailServerPassword = "Mail Server Password";

        /// <summary>
        /// Mail Server Protocol
        /// </summary>
        public const string MailServerProtocol = "Mail Server Protocol";

        /// <summary>
        ///  Use SSL for Mail Server
        /// </summary>
        public const string MailServerUseSSL = "Mail Server Use SSL";

        /// <summary>
        ///  Mail Server From Address
        /// </summary>
        public const string MailServerFromAddress = "Mail Server From Address";

        /// <summary>
        ///  Auto Update Option
        /// </summary>
        public const string AutoUpdateOption = "Auto Update Option";

        /// <summary>
        ///  Auto Update URL
        /// </summary>
        public const string AutoUpdateURL = "Auto Update URL";

        /// <summary>
        ///  DataAgent Sync Interval Seconds
        /// </summary>
        public const string DataAgentSyncIntervalSeconds = "DataAgent Sync Interval Seconds";

        /// <summary>
        ///  DataAgent Task Monitor Interval Seconds
        /// </summary>
        public const string DataAgentTaskMonitorIntervalSeconds  = "DataAgent Task Monitor Interval Seconds";

        /// <summary>
        ///  DataAgent Max Data GB
        /// </summary>
        public const string DataAgentMaxBackupDataGB = "DataAgent Max Backup Data GB";

        /// <summary>
        ///  User Max Data GB
        /// </summary>
        public const string UserMaxBackupDataGB = "User Max Backup Data GB";

        /// <summary>
        ///  User Max File Versions
        /// </summary>
        public const string UserMaxFileVersions = "User Max File Versions";

        /// <summary>
        ///  Backup Task Auto Retry Interval Seconds
        /// </summary>
        public const string BackupTaskAutoRetryIntervalSeconds = "Backup Task Auto Retry Interval Seconds";

        /// <summary>
        ///  Archiving Task Auto Retry Interval Seconds
        /// </summary>
        public const string ArchivingTaskAutoRetryIntervalSeconds = "Archiving Task Auto Retry Interval Seconds";

        /// <summary>
        ///  Backup Task Min Concurrent Data Streams Per DataServer
        /// </summary>
        public const string BackupTaskMinConcurrentDataStreamsPerDataServer = "Backup Task Min Concurrent Data Streams Per DataServer";

        /// <summary>
        ///  Backup Task Max Concurrent Data Streams
        /// </summary>
        public const string BackupTaskMaxConcurrentDataStreams = "Backup Task Max Concurrent Data Streams";

        /// <summary>
        ///  Archiving Task Min Concurrent Data Streams Per DataServer
        /// </summary>
        public const string ArchivingTaskMinConcurrentDataStreamsPerDataServer = "Archiving Task Min Concurrent Data Streams Per DataServer";

        /// <summary>
        ///  Archiving Task Max Concurrent Data Streams
        /// </summary>
        public const string ArchivingTaskMaxConcurrentDataStreams = "Archiving Task Max Concurrent Data Streams";

        /// <summary>
        ///  Task Max Concurrent Data Streams Per DataServer
        /// </summary>
        public const string TaskMaxConcurrentDataStreamsPerDataServer = "Task Max Concurrent Data Streams Per DataServer";

        /// <summary>
        ///  Block Size
        /// </summary>
        public const string BlockSize = "Block Size";
    }
}
