/*
 * Names the message ids and result codes used between this program and the data agent, as
 * compile-time constants with no state and no methods. RSMessage.MessageType and
 * RSMessageDef.eMessage are ushort-valued and take their values from RSMessageID, so a ushort id
 * read from a message can be cast to MessageType or compared with an eMessage constant directly.
 * RSMessage.messageExceptionCode and RSMessageDef.eEvent hold int result codes written as literal
 * numbers. Nothing needs to be called or set up first; what has to stay in step is the set of
 * RSMessageID constants these values are copied from when compiled.
 */
using System;

namespace TaldeDor {
    public partial class RSMessage {
        // Failures of the connection itself, reported where an error code is expected (values from RSC_errorcode).
        public enum messageExceptionCode {
            /// <summary>
            /// These are literal numbers, not references to RSC_errorcode, so nothing at compile
            /// time keeps them equal to it. No member is 0, so default(messageExceptionCode), and
            /// an unset field of this type, has no name.
            /// </summary>
            MESSAGE_CONNECTION_DROP = 302,
            /// <summary>
            /// 303 is also RSMessageDef.eEvent.EVENT_E_SOCKET_EXCEPTION, so (int)CLIENT_EXCEPTION
            /// compares equal to that code.
            /// </summary>
            CLIENT_EXCEPTION = 303,
            DATAAGENT_ADDRESS_NULL = 2189
        }

        /// <summary>
        /// Every initializer is an RSMessageID constant, which must be a compile-time constant
        /// between 0 and 65535 for this ushort enum to compile. Casting a received id that is not
        /// listed here gives a value with no name rather than an exception; Enum.IsDefined tells
        /// the two apart.
        /// </summary>
        public enum MessageType : ushort {
            RS_MSG_TASK_IMPORT_DATA_LOCAL = RSMessageID.cmd_console_dataserver_local_data_import,
            RS_MSG_TASK_GET_LIST = RSMessageID.cmd_console_task_list_get,
            RS_MSG_TASK_HISTORY_GET_LIST = RSMessageID.cmd_console_task_history_list_get,
            /// <summary>
            /// Suspend, resume and kill take the xcmd_console_ ids; an id sent under another
            /// RSMessageID constant for the same action matches these members only if its value
            /// happens to be the same.
            /// </summary>
            RS_MSG_TASK_SUSPEND = RSMessageID.xcmd_console_task_suspend,
            RS_MSG_TASK_RESUME = RSMessageID.xcmd_console_task_resume,
            RS_MSG_TASK_KILL = RSMessageID.xcmd_console_task_kill,
            RS_MSG_TASK_HISTORY_CONTENT_GET_LIST = RSMessageID.cmd_console_task_object_history_list_get,
            RS_MSG_TASK_OBJECT_DETAIL_GET = RSMessageID.cmd_console_dataset_task_details_get
        }
    }

    /// <summary>The data agent's names for the message ids of RSMessageID, and its event (result) codes.</summary>
    public sealed class RSMessageDef {
        /// <summary>
        /// Being const, these values are copied into each caller when that caller is compiled, so
        /// after an RSMessageID constant changes, code built against the old value keeps it until
        /// rebuilt. Each value must also fit in a ushort.
        /// </summary>
        public static class eMessage {
            /// <summary>
            /// The only value in this class not taken from RSMessageID.
            /// </summary>
            public const ushort NULL_MESSAGE = 0;
            public const ushort EVENT_C_ACK = RSMessageID.cmd_generic_ack;
            public const ushort EVENT_C_AGENTROUTING_LIST_GET = RSMessageID.cmd_console_dataagentrouting_list_get;
            public const ushort EVENT_C_AGENTROUTING_UPDATE = RSMessageID.cmd_console_dataagentrouting_update;
            public const ushort EVENT_C_AGENTROUTING_UPDATE_BY_DATASERVER = RSMessageID.cmd_console_dataagentrouting_by_dataserver_update;
            public const ushort EVENT_C_AGENTTYPE_LIST_GET = RSMessageID.cmd_console_agenttype_list_get;
            public const ushort EVENT_C_AGENT_ATTACH = RSMessageID.cmd_console_dataagent_attach;
            public const ushort EVENT_C_AGENT_DETACH = RSMessageID.cmd_console_dataagent_detach;
            public const ushort EVENT_C_AGENT_DISABLE = RSMessageID.cmd_console_dataagent_disable;
            public const ushort EVENT_C_AGENT_ENABLE = RSMessageID.cmd_console_dataagent_enable;
            public const ushort EVENT_C_AGENT_FILE_LIST_GET = RSMessageID.cmd_console_dataagent_file_list_get;
            public const ushort EVENT_C_AGENT_INSTALL = RSMessageID.cmd_console_dataagent_agent_install;
            public const ushort EVENT_C_AGENT_LIST_GET = RSMessageID.cmd_console_dataagent_list_get;
            /// <summary>
            /// Uses the console id cmd_console_dataagent_logs_download, unlike
            /// EVENT_C_LOGS_DOWNLOAD, which shares cmd_dataagent_logs_download with
            /// EVENT_V_AGENT_LOGS_DOWNLOAD.
            /// </summary>
            public const ushort EVENT_C_AGENT_LOGS_DOWNLOAD = RSMessageID.cmd_console_dataagent_logs_download;
            public const ushort EVENT_C_AGENT_LOG_DOWNLOAD = RSMessageID.cmd_dataagent_log_download;
            public const ushort EVENT_C_AGENT_LOG_LIST_GET = RSMessageID.cmd_console_dataagent_log_list_get;
            public const ushort EVENT_C_AGENT_PROPERTY_GET = RSMessageID.cmd_console_property_get;
            public const ushort EVENT_C_AGENT_PROPERTY_UPDATE = RSMessageID.cmd_console_property_update;
            public const ushort EVENT_C_AGENT_SERVICE_RESTART = RSMessageID.cmd_console_dataagent_service_restart;
            public const ushort EVENT_C_AGENT_UNINSTALL = RSMessageID.cmd_console_dataagent_uninstall;
            public const ushort EVENT_C_AGENT_UPDATE = RSMessageID.cmd_console_dataagent_update;
            public const ushort EVENT_C_LOCALBACKUP_MOUNT = RSMessageID.cmd_console_dataset_localbackup_mount;
            public const ushort EVENT_C_LOCALBACKUP_UNMOUNT = RSMessageID.cmd_console_dataset_localbackup_unmount;
            /// <summary>
            /// Same value as EVENT_V_AGENT_LOGS_DOWNLOAD, just as EVENT_C_AGENT_LOG_DOWNLOAD equals
            /// EVENT_V_AGENT_LOG_DOWNLOAD. A switch can use only one name of each pair as a case
            /// label, since duplicate case values do not compile, and such a value cannot be mapped
            /// back to a single name.
            /// </summary>
            public const ushort EVENT_C_LOGS_DOWNLOAD = RSMessageID.cmd_dataagent_logs_download;
            /// <summary>
            /// The EVENT_V_ names mix systray ids (local and online backup, the restores, the file
            /// move) with console dataagent ids, so the prefix does not tell which kind of message
            /// is sent.
            /// </summary>
            public const ushort EVENT_V_AGENT_BACKUP_LOCAL = RSMessageID.cmd_systray_dataset_local_backup;
            public const ushort EVENT_V_AGENT_BACKUP_ONLINE = RSMessageID.cmd_systray_dataset_online_backup;
            public const ushort EVENT_V_AGENT_BMRCONTENT_CHECK = RSMessageID.cmd_console_dataagent_bmrcontent_check;
            public const ushort EVENT_V_AGENT_BROWSE_ALIYUN_BUCKET = RSMessageID.cmd_console_dataagent_aliyun_bucket_browse;
            public const ushort EVENT_V_AGENT_BROWSE_AMAZON_S3_BUCKET = RSMessageID.cmd_console_dataagent_amazons3_bucket_browse;
            public const ushort EVENT_V_AGENT_BROWSE_FTP_SERVER_BUCKET = RSMessageID.cmd_console_dataagent_ftpserver_bucket_browse;
            public const ushort EVENT_V_AGENT_BROWSE_LOCAL_BACKUP = RSMessageID.cmd_console_dataset_localbackup_browse;
            public const ushort EVENT_V_AGENT_BROWSE_WINDOWS_AZURE_CONTAINER = RSMessageID.cmd_console_dataagent_windowsazure_container_browse;
            public const ushort EVENT_V_AGENT_EXCB_CONTENT_CHECK = RSMessageID.cmd_console_dataagent_exmbcontent_check;
            public const ushort EVENT_V_AGENT_EXCONTENT_CHECK = RSMessageID.cmd_console_dataagent_excontent_check;
            public const ushort EVENT_V_AGENT_FS_MOVE = RSMessageID.cmd_systray_dataagent_files_move;
            public const ushort EVENT_V_AGENT_GET_ALIYUN_BUCKETS = RSMessageID.cmd_console_dataagent_aliyun_bucket_query;
            public const ushort EVENT_V_AGENT_GET_ALIYUN_PROPERTY = RSMessageID.cmd_console_dataagent_aliyun_property_get;
            public const ushort EVENT_V_AGENT_GET_AMAZON_S3_BUCKETS = RSMessageID.cmd_console_dataagent_amazons3_bucket_query;
            public const ushort EVENT_V_AGENT_GET_AMAZON_S3_PROPERTY = RSMessageID.cmd_console_dataagent_amazons3_property_get;
            public const ushort EVENT_V_AGENT_GET_FTP_SERVER_BUCKETS = RSMessageID.cmd_console_dataagent_ftpserver_bucket_query;
            public const ushort EVENT_V_AGENT_GET_FTP_SERVER_PROPERTY = RSMessageID.cmd_console_dataagent_ftpserver_property_get;
            public const ushort EVENT_V_AGENT_GET_LOCAL_BACKUPS = RSMessageID.cmd_console_dataagent_localbackup_get;
            public const ushort EVENT_V_AGENT_GET_WINDOWS_AZURE_CONTAINERS = RSMessageID.cmd_console_dataagent_windowsazure_container_query;
            public const ushort EVENT_V_AGENT_GET_WINDOWS_AZURE_PROPERTY = RSMessageID.cmd_console_dataagent_windowsazure_property_get;
            /// <summary>
            /// REQUEST_V_AGENT_LICENSE_APPLY below is set from data_console_license_update, a
            /// different RSMessageID constant from this one.
            /// </summary>
            public const ushort EVENT_V_AGENT_LICENSE_APPLY = RSMessageID.cmd_license_update;
            public const ushort EVENT_V_AGENT_LOGS_DOWNLOAD = RSMessageID.cmd_dataagent_logs_download;
            public const ushort EVENT_V_AGENT_LOG_DOWNLOAD = RSMessageID.cmd_dataagent_log_download;
            public const ushort EVENT_V_AGENT_MYCONTENT_CHECK = RSMessageID.cmd_console_dataagent_dbcontent_mysql_check;
            public const ushort EVENT_V_AGENT_MYSQLDATABASES_CHECK = RSMessageID.cmd_console_dataagent_mysqldatabase_list_get;
            public const ushort EVENT_V_AGENT_ORACONTENT_CHECK = RSMessageID.cmd_console_dataagent_dbcontent_oracle_check;
            public const ushort EVENT_V_AGENT_PURGE_INDEX = RSMessageID.cmd_console_dataagent_index_remove;
            public const ushort EVENT_V_AGENT_RESTORE_ALIYUN = RSMessageID.cmd_systray_dataset_restore_from_aliyun;
            public const ushort EVENT_V_AGENT_RESTORE_AMAZON_S3 = RSMessageID.cmd_systray_dataset_restore_from_amazons3;
            public const ushort EVENT_V_AGENT_RESTORE_FTP_SERVER = RSMessageID.cmd_systray_dataset_restore_from_ftpserver;
            public const ushort EVENT_V_AGENT_RESTORE_LOCAL = RSMessageID.cmd_systray_dataset_restore_from_local;
            public const ushort EVENT_V_AGENT_RESTORE_WINDOWS_AZURE = RSMessageID.cmd_systray_dataset_restore_from_windowsazure;
            public const ushort EVENT_V_AGENT_RETENTIONPOLICY_UPDATE = RSMessageID.cmd_console_dataagent_retention_update;
            public const ushort EVENT_V_AGENT_SHUTDOWN = RSMessageID.cmd_console_dataagent_shutdown;
            public const ushort EVENT_V_AGENT_SQLCONTENT_CHECK = RSMessageID.cmd_console_dataagent_dbcontent_check;
            public const ushort EVENT_V_AGENT_SQLDATABASES_CHECK = RSMessageID.cmd_console_dataagent_dbdatabase_list_get;
            public const ushort EVENT_V_AGENT_SQLINSTANCE_CHECK = RSMessageID.cmd_console_dataagent_dbinstance_list_get;
            public const ushort EVENT_V_AGENT_SYSTEMSTATE_CHECK = RSMessageID.cmd_console_dataagent_syscontent_check;
            public const ushort EVENT_V_AGENT_UPDATE_ALIYUN_PROPERTY = RSMessageID.cmd_console_dataagent_aliyun_property_update;
            public const ushort EVENT_V_AGENT_UPDATE_AMAZON_S3_PROPERTY = RSMessageID.cmd_console_dataagent_amazons3_property_update;
            public const ushort EVENT_V_AGENT_UPDATE_FTP_PROPERTY = RSMessageID.cmd_console_dataagent_ftpserver_property_update;
            public const ushort EVENT_V_AGENT_UPDATE_WINDOWS_AZURE_PROPERTY = RSMessageID.cmd_console_dataagent_windowsazure_property_update;
            public const ushort REQUEST_V_AGENT_LICENSE_APPLY = RSMessageID.data_console_license_update;
        }

        /// <summary>
        /// Plain int codes: a result field never set reads 0 and so equals EVENT_E_SUCCESS. Any
        /// nonzero value differs from success, but only 1 is EVENT_E_FAILURE, so testing against
        /// EVENT_E_FAILURE alone misses a code such as 303.
        /// </summary>
        public static class eEvent {
            public const int EVENT_E_SUCCESS = 0;
            public const int EVENT_E_FAILURE = 1;
            public const int EVENT_E_SOCKET_EXCEPTION = 303;
        }
    }
}
