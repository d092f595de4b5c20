using System;

namespace BelriVan
{
    /// <summary>
    /// Defines constants for modules.
    /// </summary>
    public class RSC_module
    {
        /// <summary>
        /// No Name - 0
        /// </summary>
        public static int No_Name = 0;

        /// <summary>
        /// RingSync - 1
        /// </summary>
        public static int RingSync = 1;

        /// <summary>
        /// Server Start - 100
        /// </summary>
        public static int ServerStart = 100;

        /// <summary>
        /// Server Device Attach - 101
        /// </summary>
        public static int ServerDeviceAttach = 101;

        /// <summary>
        /// Server Device Detach - 102
        /// </summary>
        public static int ServerDeviceDetach = 102;

        /// <summary>
        /// Server Stop - 103
        /// </summary>
        public static int ServerStop = 103;

        /// <summary>
        /// Server Sync - 104
        /// </summary>
        public static int ServerSync = 104;

        /// <summary>
        /// Server Attach - 105
        /// </summary>
        public static int ServerAttach = 105;

        /// <summary>
        /// Server Detach - 106
        /// </summary>
        public static int ServerDetach = 106;

        /// <summary>
        /// Server Scheduler - 107
        /// </summary>
        public static int ServerScheduler = 107;

        /// <summary>
        /// Server Task Start - 108
        /// </summary>
        public static int ServerTaskStart = 108;

        /// <summary>
        /// Server Task Monitor - 109
        /// </summary>
        public static int ServerTaskMonitor = 109;

        /// <summary>
        /// Server Deamon - 110
        /// </summary>
        public static int ServerDeamon = 110;

        /// <summary>
        /// Server Task Pruning - 111
        /// </summary>
        public static int ServerTaskPruning = 111;

        /// <summary>
        /// Server Task Report - 112
        /// </summary>
        public static int ServerTaskReport = 112;

        /// <summary>
        /// Server Task Backup - 113
        /// </summary>
        public static int ServerTaskBackup = 113;

        /// <summary>
        /// Server Message Handler - 114
        /// </summary>
        public static int ServerMessageHandler = 114;

        /// <summary>
        /// DataAgent Start - 200
        /// </summary>
        public static int DataAgentStart = 200;

        /// <summary>
        /// DataAgent Stop - 201
        /// </summary>
        public static int DataAgentStop = 201;

        /// <summary>
        /// DataAgent Sync - 202
        /// </summary>
        public static int DataAgentSync = 202;

        /// <summary>
        /// DataAgent Attach - 203
        /// </summary>
        public static int DataAgentAttach = 203;

        /// <summary>
        /// DataAgent Detach - 204
        /// </summary>
        public static int DataAgentDetach = 204;

        /// <summary>
        /// DataAgent Scheduler - 205
        /// </summary>
        public static int DataAgentScheduler = 205;

        /// <summary>
        /// DataAgent Task Monitor - 206
        /// </summary>
        public static int DataAgentTaskMonitor = 206;

        /// <summary>
        /// DataAgent Deamon - 207
        /// </summary>
        public static int DataAgentDeamon = 207;

        /// <summary>
        /// DataAgent Message Handler - 208
        /// </summary>
        public static int DataAgentMessageHandler = 208;

        /// <summary>
        /// Create Volume - 300
        /// </summary>
        public static int CreateVolume = 300;

        /// <summary>
        /// Allocate Volume - 301
        /// </summary>
        public static int AllocateVolume = 301;

        /// <summary>
        /// Mount Volume - 302
        /// </summary>
        public static int MountVolume = 302;

        /// <summary>
        /// UnMount Volume - 303
        /// </summary>
        public static int UnMountVolume = 303;

        /// <summary>
        /// Delete Volume - 304
        /// </summary>
        public static int DeleteVolume = 304;

        /// <summary>
        /// Create Object - 305
        /// </summary>
        public static int CreateObject = 305;

        /// <summary>
        /// Delete Object - 306
        /// </summary>
        public static int DeleteObject = 306;

        /// <summary>
        /// Backup Deamon - 400
        /// </summary>
        public static int BackupDeamon = 400;

        /// <summary>
        /// Backup Scan - 401
        /// </summary>
        public static int BackupScan = 401;

        /// <summary>
        /// Backup Routing - 402
        /// </summary>
        public static int BackupRouting = 402;

        /// <summary>
        /// Backup Start - 403
        /// </summary>
        public static int BackupStart = 403;

        /// <summary>
        /// Backup Streamer - 404
        /// </summary>
        public static int BackupStreamer = 404;

        /// <summary>
        /// Backup Run - 405
        /// </summary>
        public static int BackupRun = 405;

        /// <summary>
        /// Backup Suspend - 406
        /// </summary>
        public static int BackupSuspend = 406;

        /// <summary>
        /// Backup Kill - 407
        /// </summary>
        public static int BackupKill = 407;

        /// <summary>
        /// Backup Resume - 408
        /// </summary>
        public static int BackupResume = 408;

        /// <summary>
        /// Backup Complete - 409
        /// </summary>
        public static int BackupComplete = 409;

        /// <summary>
        /// Backup Interrupt - 410
        /// </summary>
        public static int BackupInterrupt = 410;

        /// <summary>
        /// Backup Waiting - 411
        /// </summary>
        public static int BackupWaiting = 411;

        /// <summary>
        /// Backup Stopped - 412
        /// </summary>
        public static int BackupStopped = 412;

        /// <summary>
        /// Backup Failed - 413
        /// </summary>
        public static int BackupFailed = 413;

        /// <summary>
        /// Replication Stopped - 450
        /// </summary>
        public static int ReplicationStopped = 450;

        /// <summary>
        /// Replication Scan - 451
        /// </summary>
        public static int ReplicationScan = 451;

        /// <summary>
        /// Replication Routing - 452
        /// </summary>
        public static int ReplicationRouting = 452;

        /// <summary>
        /// Replication Start - 453
        /// </summary>
        public static int ReplicationStart = 453;

        /// <summary>
        /// Replication Streamer - 454
        /// </summary>
        public static int ReplicationStreamer = 454;

        /// <summary>
        /// Replication Run - 455
        /// </summary>
        public static int ReplicationRun = 455;

        /// <summary>
        /// Replication Suspend - 456
        /// </summary>
        public static int ReplicationSuspend = 456;

        /// <summary>
        /// Replication Kill - 457
        /// </summary>
        public static int ReplicationKill = 457;

        /// <summary>
        /// Replication Resume - 458
        /// </summary>
        public static int ReplicationResume = 458;

        /// <summary>
        /// Replication Complete - 459
        /// </summary>
        public static int ReplicationComplete = 459;

        /// <summary>
        /// Replication Interrupt - 460
        /// </summary>
        public static int ReplicationInterrupt = 460;

        /// <summary>
        /// Replication Waiting - 461
        /// </summary>
        public static int ReplicationWaiting = 461;

        /// <summary>
        /// Replication Failed - 463
        /// </summary>
        public static int ReplicationFailed = 463;

        /// <summary>
        /// Archiving Deamon - 500
        /// </summary>
        public static int ArchivingDeamon = 500;

        /// <summary>
        /// Archiving Scan - 501
        /// </summary>
        public static int ArchivingScan = 501;

        /// <summary>
        /// Archiving Routing - 502
        /// </summary>
        public static int ArchivingRouting = 502;

        /// <summary>
        /// Archiving Start - 503
        /// </summary>
        public static int ArchivingStart = 503;

        /// <summary>
        /// Archiving Streamer - 504
        /// </summary>
        public static int ArchivingStreamer = 504;

        /// <summary>
        /// Archiving Run - 505
        /// </summary>
        public static int ArchivingRun = 505;

        /// <summary>
        /// Archiving Suspend - 506
        /// </summary>
        public static int ArchivingSuspend = 506;

        /// <summary>
        /// Archiving Kill - 507
        /// </summary>
        public static int ArchivingKill = 507;

        /// <summary>
        /// Archiving Resume - 508
        /// </summary>
        public static int ArchivingResume = 508;

        /// <summary>
        /// Archiving Complete - 509
        /// </summary>
        public static int ArchivingComplete = 509;

        /// <summary>
        /// Archiving Interrupt - 510
        /// </summary>
        public static int ArchivingInterrupt = 510;

        /// <summary>
        /// Archiving Waiting - 511
        /// </summary>
        public static int ArchivingWaiting = 511;

        /// <summary>
        /// Archiving Stopped - 512
        /// </summary>
        public static int ArchivingStopped = 512;

        /// <summary>
        /// Archiving Failed - 513
        /// </summary>
        public static int ArchivingFailed = 513;

        /// <summary>
        /// Restore Deamon - 600
        /// </summary>
        public static int RestoreDeamon = 600;

        /// <summary>
        /// Restore Start - 601
        /// </summary>
        public static int RestoreStart = 601;

        /// <summary>
        /// Restore Stream - 602
        /// </summary>
        public static int RestoreStream = 602;

        /// <summary>
        /// Restore Run - 603
        /// </summary>
        public static int RestoreRun = 603;

        /// <summary>
        /// Restore Suspend - 604
        /// </summary>
        public static int RestoreSuspend = 604;

        /// <summary>
        /// Restore Kill - 605
        /// </summary>
        public static int RestoreKill = 605;

        /// <summary>
        /// Restore Resume - 606
        /// </summary>
        public static int RestoreResume = 606;

        /// <summary>
        /// Restore Complete - 607
        /// </summary>
        public static int RestoreComplete = 607;

        /// <summary>
        /// Restore Interrupt - 608
        /// </summary>
        public static int RestoreInterrupt = 608;

        /// <summary>
        /// Restore Waiting - 609
        /// </summary>
        public static int RestoreWaiting = 609;

        /// <summary>
        /// Restore Stopped - 610
        /// </summary>
        public static int RestoreStopped = 610;

        /// <summary>
        /// Restore Failed - 611
        /// </summary>
        public static int RestoreFailed = 611;

        /// <summary>
        /// Backup Pruning - 700
        /// </summary>
        public static int BackupPruning = 700;

        /// <summary>
        /// Archiving Pruning - 701
        /// </summary>
        public static int ArchivingPruning = 701;

        /// <summary>
        /// History Pruning - 702
        /// </summary>
        public static int HistoryPruning = 702;

        /// <summary>
        /// Volume Prune - 703
        /// </summary>
        public static int VolumePrune = 703;

        /// <summary>
        /// Object Pruning - 704
        /// </summary>
        public static int ObjectPruning = 704;

        /// <summary>
        /// System Report - 800
        /// </summary>
        public static int SystemReport = 800;

        /// <summary>
        /// Task Report - 801
        /// </summary>
        public static int TaskReport = 801;

        /// <summary>
        /// Media Report - 802
        /// </summary>
        public static int MediaReport = 802;

        /// <summary>
        /// User Report - 803
        /// </summary>
        public static int UserReport = 803;

        /// <summary>
        /// ER Backup Start - 900
        /// </summary>
        public static int ERBackupStart = 900;

        /// <summary>
        /// ER Backup Run - 901
        /// </summary>
        public static int ERBackupRun = 901;

        /// <summary>
        /// ER Backup Complete - 902
        /// </summary>
        public static int ERBackupComplete = 902;

        /// <summary>
        /// ER Backup Failure - 903
        /// </summary>
        public static int ERBackupFailure = 903;

        /// <summary>
        /// Event - 1000
        /// </summary>
        public static int Event = 1000;

        /// <summary>
        /// Alert - 1100
        /// </summary>
        public static int Alert = 1100;

        /// <summary>
        /// Logging - 1200
        /// </summary>
        public static int Logging = 1200;

        /// <summary>
        /// Install - 1300
        /// </summary>
        public static int Install = 1300;

        /// <summary>
        /// Upgrade - 1400
        /// </summary>
        public static int Upgrade = 1400;

        /// <summary>
        /// License - 1500
        /// </summary>
        public static int License = 1500;

        /// <summary>
        /// User Console - 1600
        /// </summary>
        public static int UserConsole = 1600;
    }
}
