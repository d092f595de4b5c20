using System;
using System.Linq;

namespace BelriVan
{
    /// <summary>
    /// Define Event Codes.
    /// </summary>
    #region Service Event Codes
    public class RSC_eventcode
    {
        #region Common
        /// <summary>
        ///  Event Parameter Delimitor 
        /// </summary>
        public const char EVENT_PARAM_DELIMITOR = '|';

        #endregion

        #region STORAGE TASK EVENT CODES    
        /// <summary>
        /// Task Started - 101
        /// </summary>
        public const int task_started = 101; public const int task_resumed = 102; public const int task_suspended = 103; public const int task_killed = 104; public const int task_in_waiting = 105; public const int task_stopped = 106; public const int task_completed = 107;
        /// <summary>
        /// Task Failed - 108
        /// </summary>
        public const int task_failed = 108;
        /// <summary>
        /// Task Interrupted - 109
        /// </summary>
        public const int task_interrupted = 109;
        /// <summary>
        /// Task Fail to Create DataAgent Object - 110
        /// </summary>
        public const int task_fail_to_create_dataagent = 110;
        #endregion

        #region LICENSE EVENT CODES
        /// <summary>
        /// License Failed to Load - 402
        /// </summary>
        public const int license_fail_to_load = 402; public const int license_expired = 403; public const int license_server_exceeded = 404; public const int license_client_exceeded = 405; public const int license_device_exceeded = 406; public const int license_agent_exceeded = 407; public const int license_agenttype_not_supported = 408; public const int license_invalid_key = 409; public const int license_invalid_file = 410; public const int license_license_too_early = 411; public const int license_ftindexing_not_supported = 412; public const int license_cannot_update_to_trial_license = 413; public const int license_ftindexing_exceeded = 414; public const int license_dataserver_ip_not_allowed = 415; public const int license_dataserver_os_not_match = 416; public const int license_dataserver_cpu_exceeded = 417; public const int license_user_exceeded = 418; public const int license_cloud_not_licensed = 419; public const int license_updated = 420;
        #endregion

        #region DEVICE EVENT CODES
        /// <summary>
        /// Device Failed to Attach - 501
        /// </summary>
        public const int device_fail_to_attach = 501;
        /// <summary>
        /// Device Attached - 502
        /// </summary>
        public const int device_attached = 502;
        /// <summary>
        /// Device Failed to Detach - 503
        /// </summary>
        public const int device_fail_to_detach = 503;
        /// <summary>
        /// Device Detached - 504
        /// </summary>
        public const int device_detached = 504; public const int device_fail_to_access_mountpath = 526;
        #endregion

        #region SERVER EVENT CODES
        /// <summary>
        /// Server Failed to Detach - 600
        /// </summary>
        public const int server_fail_to_detach = 600;
        /// <summary>
        /// Server Failed to Attach - 601
        /// </summary>
        public const int server_fail_to_attach = 601;
        /// <summary>
        /// Server Failed to Start in Detached Mode - 602
        /// </summary>
        public const int server_fail_to_start_detached = 602;
        /// <summary>
        /// Server Failed to Start Deamon - 603
        /// </summary>
        public const int server_fail_to_start_deamon = 603;
        /// <summary>
        /// Server Failed to Turn Online - 604
        /// </summary>
        public const int server_fail_to_turn_online = 604;
        /// <summary>
        /// Server Failed to Turn Client Routing Online - 605
        /// </summary>
        public const int server_fail_to_turn_client_routing_online = 605;
        /// <summary>
        /// Server Failed to Start Scheduler - 606
        /// </summary>
        public const int server_fail_to_start_scheduler = 606;
        /// <summary>
        /// Server Failed to Start Sync - 607
        /// </summary>
        public const int server_fail_to_start_sync = 607;
        /// <summary>
        /// Server Failed to Start Task Monitor - 608
        /// </summary>
        public const int server_fail_to_start_task_monitor = 608;
        /// <summary>
        /// Server Failed to Start Device Monitor - 609
        /// </summary>
        public const int server_fail_to_start_device_monitor = 609;
        /// <summary>
        /// Server Detached By User - 610
        /// </summary>
        public const int server_detach_by_user = 610;
        /// <summary>
        /// Server Attached By User - 611
        /// </summary>
        public const int server_attach_by_user = 611;
        /// <summary>
        /// Server Stopped By User - 612
        /// </summary>
        public const int server_stopped_by_user = 612;
        /// <summary>
        /// Server Turned Online - 616
        /// </summary>
        public const int server_turn_online = 616;
        /// <summary>
        /// Server Turned Offline - 617
        /// </summary>
        public const int server_turn_offline = 617;
        /// <summary>
        /// Server Running in Distributed Mode - 621
        /// </summary>
        public const int server_run_in_distributed_mode = 621;
        /// <summary>
        /// Server Running in Shared Mode - 622
        /// </summary>
        public const int server_run_in_shared_mode = 622;
        /// <summary>
        /// Server Detach by License failures - 623
        /// </summary>
        public const int server_detach_license_failure = 623;
        /// <summary>
        /// Server Backup Disabled by License failures - 624
        /// </summary>
        public const int server_backup_disabled = 624;
        /// <summary>
        /// Server fail to register to vault  - 636
        /// </summary>
        public const int server_fail_to_register_cloud = 636;
        /// <summary>
        /// Server fail to un-register from vault  - 637
        /// </summary>
        public const int server_fail_to_unregister_cloud = 637;
        /// <summary>
        /// Server fail to connect to vault - 638
        /// </summary>
        public const int server_fail_to_connect_cloud = 638;
        /// <summary>
        /// Server registered to vault  - 639
        /// </summary>
        public const int server_register_to_cloud = 639;
        /// <summary>
        /// Server un-registered from vault  - 640
        /// </summary>
        public const int server_unregister_from_cloud = 640;
        /// <summary>
        /// Server fail to import data  - 641
        /// </summary>
        public const int server_fail_to_import_data = 641;
        /// <summary>
        /// Server imported data  - 642
        /// </summary>
        public const int server_import_data = 642;
        /// <summary>
        /// Server starts importing data  - 643
        /// </summary>
        public const int server_import_data_start = 643;
        #endregion

        #region SERVER AGENT EVENT CODES
        /// <summary>
        /// DataAgent marked as detached - 3000
        /// </summary>
        public const int dataagent_marked_detached = 3000;
        /// <summary>
        ///  DataAgent marked as attached - 3001
        /// </summary>
        public const int dataagent_marked_attached = 3001;
        /// <summary>
        ///  DataAgent turn into online - 3002
        /// </summary>
        public const int dataagent_turn_online = 3002;
        /// <summary>
        ///  DataAgent turn into offline - 3003
        /// </summary>
        public const int dataagent_turn_offline = 3003;
        /// <summary>
        /// Server Fail to Attach DataAgent - 3004
        /// </summary>
        public const int dataagent_fail_to_attach = 3004;
        /// <summary>
        /// Server Fail to Detach DataAgent - 3005
        /// </summary>
        public const int dataagent_fail_to_detach = 3005;
        /// <summary>
        /// Server Fail to Start DataAgent - 3006
        /// </summary>
        public const int dataagent_fail_to_start = 3006;
        /// <summary>
        /// Server completed restoring the index data stored in cloud to this DataAgent - 3007.
        /// </summary>
        public const int dataset_index_restore_complete = 3007;
        /// <summary>
        /// Server Failed to restore the index data stored in cloud to this DataAgent - 3008.
        /// </summary>
        public const int dataset_index_restore_fail = 3008;
        /// <summary>
        /// Server starts restoring the index data stored in cloud to this DataAgent - 3009.
        /// </summary>
        public const int dataset_index_restore_start = 3009;
        /// <summary>
        /// DataAgent is in restore mode - 3010
        /// </summary>
        public const int dataagent_restore_from_local_started = 3010;
        /// <summary>
        /// DataAgent restore data from localbackup finished - 3011
        /// </summary>
        public const int dataagent_restore_from_local_completed = 3011;
        /// <summary>
        /// DataAgent restore data from localbackup stopped - 3012
        /// </summary>
        public const int dataagent_restore_from_local_failed = 3012;
        /// <summary>
        /// backup data for a DataAgent exceeded backup data quota - 3013
        /// </summary>
        public const int dataagent_dataquota_exceeded = 3013;
        #endregion

        #region MISCELLANEOUS
        /// <summary>
        /// Message Not Supported - 999001
        /// </summary>
        public const int message_not_supported = 999001;
        #endregion
    }
    #endregion
}
