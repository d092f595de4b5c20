using System;
using System.Linq;

namespace BelriVan
{
    #region RSServer

    /// <summary>
    /// Datatype of RSC_Platform
    /// </summary>
    public enum RSC_platform
    {
        /// <summary>
        /// Each platform is a distinct power of two (1, 2, 4, 8, 16), so several can be held in one
        /// value; for example DataServer | Cloud = 5. The enum has no Flags attribute, so ToString
        /// on 5 returns "5" rather than member names.
        /// </summary>
        DataServer = 1,
        DataAgent = 2,
        Cloud = 4,
        FTIndexer = 8,
        /// <summary>
        /// Explorer is 16. All five platforms together give 31.
        /// </summary>
        Explorer = 16
    }

    /// <summary>
    /// Datatype of clouidmode 
    /// </summary>
    public enum RSC_cloudmode
    {
        /// <summary>
        /// Central is 0, so it is also the value of default(RSC_cloudmode) and of any field of this
        /// type that was never assigned.
        /// </summary>
        Central = 0,
        /// <summary>
        /// Distributed takes 1 implicitly from the member above it.
        /// </summary>
        Distributed,
    }
    /// <summary>
    /// Datatype of mountpath connection
    /// </summary>
    public enum RSC_mountpathconnection
    {
        /// <summary>
        /// The values start at 1, so 0, the default of the type, names no connection kind.
        /// </summary>
        DirectAttached = 1,
        /// <summary>
        /// NetworkShared takes 2 implicitly.
        /// </summary>
        NetworkShared
    }

    /// <summary>
    /// Datatype of mountpath selection method
    /// </summary>
    public enum RSC_mountpathselection
    {
        /// <summary>
        /// Selection methods are single bits from 0x01 to 0x08, so a combination such as Random |
        /// LowestCapacity stores as 5.
        /// </summary>
        Random = 0x01,
        Specified = 0x02,
        LowestCapacity = 0x04,
        /// <summary>
        /// HighestCapacity is 0x08. All four methods together give 0x0F.
        /// </summary>
        HighestCapacity = 0x08
    }

    /// <summary>
    /// Datatype of mountpath pool
    /// </summary>
    public enum RSC_mountpathpooltype
    {
        /// <summary>
        /// The values start at 1, so 0, the default of the type, names no pool type.
        /// </summary>
        Primary = 1,
        Secondary = 0x02,
        /// <summary>
        /// Primary (1) and Secondary (2) are single bits, but DoNotUse is 3, the bitwise union of
        /// the two. A test like (value &amp; Secondary) != 0 is therefore true for DoNotUse as
        /// well, so pool types must be compared as whole values with ==.
        /// </summary>
        DoNotUse = 0x03
    }

    /// <summary>
    /// Datatype of task type
    /// </summary>
    public enum RSC_tasktype
    {
        /// <summary>
        /// The three negative members lie outside the flag bits and, in two's complement, have most
        /// bits set. IndexPrune is -3, and -3 &amp; Backup (1) = 1, so a bitwise test reports
        /// IndexPrune as a backup. Compare negative members with == only.
        /// </summary>
        IndexPrune = -3,
        /// <summary>
        /// DataAgentRestore is -2, so -2 &amp; Backup (1) = 0 but -2 &amp; Archiving (2) = 2. It
        /// matches every flag except Backup.
        /// </summary>
        DataAgentRestore = -2,
        /// <summary>
        /// IndexRestore is -1, which has every bit set, so (value &amp; anyFlag) != 0 is always
        /// true for it; for example -1 &amp; Restore (4) = 4.
        /// </summary>
        IndexRestore = -1,
        /// <summary>
        /// All is 0, so (value &amp; All) is always 0. All can only be recognised with ==.
        /// </summary>
        All = 0x00,
        /// <summary>
        /// From Backup on, the members are single bits from 0x01 up to 0x800, so several task types
        /// can be combined; for example Backup | Restore = 5.
        /// </summary>
        Backup = 0x01,
        Archiving = 0x02,
        /// <summary>
        /// Restore is 0x04 here, but 0x04 is Migration in RSC_agentcapability. Casting a value
        /// between the two enums changes its meaning.
        /// </summary>
        Restore = 0x04,
        /// <summary>
        /// Migration is 0x08 here and 0x04 in RSC_agentcapability. For example,
        /// (RSC_agentcapability)RSC_tasktype.Migration reads as Replication.
        /// </summary>
        Migration = 0x08,
        /// <summary>
        /// Replication is 0x10 here and 0x08 in RSC_agentcapability. 0x10 names no member of that
        /// enum.
        /// </summary>
        Replication = 0x10,
        Pruning = 0x20,
        UserManagement = 0x40,
        Report = 0x80,
        License = 0x100,
        FullTextIndexing = 0x200,
        Monitor = 0x400,
        /// <summary>
        /// DataImport has no counterpart in RSC_role_rights, so casting 0x800 to that enum yields
        /// an unnamed value.
        /// </summary>
        DataImport = 0x800
    }

    /// <summary>
    /// Datatype of agent capability
    /// </summary>
    public enum RSC_agentcapability
    {
        /// <summary>
        /// None is 0, the empty set of capabilities. (value &amp; None) is always 0, so test for
        /// None with ==.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Backup (0x01) and Archiving (0x02) have the same values as in RSC_tasktype, but
        /// Migration and Replication below do not.
        /// </summary>
        Backup = 0x01,
        Archiving = 0x02,
        /// <summary>
        /// Migration is 0x04 here, which RSC_tasktype uses for Restore.
        /// </summary>
        Migration = 0x04,
        /// <summary>
        /// Replication is 0x08 here, which RSC_tasktype uses for Migration. All four capabilities
        /// together give 0x0F.
        /// </summary>
        Replication = 0x08
    }

    /// <summary>
    /// Datatype of backup type
    /// </summary>
    public enum RSC_backuptype
    {
        /// <summary>
        /// Backup types are single bits, so Full | Incremental stores as 3. 0 names no member.
        /// </summary>
        Full = 0x01,
        Incremental = 0x02,
        Differential = 0x04,
        Log = 0x08,
        /// <summary>
        /// FileLevel is 0x10. All five types together give 0x1F.
        /// </summary>
        FileLevel = 0x10
    }

    /// <summary>
    /// Datatype of task state
    /// </summary>
    public enum RSC_taskstate
    {
        /// <summary>
        /// NotSpecified is -1, which has every bit set, so a bitwise test finds every state in it;
        /// for example -1 &amp; Completed (0x20) = 0x20. Test for it with == only.
        /// </summary>
        NotSpecified = -0x01,
        /// <summary>
        /// Starting is 0, which is also default(RSC_taskstate). (value &amp; Starting) is always 0,
        /// so Starting can only be detected with ==.
        /// </summary>
        Starting = 0x00,
        /// <summary>
        /// From Running on, states are single bits from 0x01 up to 0x2000, so a mask can hold
        /// several states.
        /// </summary>
        Running = 0x01,
        Waiting = 0x02,
        Suspended = 0x04,
        Interrupted = 0x08,
        Killed = 0x10,
        /// <summary>
        /// Completed is 0x20. A mask of the finished states Completed | Failed | Stopped is 0xE0.
        /// </summary>
        Completed = 0x20,
        Failed = 0x40,
        Stopped = 0x80,
        Resumed = 0x100,
        Suspending = 0x200,
        Resuming = 0x400,
        Stopping = 0x800,
        Scanning = 0x1000,
        /// <summary>
        /// Assembling is 0x2000 (8192), the highest state bit. All fourteen bit states together
        /// give 0x3FFF.
        /// </summary>
        Assembling = 0x2000
    }

    /// <summary>
    /// Datatype of schedule type
    /// </summary>
    public enum RSC_schedtype
    {
        /// <summary>
        /// Members take 0 to 7 in declaration order: One_Time 1, Hourly 2, Daily 3, Weekly 4,
        /// Monthly 5, Yearly 6, OnDemand 7. They are not bits; Daily (3) equals One_Time | Hourly.
        /// Inserting a member above another renumbers every member after it.
        /// </summary>
        NotSpecicified = 0,
        One_Time,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly,
        /// <summary>
        /// OnDemand takes 7 implicitly. Appending a new member after it keeps all existing numbers.
        /// </summary>
        OnDemand
    }

    /// <summary>
    /// Datatype of event severity
    /// </summary>
    public enum RSC_severity
    {
        /// <summary>
        /// Values rise in declaration order: All 0, Verbose 1, Info 2, Warning 3, Error 4, Critical
        /// 5. A numeric comparison such as severity &gt;= Warning therefore selects Warning, Error
        /// and Critical. Inserting a member would renumber those below it.
        /// </summary>
        All = 0,
        Verbose,
        Info,
        Warning,
        Error,
        /// <summary>
        /// Critical takes 5 implicitly and is the highest severity.
        /// </summary>
        Critical
    }

    /// <summary>
    /// Datatype of task phase
    /// </summary>
    public enum RSC_taskphase
    {
        /// <summary>
        /// Phases take 0 to 6 in declaration order: Init 0, Scan 1, Backup 2, Restore 3, Archiving
        /// 4, Finalize 5, Pruning 6. Init is also the default of the type.
        /// </summary>
        Init = 0,
        Scan,
        Backup,
        Restore,
        Archiving,
        Finalize,
        /// <summary>
        /// Pruning takes 6 implicitly. Inserting a phase above it shifts it.
        /// </summary>
        Pruning
    }

    /// <summary>
    /// Datatype of license edition
    /// </summary>
    public enum RSC_licenseedition
    {
        /// <summary>
        /// Editions take 1 to 8 in declaration order, from AGS_Home 1 to General_Standard 8. 0, the
        /// default of the type, names no edition, and Enum.IsDefined returns false for it.
        /// </summary>
        AGS_Home = 1,
        AGS_SMB,
        AGS_Enterprise,
        AGS_EnterprisePlus,
        AGS_Archive,
        General_Enterprise,
        General_Limited,
        /// <summary>
        /// General_Standard takes 8 implicitly from the seven members above it.
        /// </summary>
        General_Standard
    }

    /// <summary>
    /// Datatype of license type
    /// </summary>
    public enum RSC_licensetype
    {
        /// <summary>
        /// License types are single bits, so Evaluation | Commercial stores as 3. 0 names no
        /// member.
        /// </summary>
        Evaluation = 0x01,
        Commercial = 0x02,
        /// <summary>
        /// Full is 0x04. All three types together give 7.
        /// </summary>
        Full = 0x04
    }

    /// <summary>
    /// Datatype of role rights
    /// </summary>
    public enum RSC_role_rights
    {
        /// <summary>
        /// Rights are single bits whose values match RSC_tasktype from Backup (0x1) through Monitor
        /// (0x400). A rights mask can therefore be tested against a task type cast to int. For
        /// example, 0x45 (Backup, Restore, UserManagement) &amp; Restore (0x04) = 0x04. The enum
        /// has no zero member, so 0 means no rights at all.
        /// </summary>
        Backup = 0x1,
        Archiving = 0x2,
        Restore = 0x4,
        Migration = 0x8,
        Replication = 0x10,
        Pruning = 0x20,
        UserManagement = 0x40,
        Report = 0x80,
        License = 0x100,
        FullTextIndexing = 0x200,
        /// <summary>
        /// Monitor is the top right. All eleven rights together give 0x7FF (2047).
        /// RSC_tasktype.DataImport (0x800) falls outside this mask.
        /// </summary>
        Monitor = 0x400,
    }

    /// <summary>
    /// Datatype of report type
    /// </summary>
    public enum RSC_reporttype
    {
        /// <summary>
        /// Report types count up 0 to 9 and are not bits. Storage_Report (3) equals Task_Report |
        /// Event_Report, so report types must not be combined or tested with &amp;.
        /// </summary>
        All = 0x00,
        Task_Report = 0x01,
        Event_Report = 0x02,
        /// <summary>
        /// Storage_Report is 0x03, the same bit pattern as Task_Report | Event_Report.
        /// </summary>
        Storage_Report = 0x03,
        DataAgent_Report = 0x04,
        DataServer_Report = 0x05,
        User_Report = 0x06,
        User_Activity_Report = 0x07,
        DataSet_Report = 0x08,
        /// <summary>
        /// Task_Detail_Report is 9, the highest report type. A new type appended after it takes 10.
        /// </summary>
        Task_Detail_Report = 0x09
    }

    /// <summary>
    /// Datatype of report output format
    /// </summary>
    public enum RSC_report_outputformat
    {
        /// <summary>
        /// Not_Specified is 0 and therefore the default of the type. CSV and Html count up from it
        /// and are not bits.
        /// </summary>
        Not_Specified = 0x00,
        CSV = 0x01,
        Html = 0x02
    }

    /// <summary>
    /// Datatype of report delivery method
    /// </summary>
    public enum RSC_report_deliverymethod
    {
        /// <summary>
        /// Delivery methods are single bits, so Wait | Query stores as 5. 0 names no member.
        /// </summary>
        Wait = 0x01,
        Scheduled = 0x02,
        /// <summary>
        /// Query is 0x04. All three methods together give 7.
        /// </summary>
        Query = 0x04
    }


    #endregion

    #region Headers and Errors



    //Outlook related
    /// <summary>
    /// Outlook body format
    /// </summary>
    public class RSC_ol_bodyformat
    {
        /// <summary>
        /// The body is in HTML format
        /// </summary>
        public const string olFormatHTML = "olFormatHTML";
        /// <summary>
        /// The body is in plaintext format
        /// </summary>
        public const string olFormatPlain = "olFormatPlain";
        /// <summary>
        /// The body is in rich-text (RTF) format
        /// </summary>
        public const string olFormatRichText = "olFormatRichText";
        /// <summary>
        /// The body format is unknown
        /// </summary>
        public const string olFormatUnspecified = "olFormatUnspecified";
    }


    /// <summary>
    /// Specifies the message class for this Outlook item type
    /// </summary>
    public class RSC_ol_messageclass
    {
        /// <summary>
        /// Mail item
        /// </summary>
        public const string _MailItem = "_MailItem";
        /// <summary>
        /// Meeting item
        /// </summary>
        public const string _MeetingItem = "_MeetingItem";
        /// <summary>
        /// Appointment item
        /// </summary>
        public const string _AppointmentItem = "_AppointmentItem";
        /// <summary>
        /// Contact item
        /// </summary>
        public const string _ContactItem = "_ContactItem";
        /// <summary>
        /// Note item
        /// </summary>
        public const string _NoteItem = "_NoteItem";
        /// <summary>
        /// Task item
        /// </summary>
        public const string _TaskItem = "_TaskItem";
    }

    /// <summary>
    /// Specifies the Outlook item type
    /// </summary>
    public class RSC_ol_itemtype
    {
        /// <summary>
        /// Unknow
        /// </summary>
        public const int unknow = 0;
        /// <summary>
        /// Appointment
        /// </summary>
        public const int olAppointmentItem = 1;
        /// <summary>
        /// Contact
        /// </summary>
        public const int olContactItem = 2;
        /// <summary>
        /// Distribution list
        /// </summary>
        public const int olDistributionListItem = 3;
        /// <summary>
        /// Journal Item
        /// </summary>
        public const int olJournalItem = 4;
        /// <summary>
        /// Mail Item
        /// </summary>
        public const int olMailItem = 5;
        /// <summary>
        /// Note Item
        /// </summary>
        public const int olNoteItem = 6;
        /// <summary>
        /// Post Item
        /// </summary>
        public const int olPostItem = 7;
        /// <summary>
        /// Task Item
        /// </summary>
        public const int olTaskItem = 8;
    }


    /// <summary>
    /// Definition of retention name constants
    /// </summary>
    public class RSC_retentionname
    {
        /// <summary>
        /// Maintains events for 1 year.
        /// </summary>
        public static String DefaultEventByTime = "Default Event ByTime";

        /// <summary>
        /// Maintains backup task histories for 60 days
        /// </summary>
        public static String DefaultTaskHistoryByTime = "Default Task History ByTime";

        /// <summary>
        /// Maintains report histories for 60 days
        /// </summary>
        public static String DefaultReportHistoryByTime = "Default Report History ByTime";

        /// <summary>
        ///  Maintains user activities for 1 year.
        /// </summary>
        public static String DefaultUserActivityByTime = "Default User Activity ByTime";

        /// <summary>
        /// Maintains retention data for 1 year.
        /// </summary>
        public static String DefaultDataSetRetentionByTime = "Default DataSet Retention ByTime";

        /// <summary>
        /// Do nothing for 1 year.
        /// </summary>
        public static String DefaultDataSetArchiveByTime = "Default DataSet Archive ByTime";

        /// <summary>
        /// Maintains recoverable versions for 1 month.
        /// </summary>
        public static String DefaultDataSetBackupByCycle = "Default DataSet Backup ByCycle";

        /// <summary>
        /// Do nothing for 1 year.
        /// </summary>
        public static String DataSetArchiveByTime = "DataSet Archive ByTime";

        /// <summary>
        /// Maintains recoverable versions to last 3 cycles.
        /// </summary>
        public static String DataSetBackupByCycle = "DataSet Backup ByCycle";

        /// <summary>
        /// Maintains retention data for 1 year.
        /// </summary>
        public static String DataSetRetentionByTime = "DataSet Retention ByTime";

    }
    /// <summary>
    /// Definition of the reserved roles
    /// </summary>
    public class RSC_role
    {
        /// <summary>
        /// Each reserved role id is a fixed GUID in uppercase text. Guid.ToString() produces
        /// lowercase, so an ordinal string comparison against it fails; compare parsed Guid values
        /// or use a case-insensitive comparison. These are const, so the text is copied into each
        /// calling assembly when it is compiled, and a change takes effect only after those callers
        /// are rebuilt.
        /// </summary>
        public const string SystemUsersRoleId = "7AF94FF2-92DD-492D-96D0-C8AAB20806BE";
        public const string AdministratorRoleId = "EF6E807F-637E-40CD-997F-DE911F2BCB8E";
        public const string BackupOperatorRoleId = "FE789DC6-E4F4-4CCC-A3D7-D559619D232E";
        public const string RestoreOperatorRoleId = "98E4DFD2-885A-4A54-96B6-94AC7904C2D4";
        public const string ReportOperatorRoleId = "70BD0940-38A1-4E07-AC36-74296F36BE2F";
        public const string MonitorRoleId = "881A4542-CA93-4E03-8FC7-DEE42E666F41";
        public const string InstallationOperatorRoleId = "F5296FE3-AE8A-4AD0-95B7-1A4EEFD780A6";
    }

    /// <summary>
    /// Definition of the default community
    /// </summary>
    public class RSC_community
    {
        /// <summary>
        /// Returns the id of the default community
        /// </summary>
        public static string getDefaultCommunityId()
        {
            // The id is returned from a method rather than a const, so callers read it at run time
            // instead of having it copied into their assembly when compiled. The literal is
            // interned, so every call returns the same string instance; compare it by value all
            // the same.
            return "00000000-0000-0000-0000-000000000000";
        }
    }

    /// <summary>
    /// Defintion of Windows Azure properties
    /// </summary>
    public class RSC_windowsazure_properties
    {
        /// <summary>
        /// These are the names of Azure property entries, not their values. Being const, they are
        /// copied into calling assemblies when compiled.
        /// </summary>
        public const string protocol = "protocol";
        public const string accountname = "accountname";
        public const string accountkey = "accountkey";
    }

    /// <summary>
    /// Defintion of error codes
    /// </summary>
    public class RSC_errorcode
    {
        /// <summary>
        /// Success
        /// </summary>
        public const int success = 0;

        /// <summary>
        /// 0 is success. Codes 1 to 6 report per-file and per-content results and sit below the
        /// task block that starts at 100. Blocks follow the name prefix: task 100 to 246, con 301
        /// to 303, msg 381, license 402 to 422, device 501 to 544, server and dataserver 600 to
        /// 644, user 800 to 803, db 900 to 904, vss 1000 to 1004, cloud 1521, console 2001 to 2189,
        /// dataagent 3006 to 3057, ftindex 998900 to 998914, message 999001, and failure 999999.
        /// Numbers within a block have gaps. The compiler accepts two constants with the same
        /// value, so a new code has to be checked by hand against every value already listed. All
        /// are const, so callers keep the number they were compiled with until they are rebuilt.
        /// </summary>
        public const int file_not_exist = 1;
        public const int file_cannot_read = 2;
        public const int file_failure_requesttostop = 3;
        /// <summary>
        /// The content codes mirror the file codes 3 higher: file_not_exist 1 becomes
        /// content_not_exist 4, and file_cannot_read 2 becomes content_cannot_read 5.
        /// </summary>
        public const int content_not_exist = 4;
        public const int content_cannot_read = 5;
        /// <summary>
        /// content_is_hidden (6) has no file counterpart.
        /// </summary>
        public const int content_is_hidden = 6;

        /// <summary>
        /// Task was interrupted.
        /// </summary>
        public const int task_user_killed = 100;

        /// <summary>
        /// Task not live.
        /// </summary>
        public const int task_not_live = 109;

        /// <summary>
        /// Fail to create task.
        /// </summary>
        public const int task_fail_to_create = 110;

        /// <summary>
        /// Fail to stop task.
        /// </summary>
        public const int task_fail_to_stop = 111;

        /// <summary>
        /// Fail to resume task
        /// </summary>
        public const int task_fail_to_resume = 112;

        /// <summary>
        /// Fail to suspend task
        /// </summary>
        public const int task_fail_to_suspend = 113;

        /// <summary>
        /// Fail to kill task
        /// </summary>
        public const int task_fail_to_kill = 114;

        /// <summary>
        /// Fail to update task state.
        /// </summary>
        public const int task_fail_to_update = 115;

        /// <summary>
        /// Scan failed.
        /// </summary>
        public const int task_scan_fail = 116;

        /// <summary>
        /// Failed to start task
        /// </summary>
        public const int task_fail_to_start = 117;

        /// <summary>
        /// Failed to load DataAgent client configuration.
        /// </summary>
        public const int task_fail_to_load_client_config = 118;

        /// <summary>
        /// Failed to read DataServer information from client configuration file.
        /// </summary>
        public const int task_fail_to_read_dataserver_from_client_config = 119;

        /// <summary>
        /// Failed to read DataSet
        /// </summary>
        public const int task_fail_to_load_dataset_from_client_config = 120;

        /// <summary>
        /// Failed to load content from client configuration.
        /// </summary>
        public const int task_fail_to_load_content_from_client_config = 121;

        /// <summary>
        /// Fail to load task configuration
        /// </summary>
        public const int task_fail_to_load_task_config = 122;


        /// <summary>
        /// Unknown task command.
        /// </summary>
        public const int task_unknown_command = 125;

        /// <summary>
        /// Connection to DataAgent lost.
        /// </summary>
        public const int task_client_detached = 127;

        /// <summary>
        /// Client disabled
        /// </summary>
        public const int task_client_disabled = 128;

        /// <summary>
        /// Client offline
        /// </summary>
        public const int task_client_offline = 129;

        /// <summary>
        /// Client is marked for deletion 
        /// </summary>
        public const int task_client_marked_for_delete = 130;

        /// <summary>
        /// Failed to write object to target path.
        /// </summary>
        public const int task_fail_to_write_to_destination_path = 131;

        /// <summary>
        /// Failed to access target path.
        /// </summary>
        public const int task_fail_to_access_destination_path = 132;

        /// <summary>
        /// Fail to parse task parameters.
        /// </summary>
        public const int task_fail_to_parse_task_param = 133;

        /// <summary>
        /// Fail to create task xml file
        /// </summary>
        public const int task_fail_to_create_task_xml_file = 135;

        /// <summary>
        /// Failed to access device
        /// </summary>
        public const int task_fail_to_access_device = 140;

        /// <summary>
        /// File transfer failed, connection lost.
        /// </summary>
        public const int task_file_fail_transfer_connection_lost = 141;

        /// <summary>
        /// Fail to connect to DataAgent
        /// </summary>
        public const int task_fail_to_connect_to_client = 144;

        /// <summary>
        /// Unsupported task type
        /// </summary>
        public const int task_unsupported_task_type = 145;

        /// <summary>
        /// Task can not be suspended.
        /// </summary>
        public const int task_cannot_suspend = 146;

        /// <summary>
        /// Fail to connect to DataServer
        /// </summary>
        public const int task_fail_to_connect_to_dataserver = 153;

        /// <summary>
        /// Start DataAgent task in wrong DataAgent
        /// </summary>
        public const int task_start_in_wrong_dataagent = 154;

        /// <summary>
        /// Task already exists, no need to start task locally.
        /// </summary>
        public const int task_already_exist = 155;

        /// <summary>
        /// Fail to load index file
        /// </summary>
        public const int task_fail_to_load_index_file = 156;

        /// <summary>
        /// Fail to access chunk.
        /// </summary>
        public const int task_fail_to_access_chunk = 158;

        /// <summary>
        /// No running streams.
        /// </summary>
        public const int task_no_running_streams = 159;

        /// <summary>
        /// Failed to get Outlook Folder.
        /// </summary>
        public const int task_outlook_fail_to_get_folder = 160;

        /// <summary>
        /// Failed to read Outlook Account from DataAgent client config
        /// </summary>
        public const int task_fail_to_read_olaccount_from_client_config = 161;

        /// <summary>
        /// Failed to read Outlook Store from DataAgent client config
        /// </summary>
        public const int task_fail_to_read_olstore_from_client_config = 162;

        /// <summary>
        /// Failed to read Outlook Folder from DataAgent client config
        /// </summary>
        public const int task_fail_to_read_olfolder_from_client_config = 163;

        /// <summary>
        /// parameter mode. should be MODE_BACKUP_BYFILE or MODE_BACKUP_BYMSG or MODE_RESTORE
        /// </summary>
        public const int task_outlook_wrong_mode = 164;

        /// <summary>
        /// Fail to create folder
        /// </summary>
        public const int task_outlook_fail_to_create_folder = 165;

        /// <summary>
        /// Failed to mark the message as archived in outlook
        /// </summary>
        public const int task_outlook_olitem_not_archived = 166;

        /// <summary>
        /// volumeId not found
        /// </summary>
        public const int task_outlook_volume_not_exists = 167;

        /// <summary>
        /// objectId not found
        /// </summary>
        public const int task_outlook_object_not_exists = 168;

        /// <summary>
        /// Failed to convert outlook items to data chunk
        /// </summary>
        public const int task_outlook_fail_to_receive_olitem = 169;

        /// <summary>
        /// Failed to open outlook items dor the data chunk
        /// </summary>
        public const int task_outlook_fail_to_create_olitem = 170;

        /// <summary>
        /// Fail to close store.
        /// </summary>
        public const int task_jm_fail_to_clost_store = 180;

        /// <summary>
        /// Fail to connect to mail server.
        /// </summary>
        public const int task_jm_fail_to_connect_store = 181;

        /// <summary>
        /// Fail to close folder.
        /// </summary>
        public const int task_jm_fail_to_close_folder = 182;

        /// <summary>
        /// Fail to open folder.
        /// </summary>
        public const int task_jm_fail_to_open_folder = 183;

        /// <summary>
        /// Fail to get folders in root folder.
        /// </summary>
        public const int task_jm_fail_to_get_child_folders = 184;

        /// <summary>
        /// Fail to get messages in folder.
        /// </summary>
        public const int task_jm_fail_to_get_messages_in_folder = 185;

        /// <summary>
        /// Fail to get parts in message.
        /// </summary>
        public const int task_jm_fail_to_get_parts_in_message = 186;

        /// <summary>
        /// Fail to process a part.
        /// </summary>
        public const int task_jm_fail_to_process_part = 187;

        /// <summary>
        /// No file to save.
        /// </summary>
        public const int task_jm_no_file_specified_to_save = 188;

        /// <summary>
        /// Fail to save file in part.
        /// </summary>
        public const int task_jm_fail_to_save_file_in_part = 189;

        /// <summary>
        /// Failed to read JM Account from DataAgent client config
        /// </summary>
        public const int task_jm_fail_to_load_jmaccount_from_client_config = 190;

        /// <summary>
        /// Failed to read JM Store from DataAgent client config
        /// </summary>
        public const int task_jm_fail_to_load_jmstore_from_client_config = 191;

        /// <summary>
        /// Failed to read JM Folder from DataAgent client config
        /// </summary>
        public const int task_jm_fail_to_load_jmfolder_from_client_config = 192;

        /// <summary>
        /// parameter mode. should be MODE_BACKUP_BYFILE or MODE_BACKUP_BYMSG or MODE_RESTORE
        /// </summary>
        public const int task_jm_wrong_mode = 193;

        /// <summary>
        /// Failed to get JM Folder.
        /// </summary>
        public const int task_jm_fail_to_get_folder = 194;

        /// <summary>
        /// Failed to restore recursive folders
        /// </summary>
        public const int task_jm_fail_to_transfer_folder = 195;

        /// <summary>
        /// Failed to check if there are parts in mime message
        /// </summary>
        public const int task_jm_fail_to_check_parts_in_message = 196;

        /// <summary>
        /// Fail to create folder
        /// </summary>
        public const int task_jm_fail_to_create_folder = 197;

        /// <summary>
        /// JM Archiving failed.
        /// </summary>
        public const int task_jm_archiving_fail = 198;

        /// <summary>
        /// File System Archiving failed.
        /// </summary>
        public const int task_fs_archiving_fail = 199;

        /// <summary>
        /// Fail to run file system task
        /// </summary>
        public const int task_fs_backup_fail = 200;

        /// <summary>
        /// Fail to run file system restore task
        /// </summary>
        public const int task_fs_restore_fail = 201;

        /// <summary>
        /// JM restore failed.
        /// </summary>
        public const int task_jm_restore_fail = 202;

        /// <summary>
        /// Outlook archiving failed.
        /// </summary>
        public const int task_ol_archiving_fail = 203;

        /// <summary>
        /// Outlook restore failed.
        /// </summary>
        public const int task_ol_restore_fail = 204;

        /// <summary>
        /// JM transfer failed, connection lost.
        /// </summary>
        public const int task_jm_fail_transfer_connection_lost = 205;

        /// <summary>
        /// Failed to transfer file object.
        /// </summary>
        public const int task_file_fail_transfer_object = 206;

        /// <summary>
        /// Fail to response command.
        /// </summary>
        public const int task_fail_to_response = 208;

        /// <summary>
        /// Newer object already exists.
        /// </summary>
        public const int task_newer_object_already_exist = 209;

        /// <summary>
        /// Fail to update segments.
        /// </summary>
        public const int task_fail_to_process_segments = 210;

        /// <summary>
        /// chunk is in use by other restore task
        /// </summary>
        public const int task_chunk_in_use = 211;


        /// <summary>
        /// No DataServer installed.
        /// </summary>
        public const int task_no_dataserver_configured = 212;

        /// <summary>
        /// block already exists
        /// </summary>
        public const int task_block_already_exist = 213;

        /// <summary>
        /// Fail to connect to cloud.
        /// </summary>
        public const int task_fail_to_connect_to_cloud = 214;

        /// <summary>
        /// There is no running stream of this task.
        /// </summary>
        public const int task_stream_stop_running = 215;

        /// <summary>
        /// Cloud task is Not Found
        /// </summary>
        public const int task_not_found = 216;

        /// <summary>
        /// Not In Running State
        /// </summary>
        public const int task_not_in_running_state = 217;

        /// <summary>
        /// Failed to suspend, DataAgent is not connected.
        /// </summary>
        public const int task_fail_to_suspend_dataagent_cannot_connect = 218;

        /// <summary>
        /// Failed to suspend, Destination DataServer is not connected.
        /// </summary>
        public const int task_fail_to_suspend_dataserver_cannot_connect = 219;

        /// <summary>
        /// Platform not supported.
        /// </summary>
        public const int task_platform_not_supported = 220;

        /// <summary>
        /// Not In Suspended State
        /// </summary>
        public const int task_not_in_suspended_state = 221;

        /// <summary>
        /// 222 to 225 pair resume and kill with DataAgent and DataServer, after the suspend pair
        /// 218 and 219. Together with 226 to 229 they fill the range with no gap.
        /// </summary>
        public const int task_fail_to_resume_dataagent_cannot_connect = 222;
        public const int task_fail_to_resume_dataserver_cannot_connect = 223;
        public const int task_fail_to_kill_dataagent_cannot_connect = 224;
        public const int task_fail_to_kill_dataserver_cannot_connect = 225;
        public const int task_db_backup_fail = 226;
        public const int task_restore_fail = 227;
        public const int task_fail_to_compute_block_hash = 228;
        /// <summary>
        /// SQL backup failure is 229. The matching SQL restore failure is 232, placed after the two
        /// codes 230 and 231 for missing backup settings.
        /// </summary>
        public const int task_fail_to_backup_sql = 229;

        /// <summary>
        /// Backup type is not specified for soure SQL server.
        /// </summary>
        public const int task_no_db_backup_type = 230;

        /// <summary>
        ///  No backup file specified for source sql server
        /// </summary>
        public const int task_no_db_backup_file = 231;

        /// <summary>
        /// 232 pairs with task_fail_to_backup_sql (229).
        /// </summary>
        public const int task_fail_to_restore_sql = 232;

        /// <summary>
        /// Backup fails because destination DataServer has exceeded its storage quota.
        /// </summary>
        public const int task_scan_fail_dataquota_exceeded = 233;

        /// <summary>
        /// Backup fails because destination User has exceeded its storage quota.
        /// </summary>
        public const int task_scan_fail_user_exceeded = 234;

        /// <summary>
        /// Task not completed.
        /// </summary>
        public const int task_not_completed = 235;


        /// <summary>
        /// Backup fails because destination DataServer has not enough space left.
        /// </summary>
        public const int task_not_enought_space = 236;

        /// <summary>
        /// Exchange archiving failed.
        /// </summary>
        public const int task_ex_backup_fail = 237;

        /// <summary>
        /// Exchange restore failed.
        /// </summary>
        public const int task_fail_to_restore_ex = 238;

        /// <summary>
        /// Failed to decrypt data from tape.
        /// </summary>
        public const int task_decrypt_data_fail = 239;
        
        /// <summary>
        /// (Trial)System License Expired
        /// </summary>
        public const int task_user_expired = 240;

        /// <summary>
        /// Indexing failed.
        /// </summary>
        public const int task_index_failed = 241;


        /// <summary>
        /// 242 to 245 run with no gap. The BMR pair is 244 for backup and 245 for restore, and the
        /// system-state code follows at 246.
        /// </summary>
        public const int task_sys_backup_fail = 242;
        public const int task_trial_edition_dataquota_exceeded = 243;
        public const int task_fail_to_backup_bmr = 244;
        public const int task_fail_to_restore_bmr = 245;

        /// <summary>
        /// Fail To restore system state for bmr, no drive provided.
        /// </summary>
        public const int task_sys_backup_fail_no_drive_provided = 246;

        /// <summary>
        /// Fail to send message through data communication link
        /// </summary>
        public const int con_fail_send_msg = 301;

        /// <summary>
        /// Fail to receive message through data communication link
        /// </summary>
        public const int con_fail_receive_msg = 302;
        /// <summary>
        /// 303 completes the con_ block of 301 to 303.
        /// </summary>
        public const int con_fail_establish = 303;

        /// <summary>
        /// Unknown message id.
        /// </summary>
        public const int msg_unknown_id = 381;

        /// <summary>
        /// Fail to load license key.
        /// </summary>
        public const int license_fail_to_load = 402;

        /// <summary>
        /// License expired
        /// </summary>
        public const int license_expired = 403;

        /// <summary>
        /// Number of servers exceeded.
        /// </summary>
        public const int license_server_exceeded = 404;

        /// <summary>
        /// Number of clients exceeded.
        /// </summary>
        public const int license_client_exceeded = 405;

        /// <summary>
        /// Number of devices exceeded.
        /// </summary>
        public const int license_device_exceeded = 406;

        /// <summary>
        /// Number of agents exceeded.
        /// </summary>
        public const int license_agent_exceeded = 407;

        /// <summary>
        /// Agent type is not supported.
        /// </summary> 
        public const int license_agenttype_not_supported = 408;
        
        /// <summary>
        /// The license key is invalid.
        /// </summary> 
        public const int license_invalid_key = 409;

        /// <summary>
        /// The license key file is invalid.
        /// </summary> 
        public const int license_invalid_file = 410;

        /// <summary>
        /// The license key is too early for use.
        /// </summary> 
        public const int license_license_too_early = 411;

        /// <summary>
        /// The license key doesn't support full text indexing.
        /// </summary> 
        public const int license_ftindexing_not_supported = 412;

        /// <summary>
        /// Cannot update to trial license.
        /// </summary>
        public const int license_cannot_update_to_trial_license = 413;

        /// <summary>
        /// Number of full text indexing requests exceeded.
        /// </summary>
        public const int license_ftindexing_exceeded = 414;

        /// <summary>
        /// DataServer's IP is not allowed by licence.
        /// </summary>
        public const int license_dataserver_ip_not_allowed = 415;

        /// <summary>
        /// DataServer's OS is not support by licence.
        /// </summary>
        public const int license_dataserver_os_not_match = 416;

        /// <summary>
        /// The number of CPUs for DataServer exceed licence limit.
        /// </summary>
        public const int license_dataserver_cpu_exceeded = 417;

        /// <summary>
        /// Number of users exceeded.
        /// </summary>
        public const int license_user_exceeded = 418;

        /// <summary>
        /// Cloud service is not applicable with current license.
        /// </summary>
        public const int license_cloud_not_licensed = 419;

        /// <summary>
        /// DataAgent is not applicable with current license.
        /// </summary>
        public const int license_dataagent_not_licensed = 420;

        /// <summary>
        /// license key of the server has been verified and updated
        /// </summary>
        public const int license_updated = 421;


        /// <summary>
        /// MaxGB is reached
        /// </summary>
        public const int license_maxgb_exceeded = 422;

        /// <summary>
        /// Fail to attach device.
        /// </summary>
        public const int device_fail_to_attach = 501;

        /// <summary>
        /// device is attached
        /// </summary>
        public const int device_attached = 502;

        /// <summary>
        /// Fail to detach device.
        /// </summary>
        public const int device_fail_to_detach = 503;

        /// <summary>
        /// device is detached
        /// </summary> 
        public const int device_detached = 504;

        /// <summary>
        /// Device is not accessible.
        /// </summary>
        public const int device_not_accessible = 510;

        /// <summary>
        /// fail to create volume
        /// </summary>
        public const int device_fail_to_create_volume = 515;

        /// <summary>
        /// there is no mountpath to use
        /// </summary> 
        public const int device_no_mountpath_to_use = 518;

        /// <summary>
        /// fail to create file
        /// </summary>
        public const int device_fail_to_create_file = 519;

        /// <summary>
        /// fail to close file
        /// </summary>
        public const int device_fail_to_close_file = 521;

        /// <summary>
        /// fail to  access mountpath
        /// </summary>
        public const int device_fail_to_access_mountpath = 526;

        /// <summary>
        /// fail to create volume, volume full
        /// </summary>
        public const int device_fail_to_create_volume_mountpath_is_full = 529;

        /// <summary>
        /// there is no valid mountpath found 
        /// </summary> 
        public const int device_no_mountpath_pool_available = 531;

        /// <summary>
        /// fail to detect child folders 
        /// </summary>
        public const int device_fail_detect_child_folder = 534;

        /// <summary>
        /// fail stamp mountpath 
        /// </summary>
        public const int device_fail_to_stamp_mountpath = 535;

        /// <summary>
        /// fail to verify mountpath because no mountpath stamp found
        /// </summary>
        public const int device_fail_to_verify_mountpath_no_stamp = 536;

        /// <summary>
        /// fail to verify mountpath because it is not in the pool 
        /// </summary>
        public const int device_fail_to_verify_mountpath = 537;

        /// <summary>
        /// The mountpath is not mount
        /// </summary>
        public const int device_fail_to_mount_mountpath = 538;

        /// <summary>
        /// fail to access chunk
        /// </summary> 
        public const int device_fail_to_access_chunk = 540;

        /// <summary>
        /// fail to create chunk
        /// </summary>
        public const int device_fail_to_create_chunk = 541;

        /// <summary>
        /// fail to seek chunk
        /// </summary>
        public const int device_fail_to_seek_chunk = 543;

        /// <summary>
        /// Device fail to delete chunk
        /// </summary>
        public const int device_fail_to_delete_chunk = 544;

        /// <summary>
        /// Server fail to detach.
        /// </summary>
        public const int server_fail_to_detach = 600;

        /// <summary>
        /// Server fail to attach.
        /// </summary>
        public const int server_fail_to_attach = 601;

        /// <summary>
        /// Fail to create detached Server.
        /// </summary>
        public const int server_fail_to_start_detached = 602;

        /// <summary>
        /// Failed to start server's deamon.
        /// </summary>
        public const int server_fail_to_start_deamon = 603;

        /// <summary>
        /// Failed to turn server online.
        /// </summary>
        public const int server_fail_to_turn_online = 604;

        /// <summary>
        /// Fail to turn client router online.
        /// </summary>
        public const int server_fail_to_turn_client_routing_online = 605;

        /// <summary>
        /// Failed to start scheduler.
        /// </summary>
        public const int server_fail_to_start_scheduler = 606;

        /// <summary>
        /// Failed to start sync.
        /// </summary>
        public const int server_fail_to_start_sync = 607;

        /// <summary>
        /// Failed to start task monitor
        /// </summary>
        public const int server_fail_to_start_task_monitor = 608;

        /// <summary>
        /// Failed to start device monitor
        /// </summary>
        public const int server_fail_to_start_device_monitor = 609;

        /// <summary>
        /// Server has been detached by User.
        /// </summary>
        public const int server_detach_by_user = 610;

        /// <summary>
        /// Server has been attached by User.
        /// </summary>
        public const int server_attach_by_user = 611;

        /// <summary>
        /// Server has been stopped by User
        /// </summary>
        public const int server_stopped_by_user = 612;

        /// <summary>
        /// Failed to connect to MySQL server, retrying...
        /// </summary>
        public const int server_fail_connect_db = 614;

        /// <summary>
        /// User has no permission to detached server
        /// </summary>
        public const int server_detach_by_user_no_permission = 618;

        /// <summary>
        /// User has no permission to attached server
        /// </summary>
        public const int server_attach_by_user_no_permission = 619;

        /// <summary>
        /// User has no permission to license update
        /// </summary>
        public const int server_license_update_by_user_no_permission = 620;

        /// <summary>
        /// Server runs in distributed mode.
        /// </summary>
        public const int server_run_in_distributed_mode = 621;

        /// <summary>
        /// Server runs in shared mode.
        /// </summary>
        public const int server_run_in_shared_mode = 622;

        /// <summary>
        /// DataServer already exists
        /// </summary>
        public const int dataserver_already_exist = 624;

        /// <summary>
        /// Failed to install DataServer
        /// </summary>
        public const int dataserver_fail_to_install = 625;

        /// <summary>
        /// Failed to save DataServer configuration
        /// </summary>
        public const int dataserverconfigure_fail_to_save_property = 626;

        /// <summary>
        /// indicate the repository of the attaching server doesn't exist
        /// </summary>
        public const int dataserver_repository_not_found = 627;

        /// <summary>
        /// indicate the repository already exists when creating dataserver repository
        /// </summary>
        public const int dataserver_repository_already_exists = 628;

        /// <summary>
        /// indicate this dataserver already has been installed on this machine
        /// </summary>
        public const int dataserver_already_installed = 629;

        /// <summary>
        /// Failed to save DataServer repository configuration
        /// </summary>
        public const int dataserverconfigure_fail_to_save_respository_property = 630;

        /// <summary>
        /// Failed to create DataServer repository
        /// </summary>
        public const int dataserver_fail_to_create_repository = 631;

        /// <summary>
        /// Failed to install DataServer as a service
        /// </summary>
        public const int dataserver_fail_to_install_service = 633;

        /// <summary>
        /// Failed to start DataServer as a service
        /// </summary>
        public const int dataserver_fail_to_start_service = 634;

        /// <summary>
        /// Cloud registration failed.
        /// </summary>
        public const int server_fail_to_register_cloud = 636;

        /// <summary>
        /// Cloud unregistration failed.
        /// </summary>
        public const int server_fail_to_unregister_cloud = 637;

        /// <summary>
        /// Failed to connect to cloud.
        /// </summary>
        public const int server_fail_to_connect_cloud = 638;

        /// <summary>
        /// DataServer registered with cloud successfully.
        /// </summary>
        public const int server_register_to_cloud = 639;

        /// <summary>
        /// DataServer unregistered with cloud successfully.
        /// </summary>
        public const int server_unregister_from_cloud = 640;

        /// <summary>
        /// DataServerPool not provided.
        /// </summary>
        public const int dataserverpool_not_provided = 641;

        /// <summary>
        /// Fail to access Active Directory.
        /// </summary>
        public const int dataserver_fail_to_access_active_directory = 642;

        /// <summary>
        /// Fail to authenticate Active Directory.
        /// </summary>
        public const int dataserver_fail_to_authenticate_active_directory = 643;

        /// <summary>
        /// DataAgent and DataServer are not in the same community.
        /// </summary>
        public const int dataserver_dataagent_not_in_same_community = 644;

        /// <summary>
        /// No username specified in the request.
        /// </summary>
        public const int user_not_specified = 800;

        /// <summary>
        /// User does not have the rights to perform this operation.
        /// </summary>
        public const int user_has_no_rights = 801;

        /// <summary>
        /// User does not exist.
        /// </summary>
        public const int user_not_exists = 802;

        /// <summary>
        /// User already has another dataagent installed.
        /// </summary>
        public const int user_has_dataagent_with_different_hostname = 803;

        /// <summary>
        /// Fail to insert event into MySQL database.
        /// </summary>
        public const int db_event_fail_to_insert = 900;

        /// <summary>
        /// Failed to insert alert to database
        /// </summary>
        public const int db_alert_fail_to_insert = 903;

        /// <summary>
        /// Failed to delete alert from database
        /// </summary>
        public const int db_alert_fail_to_delete = 904;


        /// <summary>
        /// Shadow copy is supported.
        /// </summary>
        public const int vss_create_shadow_supported = 1000;

        /// <summary>
        /// Shadow copy is not supported.
        /// </summary>
        public const int vss_create_shadow_not_supported = 1001;

        /// <summary>
        /// Wrong shadow copy command.
        /// </summary>
        public const int vss_wrong_command = 1002;

        /// <summary>
        /// Failed to create shadow copy.
        /// </summary>
        public const int vss_fail_to_create_shadow_copy = 1003;

        /// <summary>
        /// Failed to delete shadow copy.
        /// </summary>
        public const int vss_fail_to_delete_shadow_copy = 1004;

        /// <summary>
        /// Only one cloud DataServer allowed
        /// </summary>
        public const int cloud_dataserver_only_one_allowed = 1521;

        /// <summary>
        /// Failed to login.
        /// </summary>
        public const int console_fail_to_login = 2001;

        /// <summary>
        /// Fail to connect to specified DataServer.
        /// </summary>
        public const int console_fail_to_connect_to_dataserver = 2002;

        /// <summary>
        /// No DataServer specified.
        /// </summary>
        public const int console_dataserver_not_specified = 2003;

        /// <summary>
        /// General failure of Console API
        /// </summary>
        public const int console_fail_to_parse_data = 2004;

        /// <summary>
        /// User not logged in.
        /// </summary>
        public const int console_user_not_logged_in = 2005;

        /// <summary>
        /// No user role specified.
        /// </summary>
        public const int console_user_no_role_specified = 2006;

        /// <summary>
        /// No DataAgent found.
        /// </summary>
        public const int console_no_dataagent_found = 2007;

        /// <summary>
        /// Fail to update DataAgent configuration.
        /// </summary>
        public const int console_fail_to_update_dataagent = 2008;

        /// <summary>
        /// Failed to attach DataAgent
        /// </summary>
        public const int console_fail_to_attach_dataagent = 2009;

        /// <summary>
        /// Failed to detach DataAgent
        /// </summary>
        public const int console_fail_to_detach_dataagent = 2010;

        /// <summary>
        /// Fail to get DataAgent configuration.
        /// </summary>
        public const int console_fail_to_get_dataagent = 2011;

        /// <summary>
        /// Fail to stop DataAgent task.
        /// </summary>
        public const int console_fail_to_stop_dataagent = 2012;

        /// <summary>
        /// No cloud configured.
        /// </summary>
        public const int console_no_cloud_configured = 2013;

        /// <summary>
        /// Fail to retrieve routing information.
        /// </summary>
        public const int console_fail_to_get_dataagentrouting = 2014;

        /// <summary>
        /// Fail to update routing information.
        /// </summary>
        public const int console_fail_to_update_dataagentrouting = 2015;

        /// <summary>
        /// No any DataServer found.
        /// </summary>
        public const int console_no_dataserver_found = 2016;

        /// <summary>
        /// Failed to retrieve detail of DataServer.
        /// </summary>
        public const int console_fail_to_get_dataserver = 2017;

        /// <summary>
        /// Fail to attach DataServer.
        /// </summary>
        public const int console_fail_to_attach_dataserver = 2018;

        /// <summary>
        /// Fail to detach DataServer.
        /// </summary>
        public const int console_fail_to_detach_dataserver = 2019;

        /// <summary>
        /// Failed to update DataServer.
        /// </summary>
        public const int console_fail_to_update_dataserver = 2020;

        /// <summary>
        /// Fail to retrieve dataserver routing configuration.
        /// </summary>
        public const int console_fail_to_get_dataserverrouting = 2021;

        /// <summary>
        /// Fail to update dataserver routing configuration.
        /// </summary>
        public const int console_fail_to_update_dataserverrouting = 2022;

        /// <summary>
        /// No DataAgentPool found.
        /// </summary>
        public const int console_no_dataagentpool_found = 2023;

        /// <summary>
        /// Fail to get DataAgentPool configuration.
        /// </summary>
        public const int console_fail_to_get_dataagentpool = 2024;

        /// <summary>
        /// Fail to update DataAgentPool configuration.
        /// </summary>
        public const int console_fail_to_update_dataagentpool = 2025;

        /// <summary>
        /// Fail to create DataAgentPool configuration.
        /// </summary>
        public const int console_fail_to_create_dataagentpool = 2026;

        /// <summary>
        /// Fail to delete DataAgentPool configuration.
        /// </summary>
        public const int console_fail_to_delete_dataagentpool = 2027;

        /// <summary>
        /// One or more dataagent in this pool, cannot delete dataagentpool.
        /// </summary>
        public const int console_dataagent_in_pool = 2028;

        /// <summary>
        /// No DataServerPool found.
        /// </summary>
        public const int console_no_dataserverpool_found = 2029;

        /// <summary>
        /// Fail to get DataServerPool configuration.
        /// </summary>
        public const int console_fail_to_get_dataserverpool = 2030;

        /// <summary>
        /// Fail to create DataServerPool configuration.
        /// </summary>
        public const int console_fail_to_create_dataserverpool = 2031;

        /// <summary>
        /// Fail to delete DataServerPool configuration.
        /// </summary>
        public const int console_fail_to_delete_dataserverpool = 2032;

        /// <summary>
        /// Fail to update DataServerPool configuration.
        /// </summary>
        public const int console_fail_to_update_dataserverpool = 2033;

        /// <summary>
        /// Console failed to retrieve configuration of specified dataset
        /// </summary>
        public const int console_fail_to_get_dataset = 2034;

        /// <summary>
        /// No dataset exists on the server.
        /// </summary>
        public const int console_no_dataset_found = 2035;

        /// <summary>
        /// Console failed to create database dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_create_dataset_db = 2036;

        /// <summary>
        /// Console failed to create file system dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_create_dataset_fs = 2037;

        /// <summary>
        /// Console failed to create JM dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_create_dataset_jm = 2038;

        /// <summary>
        /// Console failed to create Outlook dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_create_dataset_ol = 2039;

        /// <summary>
        /// Console failed to create SharePoint dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_create_dataset_sp = 2040;

        /// <summary>
        /// Failed to update database dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset_db = 2041;

        /// <summary>
        /// Failed to update file system dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset_fs = 2042;

        /// <summary>
        /// Failed to update JM dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset_jm = 2043;

        /// <summary>
        /// Failed to update Outlook dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset_ol = 2044;

        /// <summary>
        /// Failed to update SharePoint dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset_sp = 2045;

        /// <summary>
        /// No dataset specified.
        /// </summary>
        public const int console_no_dataset_specified = 2046;

        /// <summary>
        /// No database content specified.
        /// </summary>
        public const int console_no_dbcontent_specified = 2047;

        /// <summary>
        /// No any database content found.
        /// </summary>
        public const int console_no_dbcontent_found = 2048;

        /// <summary>
        /// Failed to delete dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_delete_dataset = 2049;

        /// <summary>
        /// Console failed to browse file system dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_browse_dataset_fs = 2050;

        /// <summary>
        /// Console failed to browse JM dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_browse_dataset_jm = 2051;

        /// <summary>
        /// Console failed to browse Outlook dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_browse_dataset_ol = 2052;

        /// <summary>
        /// Console failed to browse SharePoint dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_browse_dataset_sp = 2053;

        /// <summary>
        /// No object specified.
        /// </summary>
        public const int console_no_object_specified = 2054;

        /// <summary>
        /// No jm account specified.
        /// </summary>
        public const int console_no_jmaccount_specified = 2055;

        /// <summary>
        /// No jm account found.
        /// </summary>
        public const int console_no_jmaccount_found = 2056;

        /// <summary>
        /// No jm store specified.
        /// </summary>
        public const int console_no_jmstore_specified = 2057;

        /// <summary>
        /// No ol account found.
        /// </summary>
        public const int console_no_olaccount_found = 2058;

        /// <summary>
        /// No ol store specified.
        /// </summary>
        public const int console_no_olstore_specified = 2059;

        /// <summary>
        /// No ol store found.
        /// </summary>
        public const int console_no_olstore_found = 2060;

        /// <summary>
        /// No sp site specified.
        /// </summary>
        public const int console_no_spsite_specified = 2061;

        /// <summary>
        /// No sp site found.
        /// </summary>
        public const int console_no_spsite_found = 2062;

        /// <summary>
        /// Failed to update dataset, DataAgent returned failure.
        /// </summary>
        public const int console_fail_to_update_dataset = 2063;

        /// <summary>
        /// Unable to retrieve the event list from DataServer.
        /// </summary>
        public const int console_fail_to_get_event_list = 2064;

        /// <summary>
        /// Unable to check the license information when connect to the server.
        /// </summary>
        public const int console_fail_to_check_license = 2065;

        /// <summary>
        /// Unable to update the license information, license key is invalid.
        /// </summary>
        public const int console_fail_to_update_license = 2066;

        /// <summary>
        /// User does not exist
        /// </summary>
        public const int console_user_not_exists = 2067;

        /// <summary>
        /// Role does not exist.
        /// </summary>
        public const int console_role_not_exists = 2068;

        /// <summary>
        /// No privilege to execute the operation.
        /// </summary>
        public const int console_role_rights_denied = 2069;

        /// <summary>
        /// License key does not match.
        /// </summary>
        public const int console_license_key_not_match = 2070;

        /// <summary>
        /// Failed to retrieve mountpath information
        /// </summary>
        public const int console_fail_to_get_mountpath = 2071;

        /// <summary>
        /// Failed to create mountpath
        /// </summary>
        public const int console_fail_to_create_mountpath = 2072;

        /// <summary>
        /// Mountpath not specified.
        /// </summary>
        public const int console_no_mountpath_specified = 2073;

        /// <summary>
        /// No mountpath found
        /// </summary>
        public const int console_no_mountpath_found = 2074;

        /// <summary>
        /// Failed to update mountpath
        /// </summary>
        public const int console_fail_to_update_mountpath = 2075;

        /// <summary>
        /// Failed to delete mountpath
        /// </summary>
        public const int console_fail_to_delete_mountpath = 2076;

        /// <summary>
        /// Failed to retrieve mountpathpool list
        /// </summary>
        public const int console_fail_to_get_mountpathpool = 2077;

        /// <summary>
        /// No mountpathpool specified.
        /// </summary>
        public const int console_no_mountpathpool_specified = 2078;

        /// <summary>
        /// mountpathpool not found
        /// </summary>
        public const int console_no_mountpathpool_found = 2079;

        /// <summary>
        /// Failed to update mountpathpool information
        /// </summary>
        public const int console_fail_to_update_mountpathpool = 2080;

        /// <summary>
        /// Failed to create mountpathpool
        /// </summary>
        public const int console_fail_to_create_mountpathpool = 2081;

        /// <summary>
        /// Cannot delete reserved mountpathpool
        /// </summary>
        public const int console_cannot_delete_reserved_mountpathpool = 2082;

        /// <summary>
        /// Failed to delete mountpathpool
        /// </summary>
        public const int console_fail_to_delete_mountpathpool = 2083;

        /// <summary>
        /// Failed to retrieve schedule list
        /// </summary>
        public const int console_fail_to_get_schedule_list = 2084;

        /// <summary>
        /// Failed to delete schedule
        /// </summary>
        public const int console_fail_to_delete_schedule = 2085;

        /// <summary>
        /// No schedule specified.
        /// </summary>
        public const int console_no_sched_specified = 2086;

        /// <summary>
        /// No schedule found.
        /// </summary>
        public const int console_no_sched_found = 2087;

        /// <summary>
        /// Failed to update schedule.
        /// </summary>
        public const int console_fail_to_update_schedule = 2088;

        /// <summary>
        /// Failed to create schedule
        /// </summary>
        public const int console_fail_to_create_schedule = 2089;

        /// <summary>
        /// Failed to retrieve system status
        /// </summary>
        public const int console_fail_to_get_systemstatus = 2090;

        /// <summary>
        /// No event specified.
        /// </summary>
        public const int console_no_event_specified = 2091;

        /// <summary>
        /// Failed to acknowledge system message
        /// </summary>
        public const int console_fail_to_ack_systemmessage = 2092;

        /// <summary>
        /// Failed to retrieve task list
        /// </summary>
        public const int console_fail_to_get_task_list = 2093;

        /// <summary>
        /// Failed to retrieve cloud list
        /// </summary>
        public const int console_fail_get_cloud_list = 2094;

        /// <summary>
        /// Failed to retrieve role list
        /// </summary>
        public const int console_fail_get_role_list = 2095;

        /// <summary>
        /// No role configured.
        /// </summary>
        public const int console_no_role_configured = 2096;

        /// <summary>
        /// Failed to create user.
        /// </summary>
        public const int console_fail_to_create_user = 2097;

        /// <summary>
        /// Failed to delete user.
        /// </summary>
        public const int console_fail_to_delete_user = 2098;

        /// <summary>
        /// Failed to update user configuration
        /// </summary>
        public const int console_fail_to_update_user = 2099;

        /// <summary>
        /// Failed to login user.
        /// </summary>
        public const int console_fail_to_login_user = 2100;

        /// <summary>
        /// Failed to logout user.
        /// </summary>
        public const int console_fail_to_logout_user = 2101;

        /// <summary>
        /// No user specified
        /// </summary>
        public const int console_no_user_specified = 2102;

        /// <summary>
        /// No user found
        /// </summary>
        public const int console_no_user_found = 2103;

        /// <summary>
        /// Username already exists.
        /// </summary>
        public const int console_username_already_exists = 2104;

        /// <summary>
        /// Failed to retrieve task history with retention.
        /// </summary>
        public const int console_fail_to_get_task_history_list = 2105;

        /// <summary>
        /// Failed to retrieve report task 
        /// </summary>
        public const int console_fail_to_get_report_task = 2106;

        /// <summary>
        /// ReportId not specified
        /// </summary>
        public const int console_report_id_not_specified = 2107;

        /// <summary>
        /// Failed to open report
        /// </summary>
        public const int console_fail_to_open_report = 2108;

        /// <summary>
        /// Report not found
        /// </summary>
        public const int console_report_not_found = 2109;

        /// <summary>
        /// Failed to retrieve report event
        /// </summary>
        public const int console_fail_to_get_report_event = 2110;

        /// <summary>
        /// Failed to retrieve report storage
        /// </summary>
        public const int console_fail_to_get_report_storage = 2111;

        /// <summary>
        /// Failed to retrieve report dataagent
        /// </summary>
        public const int console_fail_to_get_report_dataagent = 2112;

        /// <summary>
        /// Failed to retrieve report dataserver 
        /// </summary>
        public const int console_fail_to_get_report_dataserver = 2113;

        /// <summary>
        /// Failed to retrieve report user
        /// </summary>
        public const int console_fail_to_get_report_user = 2114;

        /// <summary>
        /// Failed to retrieve report user activity
        /// </summary>
        public const int console_fail_to_get_report_user_activity = 2115;

        /// <summary>
        /// Cannot connect to Outlook
        /// </summary>
        public const int console_cannot_connect_outlook = 2116;

        /// <summary>
        /// Failed to create report
        /// </summary>
        public const int console_fail_to_create_report = 2117;


        /// <summary>
        /// MountpathPool name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_mountpathpool_name_already_exists = 2118;

        /// <summary>
        /// Dataagentpool name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_dataagentpool_name_already_exists = 2119;

        /// <summary>
        /// Dataserverpool name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_dataserverpool_name_already_exists = 2120;

        /// <summary>
        /// Dataset name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_dataset_name_already_exists = 2121;

        /// <summary>
        /// Sched name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_sched_name_already_exists = 2122;

        /// <summary>
        /// No role specified.
        /// </summary>
        public const int console_no_role_specified = 2123;

        /// <summary>
        /// No role found
        /// </summary>
        public const int console_no_role_found = 2124;

        /// <summary>
        /// Failed to update role
        /// </summary>
        public const int console_fail_to_update_role = 2125;

        /// <summary>
        /// Failed to retrieve user
        /// </summary>
        public const int console_fail_get_user = 2126;

        /// <summary>
        /// Failed to retrieve schedule
        /// </summary>
        public const int console_fail_to_get_schedule = 2127;

        /// <summary>
        /// Failed to process update notification
        /// </summary>
        public const int console_fail_to_process_update_notification = 2128;

        /// <summary>
        /// Failed to delete mountpath content
        /// </summary>
        public const int console_fail_to_delete_mountpath_content = 2129;

        /// <summary>
        /// Failed to get mountpath content
        /// </summary>
        public const int console_fail_to_get_mountpath_content = 2130;

        /// <summary>
        /// Failed to update retention
        /// </summary>
        public const int console_fail_to_update_retention = 2131;

        /// <summary>
        /// Failed to get agenttype
        /// </summary>
        public const int console_fail_to_get_agenttype = 2132;

        /// <summary>
        /// One or more dataserver in this pool, cannot delete dataserverpool.
        /// </summary>
        public const int console_dataserver_in_pool = 2133;

        /// <summary>
        /// No jm store found.
        /// </summary>
        public const int console_no_jmstore_found = 2134;

        /// <summary>
        /// No ol account specified.
        /// </summary>
        public const int console_no_olaccount_specified = 2135;

        /// <summary>
        /// Failed to retrieve retention table
        /// </summary>
        public const int console_fail_get_retention_list = 2136;

        /// <summary>
        /// Failed to retrieve config
        /// </summary>
        public const int console_fail_get_config_list = 2137;

        /// <summary>
        /// Failed to retrieve dataset's task history
        /// </summary>
        public const int console_fail_to_get_dataset_task_history = 2138;

        /// <summary>
        /// SQL Agent not provided
        /// </summary>
        public const int console_sql_agent_not_provided = 2139;

        /// <summary>
        /// Failed to update cloud
        /// </summary>
        public const int console_fail_to_update_cloud = 2140;

        /// <summary>
        /// Failed to update ftindexer
        /// </summary>
        public const int console_fail_to_update_ftindexer = 2141;

        /// <summary>
        /// Failed to retrieve update list
        /// </summary>
        public const int console_fail_to_process_update_list_get = 2142;

        /// <summary>
        /// Failed to delete dataset while its task is still running
        /// </summary>
        public const int console_fail_to_delete_dataset_task_running = 2143;

        /// <summary>
        /// Failed to checkin user is different
        /// </summary>
        public const int console_fail_to_checkin_diff_user = 2144;

        /// <summary>
        /// Failed to checkout user is different
        /// </summary>
        public const int console_fail_to_checkout_diff_user = 2145;

        /// <summary>
        /// Content has been checked out
        /// </summary>
        public const int console_fail_to_checkout_never_checkin = 2146;

        /// <summary>
        /// Community name already exists, please use another name to create or rename.
        /// </summary>
        public const int console_community_name_already_exists = 2147;

        /// <summary>
        /// Failed to update community configuration
        /// </summary>
        public const int console_fail_to_update_community = 2148;

        /// <summary>
        /// Failed to delete community configuration
        /// </summary>
        public const int console_fail_to_delete_community = 2149;

        /// <summary>
        /// Failed to get community configuration
        /// </summary>
        public const int console_fail_to_get_community = 2150;

        /// <summary>
        /// Fail to create community configuration
        /// </summary>
        public const int console_fail_to_create_community = 2151;

        /// <summary>
        /// User's account is not enabled.
        /// </summary>
        public const int console_user_not_enabled = 2152;

        /// <summary>
        /// Report schedulue not found.
        /// </summary>
        public const int console_report_sched_not_found = 2153;

        /// <summary>
        /// Report users not found.
        /// </summary>
        public const int console_report_users_not_found = 2154;

        /// <summary>
        /// Failed to update config configuration
        /// </summary>
        public const int console_fail_to_update_config = 2155;

        /// <summary>
        /// Failed to retrieve report dataset
        /// </summary>
        public const int console_fail_to_get_report_dataset = 2156;

        /// <summary>
        /// The console block runs from 2001 to 2189 without a gap in this class, so a new console
        /// code goes after 2189.
        /// </summary>
        public const int console_community_domain_already_exists = 2157;

        /// <summary>
        /// Failed to retrieve report task detail
        /// </summary>
        public const int console_fail_to_get_report_task_detail = 2158;

        /// <summary>
        /// Failed to import data
        /// </summary>
        public const int console_fail_to_import_data = 2159;

        /// <summary>
        /// Failed to clean previous imported data
        /// </summary>
        public const int console_fail_to_clean_previous_imported_data = 2160;

        /// <summary>
        /// Failed to create dataset ex
        /// </summary>
        public const int console_fail_to_create_dataset_ex = 2161;

        /// <summary>
        /// Failed to update dataset ex
        /// </summary>
        public const int console_fail_to_update_dataset_ex = 2162;

        /// <summary>
        /// No exchange content found.
        /// </summary>
        public const int console_no_excontent_found = 2163;

        /// <summary>
        /// Exchange not provided
        /// </summary>
        public const int console_exchange_not_provided = 2164;

        /// <summary>
        /// Only one dataset is allowed in this version
        /// </summary>
        public const int console_only_one_dataset_allowed = 2165;

        /// <summary>
        /// Only one community is allowed in this version
        /// </summary>
        public const int console_only_one_community_allowed = 2166;

        /// <summary>
        /// dataset is offline
        /// </summary>
        public const int console_dataset_offline = 2167;

        /// <summary>
        /// Start schedule failed
        /// </summary>
        public const int console_fail_to_start_schedule = 2168;

        /// <summary>
        /// Sched not found
        /// </summary>
        public const int console_sched_is_not_found = 2169;

        /// <summary>
        /// Sched is missing
        /// </summary>
        public const int console_sched_is_missing = 2170;

        /// <summary>
        /// Failed to create ticket
        /// </summary>
        public const int console_fail_to_create_ticket = 2171;

        /// <summary>
        ///  Failed to create price
        /// </summary>
        public const int console_fail_to_create_price = 2172;

        /// <summary>
        ///  Failed to create invoice
        /// </summary>
        public const int console_fail_to_create_invoice = 2173;

        /// <summary>
        /// Failed to delete price
        /// </summary>
        public const int console_fail_to_delete_price = 2174;

        /// <summary>
        /// Price is used can't be deleted
        /// </summary>
        public const int console_price_is_used = 2175;


        /// <summary>
        /// Price does not exist
        /// </summary>
        public const int console_price_does_not_exist = 2176;

        /// <summary>
        /// Invoice does not exist
        /// </summary>
        public const int console_invoice_does_not_exist = 2177;

        /// <summary>
        /// Failed to delete invoice
        /// </summary>
        public const int console_fail_to_delete_invoice = 2178;

        /// <summary>
        /// Failed to delete ticket
        /// </summary>
        public const int console_fail_to_delete_ticket = 2179;

        /// <summary>
        /// Failed to create user specific price
        /// </summary>
        public const int console_fail_to_create_user_price = 2180;

        /// <summary>
        /// Failed to delete user specific price
        /// </summary>
        public const int console_fail_to_delete_user_price = 2181;

        /// <summary>
        /// No mail server configured.
        /// </summary>
        public const int console_no_mail_server = 2182;

        /// <summary>
        /// Failed to email.
        /// </summary>
        public const int console_fail_to_email = 2183;


        /// <summary>
        /// Failed to get price
        /// </summary>
        public const int console_fail_to_get_price = 2184;

        /// <summary>
        /// Failed to get invoice
        /// </summary>
        public const int console_fail_to_get_invoice = 2185;

        /// <summary>
        /// Failed to create dataset bmr
        /// </summary>
        public const int console_fail_to_create_dataset_bmr = 2186;

        /// <summary>
        /// Failed to update dataset bmr
        /// </summary>
        public const int console_fail_to_update_dataset_bmr = 2187;


        /// <summary>
        /// User login lock interval
        /// </summary>
        public const int console_user_login_lock_interval = 2188;

        /// <summary>
        /// Fail to connect to dataagent.
        /// </summary>
        public const int console_fail_to_connect_to_dataagent = 2189;



        /// <summary>
        /// Fail to start DataAgent task
        /// </summary>
        public const int dataagent_fail_to_start = 3006;

        /// <summary>
        /// Fail to synchronize with DataServer.
        /// </summary>
        public const int dataagent_fail_to_sync = 3007;

        /// <summary>
        /// DataAgent is Not Found
        /// </summary>
        public const int dataagent_not_found = 3008;

        /// <summary>
        /// DataAgent fail to install
        /// </summary>
        public const int dataagent_fail_to_install = 3009;

        /// <summary>
        /// indicate this dataagent already has been installed somewhere
        /// </summary>
        public const int dataagent_already_exist = 3010;

        /// <summary>
        /// DataAgent not supported
        /// </summary>
        public const int dataagent_not_supported = 3011;

        /// <summary>
        /// fail to uninstall DataAgent as there is running task on it
        /// </summary>
        public const int dataagent_fail_to_uninstall_running_task = 3012;

        /// <summary>
        /// DataAgent failed to uninstall
        /// </summary>
        public const int dataagent_fail_to_uninstall = 3013;

        /// <summary>
        /// DataAgent failed to save configuration
        /// </summary>
        public const int dataagentconfigure_fail_to_save_property = 3014;

        /// <summary>
        /// Failed to install DataAgent as a service
        /// </summary>
        public const int dataagent_fail_to_install_service = 3015;

        /// <summary>
        /// Failed to start DataAgent as a service
        /// </summary>
        public const int dataagent_fail_to_start_service = 3016;


        /// <summary>
        /// indicate that the agent to be installed is not supported by the current server
        /// </summary>
        public const int dataagent_agent_not_supported = 3017;

        /// <summary>
        /// All agents are installed, and there is no licensed agent available.
        /// </summary>
        public const int dataagent_licensed_agents_all_installed = 3018;

        /// <summary>
        /// Agent has dataset on the Server.
        /// </summary>
        public const int dataagent_agent_has_dataset = 3019;

        /// <summary>
        /// Failed to get task.
        /// </summary>
        public const int dataagent_fail_to_get_task = 3020;

        /// <summary>
        /// Fail to probe MSSQL warehouse.
        /// </summary>
        public const int dataagent_fail_to_probe_sql = 3021;

        /// <summary>
        /// MSSQL database does not exist.
        /// </summary>
        public const int dataagent_db_not_exists = 3022;

        /// <summary>
        /// Cannot restore overwrite database if the database already exists.
        /// </summary>
        public const int dataagent_cannot_restore_db_exists = 3023;

        /// <summary>
        /// Update already installed
        /// </summary>
        public const int dataagent_update_already_installed = 3024;

        /// <summary>
        /// Required update missing to install
        /// </summary>
        public const int dataagent_update_required_update_missing = 3025;

        /// <summary>
        /// Update is not platform compatible
        /// </summary>
        public const int dataagent_update_wrong_platform = 3026;

        /// <summary>
        /// Failed to install update.
        /// </summary>
        public const int dataagent_update_failed = 3027;

        /// <summary>
        /// Failed to connect to cloud.
        /// </summary>
        public const int dataagentconfigure_fail_to_connect_to_cloud = 3028;

        /// <summary>
        /// Update is not installed
        /// </summary>
        public const int dataagent_update_not_installed = 3029;

        /// <summary>
        /// Cannot remove update, its required by other updates
        /// </summary>
        public const int dataagent_update_required_by_other = 3030;

        /// <summary>
        /// Cannot install update, newer update already installed.
        /// </summary>
        public const int dataagent_update_newer_update_present = 3031;

        /// <summary>
        /// Error in probing MySQL.
        /// </summary>
        public const int dataagent_fail_to_probe_mysql = 3032;

        /// <summary>
        /// Error in probing Oracle.
        /// </summary>
        public const int dataagent_fail_to_probe_oracle = 3033;

        /// <summary>
        /// DataAgentPool not provided.
        /// </summary>
        public const int dataagentpool_not_provided = 3034;

        /// <summary>
        /// DataAgent is not registered.
        /// </summary>
        public const int dataagent_not_registered = 3035;

        /// <summary>
        /// Indicate the index restore action failed on target dataagent
        /// </summary>
        public const int dataagent_dataset_index_restore_failed = 3036;

        /// <summary>
        /// Indicate the another task is running for specific dataset on dataagent
        /// </summary>
        public const int dataagent_task_running_for_dataset = 3037;

        /// <summary>
        /// Failed to probe dataagent extra properties.
        /// </summary>
        public const int dataagent_fail_to_probe_ex = 3038;

        /// <summary>
        /// Indicate the index restore data failed no index found on target dataagent
        /// </summary>
        public const int dataagent_dataset_index_restore_notfound = 3039;

        /// <summary>
        /// indicate another update_command is in progress.
        /// </summary>
        public const int dataagent_update_in_progress = 3040;

        /// <summary>
        /// dataagent response cached command 
        /// </summary>
        public const int dataagent_response_cached = 3041;

        /// <summary>
        /// Failed to probe dataagent system state.
        /// </summary>
        public const int dataagent_fail_to_probe_systemstate = 3042;

        /// <summary>
        /// aws properties not found
        /// </summary>
        public const int dataagent_awsproperty_not_found = 3043;

        /// <summary>
        /// Failed to update Agent License.
        /// </summary>
        public const int dataagent_agent_license_update_failed = 3044;

        /// <summary>
        /// windows azure properties not found
        /// </summary>
        public const int dataagent_windowsazureproperty_not_found = 3045;

        /// <summary>
        /// dataagent_fail_to_connect_amazons3
        /// </summary>
        public const int dataagent_fail_to_connect_amazons3 = 3046;
     
        /// <summary>
        /// dataagent_fail_to_connect_windowsazure
        /// </summary>
        public const int dataagent_fail_to_connect_windowsazure = 3047;
        
        /// <summary>
        /// dataagent_fail_to_connect_to_aliyun
        /// </summary>
        public const int dataagent_fail_to_connect_aliyun = 3048;

        /// <summary>
        /// dataagent_local_backup_index_not_found
        /// </summary>
        public const int dataagent_local_backup_index_not_found = 3049;


        /// <summary>
        /// dataagent_local_backup_not_found
        /// </summary>
        public const int dataagent_local_backup_not_found = 3050;

        /// <summary>
        /// dataagent_full_backup_not_found
        /// </summary>
        public const int dataagent_full_backup_not_found = 3051;

        /// <summary>
        /// dataagent_local_backup_folder_not_set
        /// </summary>
        public const int dataagent_local_backup_folder_not_set = 3052;


        /// <summary>
        /// ftp properties not found
        /// </summary>
        public const int dataagent_ftpproperty_not_found = 3053;

        /// <summary>
        /// dataagent_fail_to_connect_ftpserver
        /// </summary>
        public const int dataagent_fail_to_connect_ftpserver = 3054;

        /// <summary>
        /// dataagent_fail_to_load_client_config
        /// </summary>
        public const int dataagent_fail_to_load_client_config = 3055;

        /// <summary>
        /// dataagent_fail_to_import_dataset
        /// </summary>
        public const int dataagent_fail_to_import_dataset = 3056;


        /// <summary>
        /// cross dataagent restore was disabled
        /// </summary>
        public const int dataagent_cross_da_restore_disabled = 3057;

        /// <summary>
        /// fail to create folder.
        /// </summary>
        public const int ftindex_fail_to_create_folder = 998900;

        /// <summary>
        /// Indexer not found.
        /// </summary>
        public const int ftindexer_not_found = 998901;

        /// <summary>
        /// Fail to submit search.
        /// </summary>
        public const int ftindex_fail_to_submit_search = 998902;

        /// <summary>
        /// Failed to index chunk.
        /// </summary>
        public const int ftindex_fail_to_index = 998903;


        /// <summary>
        /// No results found.
        /// </summary>
        public const int ftindex_no_results_found = 998904;

        /// <summary>
        /// Fail to connect to indexer.
        /// </summary>
        public const int ftindex_fail_to_connect_to_indexer = 998905;

        /// <summary>
        /// Fail to start task.
        /// </summary>
        public const int ftindex_fail_to_start = 998906;

        /// <summary>
        /// Fail to uninstall server as it has running tasks.
        /// </summary>
        public const int ftindexer_fail_to_uninstall_running_task = 998907;

        /// <summary>
        /// Failed to save configuration
        /// </summary>
        public const int ftindexerconfigure_fail_to_save_property = 998908;

        /// <summary>
        /// Failed to install FTIndexer as a service
        /// </summary>
        public const int ftindexer_fail_to_install_service = 998909;

        /// <summary>
        /// Failed to start FTINdexer as a service
        /// </summary>
        public const int ftindexer_fail_to_start_service = 998910;



        /// <summary>
        /// Uninstall FTIndexer failed.
        /// </summary>
        public const int ftindexer_fail_to_uninstall = 998911;

        /// <summary>
        /// Install FTIndexer failed.
        /// </summary>
        public const int ftindexer_fail_to_install = 998912;

        /// <summary>
        /// Indicate this ftindexer already has been installed somewhere.
        /// </summary>
        public const int ftindexer_already_installed = 998913;

        /// <summary>
        /// Failed to connect to DataServer
        /// </summary>
        public const int ftindex_fail_to_connect_to_dataserver = 998914;

        /// <summary>
        /// Message is not supported by this version.
        /// </summary>
        public const int message_not_supported = 999001;

        /// <summary>
        /// General failure
        /// </summary>
        public const int failure = 999999;

    }
    #endregion
}
