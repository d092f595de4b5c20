using BelriVan;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>
    /// Values that a backup schedule and its task carry, valued as RSDataAgentConsoleMain.BackupSchedule.cs writes them.
    /// </summary>
    public class RSSchedConstants
    {
        /// <summary>
        /// Taken from RSC_tasktype so the number written into a schedule's type_flag stays equal to
        /// the task type it starts.
        /// </summary>
        public enum RSC_SCHED_TYPE { SCHED_TYPE_BACKUP = RSC_tasktype.Backup }
        public enum RSC_PRIORITY { PRIORITY_NORMAL = 100 }
        public enum RSC_RETENTIONTYPE { RTT_COUNT = 1 }
        public enum RSC_YESNO { NO = 0, YES = 1 }
        public enum RSC_BACKUPTYPE { LOCAL_BACKUP = 1 }
        /// <summary>
        /// Mirrors RX_sched_param.PARAM_TYPE, so casting either enum to int gives the same number.
        /// </summary>
        public enum RSC_PARAM_TYPE { INT_TYPE = RX_sched_param.PARAM_TYPE.INT, STRING_TYPE = RX_sched_param.PARAM_TYPE.STRING }
        public enum RSC_REPLICATYPE { RTT_NETWORKSHARE = 1, RTT_DELETE_ORIGINALDISK = 2 }

        public enum RSC_TASK_BACKUP_FLAG
        {
            /// <summary>
            /// Each flag takes its value from RSC_backuptype, so a task flag and a backup type
            /// compare equal as ints.
            /// </summary>
            TASK_FLAG_FULL = RSC_backuptype.Full,
            TASK_FLAG_INCR = RSC_backuptype.Incremental,
            TASK_FLAG_DIFF = RSC_backuptype.Differential,
            TASK_FLAG_FILE_LEVEL = RSC_backuptype.FileLevel
        }
    }

    /// <summary>Replication sites, as the cloudtype parameter carries them.</summary>
    public enum RSC_BACKUPFILTERS
    {
        /// <summary>
        /// Each value is a single bit (1, 2, 4, 8), so a sum names one set of sites, e.g. 9 is
        /// Amazon with FTP.
        /// </summary>
        CLOUD_TYPE_AMAZON = 1,
        CLOUD_TYPE_WINDOWSAZURE = 2,
        CLOUD_TYPE_ALIYUN = 4,
        CLOUD_SERVER_FTP = 8
    }
}
