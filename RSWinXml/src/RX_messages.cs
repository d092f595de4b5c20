/*
 * Defines one RX_base subclass per XML element name, each returning its NodeName constant from
 * Name so that parsing and writing both use that element. Classes with a string constructor load
 * the first matching element from XML text, and those with an XPathNavigator constructor copy the
 * attributes of the node the navigator is on. fromXml2List gathers every matching element into a
 * list, or into a dictionary keyed by an attribute for two of the classes. Typed P_ properties
 * read and write through GetAttribute, GetLong and GetTime, and Aliases arrays let one lookup find
 * a value stored under several attribute spellings.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace RSWinXml
{
    // The message vocabulary: one class per XML element, its data in attributes named as its AttributeKey members.
    public class RX_ack : RX_base
    {
        public const string NodeName = "ack";
        /// <summary>
        /// Each member is an attribute spelling. Lookups ignore case and the P_ prefix, so
        /// P_errorcode and errorcode reach the same value, and the alias groups below tie the other
        /// error spellings together.
        /// </summary>
        public enum AttributeKey { ack_error_code, code, description, errcode, ERROR_CODE, errorcode, errormessage, event_code, EventCode, EvtCode, fault, faultmessage, message, P_errorcode }
        /// <summary>
        /// Sucess is 0, which is also what GetLong returns for a missing or non-numeric attribute,
        /// so a code lookup that finds nothing compares equal to Sucess.
        /// </summary>
        public const int Sucess = 0;
        public const int AgentShadowCopyException = 1003;
        public const int IncompatibleOSorMailboxVersion = 1005;
        public const int AgentNotDetected = 1006;

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;ack ERROR_CODE="5"/&gt;, GetAttribute("errorcode") misses "errorcode" and
        /// "P_errorcode" and then walks the first group: "code", "P_code", "errorcode",
        /// "P_errorcode", "errcode", "P_errcode", and finally "ERROR_CODE", which gives "5". If
        /// both code and ERROR_CODE are present, code wins because it comes first in the group.
        /// </summary>
        static readonly string[][] aliases = { new[] { "code", "errorcode", "errcode", "ERROR_CODE", "event_code", "EventCode", "EvtCode", "ack_error_code" }, new[] { "message", "errormessage", "description", "faultmessage" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_ack() { }
        /// <summary>
        /// Reads only the first ack element in the text. When none is found, the bag stays empty
        /// and every lookup returns null.
        /// </summary>
        public RX_ack(string xml) : base(xml) { }
    }

    /// <summary>
    /// The agent element, read from XML by fromXml2List or from a navigator node. Its id, name and
    /// type may arrive under different spellings, which the alias groups reconcile.
    /// </summary>
    public class RX_agent : RX_base
    {
        public const string NodeName = "agent";
        public enum AttributeKey { agent_id, agent_name, dataagent_id, name, P_agenttype_id }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;agent agent_id="7"/&gt;, P_id asks for "id", misses "id" and "P_id", finds
        /// "id" in the first group, and then hits "agent_id", returning "7".
        /// </summary>
        static readonly string[][] aliases = { new[] { "id", "agent_id" }, new[] { "name", "agent_name" }, new[] { "agenttype_id", "agenttype" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_agent() { }
        public RX_agent(XPathNavigator node) : base(node) { }
        public static List<RX_agent> fromXml2List(string xml) { return ListOf<RX_agent>(xml, NodeName); }
        /// <summary>
        /// Missing or non-numeric text reads as 0. The setter always writes "agenttype_id". If the
        /// element was parsed with "agenttype", both attributes are written afterwards, and the
        /// getter now sees "agenttype_id" first.
        /// </summary>
        public int P_agenttype_id { get { return (int)GetLong("agenttype_id"); } set { SetAttribute("agenttype_id", value.ToString()); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
    }

    /// <summary>
    /// There are no aliases, so P_id reads only "id" or "P_id". The int properties read 0 when
    /// their attribute is absent or not numeric.
    /// </summary>
    public class RX_agent_license : RX_base
    {
        public const string NodeName = "agent_license";

        protected override string Name { get { return NodeName; } }

        public RX_agent_license() { }
        public int P_id { get { return (int)GetLong("id"); } set { SetAttribute("id", value.ToString()); } }
        public int P_licensed { get { return (int)GetLong("licensed"); } set { SetAttribute("licensed", value.ToString()); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        public string P_os_arch { get { return GetAttribute("os_arch"); } set { SetAttribute("os_arch", value); } }
        public string P_os_category { get { return GetAttribute("os_category"); } set { SetAttribute("os_category", value); } }
        public string P_os_name { get { return GetAttribute("os_name"); } set { SetAttribute("os_name", value); } }
        public string P_os_version { get { return GetAttribute("os_version"); } set { SetAttribute("os_version", value); } }
        public int P_used { get { return (int)GetLong("used"); } set { SetAttribute("used", value.ToString()); } }
    }

    /// <summary>
    /// Agent types are keyed by their id text rather than by the parsed P_id number.
    /// </summary>
    public class RX_agenttype : RX_base
    {
        public const string NodeName = "agenttype";
        public enum AttributeKey { id, licensed, name }

        protected override string Name { get { return NodeName; } }

        public RX_agenttype() { }
        public RX_agenttype(XPathNavigator node) : base(node) { }
        /// <summary>
        /// The key is the raw id text. For example, &lt;agenttype id="3"/&gt; followed by
        /// &lt;agenttype id="3" name="x"/&gt; leaves one entry, the second. An element without an
        /// id is stored under "".
        /// </summary>
        public static Dictionary<string, RX_agenttype> fromXml2List(string xml) { return DictionaryOf<RX_agenttype>(xml, NodeName, "id"); }
        /// <summary>
        /// Parses the same text that keys the dictionary. "03" is stored under the key "03" but
        /// reads as 3 here.
        /// </summary>
        public int P_id { get { return (int)GetLong("id"); } set { SetAttribute("id", value.ToString()); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        public string P_os_arch { get { return GetAttribute("os_arch"); } set { SetAttribute("os_arch", value); } }
        public string P_os_category { get { return GetAttribute("os_category"); } set { SetAttribute("os_category", value); } }
        public string P_os_name { get { return GetAttribute("os_name"); } set { SetAttribute("os_name", value); } }
        public string P_os_version { get { return GetAttribute("os_version"); } set { SetAttribute("os_version", value); } }
    }

    /// <summary>
    /// A request element with no typed properties. browse_id and bucketname are set with
    /// SetAttribute and written by ToXml exactly as given.
    /// </summary>
    public class RX_aliyun_bucket_browse : RX_base
    {
        public const string NodeName = "aliyun_bucket_browse";
        public enum AttributeKey { browse_id, bucketname }

        protected override string Name { get { return NodeName; } }

        public RX_aliyun_bucket_browse() { }
    }

    /// <summary>
    /// Same shape as the element above under its own element name, so both carry browse_id and
    /// bucketname the same way.
    /// </summary>
    public class RX_amazons3_bucket_browse : RX_base
    {
        public const string NodeName = "amazons3_bucket_browse";
        public enum AttributeKey { browse_id, bucketname }

        protected override string Name { get { return NodeName; } }

        public RX_amazons3_bucket_browse() { }
    }

    /// <summary>
    /// Collected by fromXml2List. id, dataset_id and volumename are plain strings with no aliases,
    /// so only those spellings or their P_ forms are found.
    /// </summary>
    public class RX_bmrcontent : RX_base
    {
        public const string NodeName = "bmrcontent";

        protected override string Name { get { return NodeName; } }

        public RX_bmrcontent() { }
        public static List<RX_bmrcontent> fromXml2List(string xml) { return ListOf<RX_bmrcontent>(xml, NodeName); }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public string P_volumename { get { return GetAttribute("volumename"); } set { SetAttribute("volumename", value); } }
    }

    /// <summary>
    /// Declares no keys or typed properties; its attributes are reached only through the untyped
    /// SetAttribute and GetAttribute.
    /// </summary>
    public class RX_chunk : RX_base
    {
        public const string NodeName = "chunk";

        protected override string Name { get { return NodeName; } }

        public RX_chunk() { }
    }

    public class RX_console : RX_base
    {
        public const string NodeName = "console";
        /// <summary>
        /// user_id and userid are separate attributes with no alias joining them, so
        /// GetAttribute("userid") does not find a value stored as user_id.
        /// </summary>
        public enum AttributeKey { CONSOLE_ID, consolehostname, consoleport, sessionid, user_id, userid }

        protected override string Name { get { return NodeName; } }

        public RX_console() { }
    }

    public class RX_console_agenttype_list_get : RX_base
    {
        public const string NodeName = "console_agenttype_list_get";
        public enum AttributeKey { dataagent_id, errmsg }

        protected override string Name { get { return NodeName; } }

        public RX_console_agenttype_list_get() { }
        /// <summary>
        /// Loads the first element of this name, after which errmsg and dataagent_id can be read
        /// with GetAttribute.
        /// </summary>
        public RX_console_agenttype_list_get(string xml) : base(xml) { }
    }

    public class RX_console_dataagent_file_list_get : RX_base
    {
        public const string NodeName = "console_dataagent_file_list_get";
        /// <summary>
        /// depth and includeHiddenFiles are kept as text, so callers convert them themselves; the
        /// numeric helpers are protected.
        /// </summary>
        public enum AttributeKey { dataagent_id, depth, errmsg, includeHiddenFiles, parentPath }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_file_list_get() { }
        /// <summary>
        /// Loads the first matching element only; the errmsg in any later element of the same name
        /// is ignored.
        /// </summary>
        public RX_console_dataagent_file_list_get(string xml) : base(xml) { }
    }

    public class RX_console_dataagent_list_get : RX_base
    {
        public const string NodeName = "console_dataagent_list_get";
        /// <summary>
        /// dataagent_id, dataagentpool_id and dataserver_id are distinct attributes with no aliases
        /// between them.
        /// </summary>
        public enum AttributeKey { appendVDS, dataagent_id, dataagentpool_id, dataserver_id, errmsg }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_list_get() { }
        /// <summary>
        /// With null, empty or malformed XML the instance is empty rather than an exception being
        /// thrown, so a null errmsg does not prove that a matching element was present.
        /// </summary>
        public RX_console_dataagent_list_get(string xml) : base(xml) { }
    }

    public class RX_console_dataagent_localbackup_mount : RX_base
    {
        public const string NodeName = "console_dataagent_localbackup_mount";
        /// <summary>
        /// backuptime is plain text here because SetTime is protected. A caller sets whatever
        /// representation the receiver expects.
        /// </summary>
        public enum AttributeKey { backuptime, dataagent_id, dataset_id, userid }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_localbackup_mount() { }
    }

    public class RX_console_dataagent_log_list_get : RX_base
    {
        public const string NodeName = "console_dataagent_log_list_get";
        /// <summary>
        /// Only dataagent_id and userid are named. Both are written exactly as set, so text
        /// containing &amp; or quotes needs FormatXml first.
        /// </summary>
        public enum AttributeKey { dataagent_id, userid }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_log_list_get() { }
    }

    public class RX_console_dataagent_logs_download : RX_base
    {
        /// <summary>
        /// Declares no keys; any attributes are added with SetAttribute.
        /// </summary>
        public const string NodeName = "console_dataagent_logs_download";

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_logs_download() { }
    }

    public class RX_console_dataagent_service_restart : RX_base
    {
        public const string NodeName = "console_dataagent_service_restart";
        /// <summary>
        /// Carries the same two keys as the log list request, under its own element name.
        /// </summary>
        public enum AttributeKey { dataagent_id, userid }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagent_service_restart() { }
    }

    public class RX_console_dataagentrouting_list_get : RX_base
    {
        public const string NodeName = "console_dataagentrouting_list_get";
        /// <summary>
        /// Has a string constructor, so the routing list request can be loaded back from XML and
        /// its errmsg read.
        /// </summary>
        public enum AttributeKey { dataagent_id, dataserver_id, errmsg }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataagentrouting_list_get() { }
        public RX_console_dataagentrouting_list_get(string xml) : base(xml) { }
    }

    public class RX_console_dataserver_local_data_import : RX_base
    {
        public const string NodeName = "console_dataserver_local_data_import";
        /// <summary>
        /// Data_Folder is stored as given. Because names ignore case, GetAttribute("data_folder")
        /// finds it too.
        /// </summary>
        public enum AttributeKey { Data_Folder }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataserver_local_data_import() { }
    }

    public class RX_console_dataset_exmbfolder_get : RX_base
    {
        public const string NodeName = "console_dataset_exmbfolder_get";
        /// <summary>
        /// Id and IncludeAll are plain attributes, and IncludeAll's text is not interpreted by this
        /// class.
        /// </summary>
        public enum AttributeKey { Id, IncludeAll }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_exmbfolder_get() { }
    }

    public class RX_console_dataset_exmbitem_browse : RX_base
    {
        public const string NodeName = "console_dataset_exmbitem_browse";
        /// <summary>
        /// StartDate and EndDate are plain attributes here; no typed time property converts them.
        /// </summary>
        public enum AttributeKey { EndDate, ExmbfolderId, Id, IncludeAll, Keywords, StartDate }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_exmbitem_browse() { }
    }

    public class RX_console_dataset_fs_browse : RX_base
    {
        public const string NodeName = "console_dataset_fs_browse";
        /// <summary>
        /// message and path_name can be read back after loading from XML. path_name travels
        /// unescaped once parsed and is escaped again if the element is written.
        /// </summary>
        public enum AttributeKey { dataset_id, fscontent_id, include_only_exists, message, path_name }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_fs_browse() { }
        public RX_console_dataset_fs_browse(string xml) : base(xml) { }
    }

    public class RX_console_dataset_get : RX_base
    {
        public const string NodeName = "console_dataset_get";
        /// <summary>
        /// event_message is a separate attribute from the message used by neighbouring classes, and
        /// no alias joins them.
        /// </summary>
        public enum AttributeKey { dataset_id, event_message, fscontent_id }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_get() { }
        public RX_console_dataset_get(string xml) : base(xml) { }
    }

    public class RX_console_dataset_list_get : RX_base
    {
        public const string NodeName = "console_dataset_list_get";
        /// <summary>
        /// agent_id and dataagent_id are distinct keys with no alias between them.
        /// </summary>
        public enum AttributeKey { agent_id, dataagent_id, message }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_list_get() { }
        public RX_console_dataset_list_get(string xml) : base(xml) { }
    }

    public class RX_console_dataset_restore_pot : RX_base
    {
        public const string NodeName = "console_dataset_restore_pot";
        /// <summary>
        /// unchanged_reason is read as text through GetAttribute after loading.
        /// </summary>
        public enum AttributeKey { dataset_id, unchanged_reason }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_restore_pot() { }
        public RX_console_dataset_restore_pot(string xml) : base(xml) { }
    }

    public class RX_console_dataset_task_details_get : RX_base
    {
        public const string NodeName = "console_dataset_task_details_get";
        /// <summary>
        /// Keys use mixed case, but lookups ignore case, so GetAttribute("start_index") finds
        /// Start_Index.
        /// </summary>
        public enum AttributeKey { Dataset_Id, FSContent_Id, Search_Term, Start_Index, Task_Id, Total_Returns }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_task_details_get() { }
    }

    public class RX_console_dataset_task_history_get : RX_base
    {
        public const string NodeName = "console_dataset_task_history_get";
        /// <summary>
        /// timestamp_finished_from is plain text; no epoch conversion is applied to it.
        /// </summary>
        public enum AttributeKey { dataset_id, taskgroup_taskcode, timestamp_finished_from, updated_dataset_index }

        protected override string Name { get { return NodeName; } }

        public RX_console_dataset_task_history_get() { }
    }

    public class RX_console_exmbcontent_check : RX_base
    {
        public const string NodeName = "console_exmbcontent_check";
        /// <summary>
        /// Values such as profile and password are written exactly as set, so text containing &amp;
        /// or quotes must pass through FormatXml before SetAttribute.
        /// </summary>
        public enum AttributeKey { exchangeserver, password, profile }

        protected override string Name { get { return NodeName; } }

        public RX_console_exmbcontent_check() { }
    }

    public class RX_console_fsobject_versions : RX_base
    {
        public const string NodeName = "console_fsobject_versions";
        /// <summary>
        /// Shares fscontent_id, include_only_exists, message and path_name with the fs browse
        /// element but is written under its own name.
        /// </summary>
        public enum AttributeKey { fscontent_id, include_only_exists, message, path_name }

        protected override string Name { get { return NodeName; } }

        public RX_console_fsobject_versions() { }
        public RX_console_fsobject_versions(string xml) : base(xml) { }
    }

    public class RX_console_license_update : RX_base
    {
        public const string NodeName = "console_license_update";
        /// <summary>
        /// license is written as given, so any markup characters in it must be escaped by the
        /// caller first.
        /// </summary>
        public enum AttributeKey { license, userid }

        protected override string Name { get { return NodeName; } }

        public RX_console_license_update() { }
    }

    public class RX_console_property_get : RX_base
    {
        public const string NodeName = "console_property_get";
        /// <summary>
        /// platform is plain text here, unlike the int P_platform of the property element.
        /// </summary>
        public enum AttributeKey { dataagent_id, platform }

        protected override string Name { get { return NodeName; } }

        public RX_console_property_get() { }
    }

    public class RX_console_property_update : RX_base
    {
        public const string NodeName = "console_property_update";
        /// <summary>
        /// Carries only dataagent_id.
        /// </summary>
        public enum AttributeKey { dataagent_id }

        protected override string Name { get { return NodeName; } }

        public RX_console_property_update() { }
    }

    public class RX_console_report_dataagent_get : RX_base
    {
        public const string NodeName = "console_report_dataagent_get";
        /// <summary>
        /// Because parsed values are returned unescaped, XML carried in REPORTXML comes back as
        /// markup text, and it is escaped again if this element is written.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_dataagent_get() { }
        public RX_console_report_dataagent_get(string xml) : base(xml) { }
    }

    public class RX_console_report_dataserver_get : RX_base
    {
        public const string NodeName = "console_report_dataserver_get";
        /// <summary>
        /// Same keys as the other report requests; only the element name differs.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_dataserver_get() { }
        public RX_console_report_dataserver_get(string xml) : base(xml) { }
    }

    public class RX_console_report_dataset : RX_base
    {
        /// <summary>
        /// Each row comes from one element through fromXml2List. The time columns are epoch
        /// milliseconds converted by GetTime.
        /// </summary>
        public const string NodeName = "console_report_dataset";

        protected override string Name { get { return NodeName; } }

        public RX_console_report_dataset() { }
        public static List<RX_console_report_dataset> fromXml2List(string xml) { return ListOf<RX_console_report_dataset>(xml, NodeName); }
        public string P_col_agent_id { get { return GetAttribute("col_agent_id"); } set { SetAttribute("col_agent_id", value); } }
        public int P_col_capability { get { return (int)GetLong("col_capability"); } set { SetAttribute("col_capability", value.ToString()); } }
        /// <summary>
        /// For example, col_ctime="0" or a missing col_ctime reads as DateTime.MinValue, and a
        /// value of 86400000 reads as one day after the epoch in local time.
        /// </summary>
        public DateTime P_col_ctime { get { return GetTime("col_ctime"); } set { SetTime("col_ctime", value); } }
        public string P_col_dataset_id { get { return GetAttribute("col_dataset_id"); } set { SetAttribute("col_dataset_id", value); } }
        public string P_col_dataset_name { get { return GetAttribute("col_dataset_name"); } set { SetAttribute("col_dataset_name", value); } }
        public DateTime P_col_last_completed_time { get { return GetTime("col_last_completed_time"); } set { SetTime("col_last_completed_time", value); } }
        public DateTime P_col_last_failed_time { get { return GetTime("col_last_failed_time"); } set { SetTime("col_last_failed_time", value); } }
        public DateTime P_col_last_killed_time { get { return GetTime("col_last_killed_time"); } set { SetTime("col_last_killed_time", value); } }
        /// <summary>
        /// Reads the attribute spelled col_last_suspened_time, and the setter writes that same
        /// spelling.
        /// </summary>
        public DateTime P_col_last_suspened_time { get { return GetTime("col_last_suspened_time"); } set { SetTime("col_last_suspened_time", value); } }
        public string P_col_notes { get { return GetAttribute("col_notes"); } set { SetAttribute("col_notes", value); } }
        /// <summary>
        /// Read as a full long, so sizes beyond the int range are kept, unlike the int-cast
        /// columns.
        /// </summary>
        public long P_col_sizeinbytes { get { return GetLong("col_sizeinbytes"); } set { SetAttribute("col_sizeinbytes", value.ToString()); } }
        /// <summary>
        /// Cast to int from GetLong, so a missing status reads as 0.
        /// </summary>
        public int P_col_status { get { return (int)GetLong("col_status"); } set { SetAttribute("col_status", value.ToString()); } }
    }

    public class RX_console_report_dataset_get : RX_base
    {
        public const string NodeName = "console_report_dataset_get";
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_dataset_get() { }
        public RX_console_report_dataset_get(string xml) : base(xml) { }
        /// <summary>
        /// The typed properties read this element's own attributes; they have no aliases, so only
        /// these spellings and their P_ forms are found.
        /// </summary>
        public string P_dataagent_id { get { return GetAttribute("dataagent_id"); } set { SetAttribute("dataagent_id", value); } }
        /// <summary>
        /// deliverymethod and outputformat read as 0 when absent or not numeric.
        /// </summary>
        public int P_deliverymethod { get { return (int)GetLong("deliverymethod"); } set { SetAttribute("deliverymethod", value.ToString()); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public int P_outputformat { get { return (int)GetLong("outputformat"); } set { SetAttribute("outputformat", value.ToString()); } }
        public string P_reportname { get { return GetAttribute("reportname"); } set { SetAttribute("reportname", value); } }
    }

    public class RX_console_report_event_get : RX_base
    {
        public const string NodeName = "console_report_event_get";
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_event_get() { }
        /// <summary>
        /// Loads the first console_report_event_get element only.
        /// </summary>
        public RX_console_report_event_get(string xml) : base(xml) { }
    }

    public class RX_console_report_retrieve : RX_base
    {
        public const string NodeName = "console_report_retrieve";
        /// <summary>
        /// Keys are upper case, but lookups ignore case. STARTDATE and ENDDATE are plain text.
        /// </summary>
        public enum AttributeKey { ENDDATE, RETRIEVECLASS, STARTDATE, USER_ID }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_retrieve() { }
    }

    public class RX_console_report_storage_get : RX_base
    {
        public const string NodeName = "console_report_storage_get";
        /// <summary>
        /// Storage report request with the common report keys.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_storage_get() { }
        public RX_console_report_storage_get(string xml) : base(xml) { }
    }

    public class RX_console_report_task_detail_get : RX_base
    {
        public const string NodeName = "console_report_task_detail_get";
        /// <summary>
        /// Task detail report request with the common report keys.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_task_detail_get() { }
        public RX_console_report_task_detail_get(string xml) : base(xml) { }
    }

    public class RX_console_report_task_get : RX_base
    {
        public const string NodeName = "console_report_task_get";
        /// <summary>
        /// Task report request with the common report keys.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_task_get() { }
        public RX_console_report_task_get(string xml) : base(xml) { }
    }

    public class RX_console_report_user_activity_get : RX_base
    {
        public const string NodeName = "console_report_user_activity_get";
        /// <summary>
        /// User activity report request with the common report keys.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_user_activity_get() { }
        public RX_console_report_user_activity_get(string xml) : base(xml) { }
    }

    public class RX_console_report_user_get : RX_base
    {
        public const string NodeName = "console_report_user_get";
        /// <summary>
        /// User report request with the common report keys.
        /// </summary>
        public enum AttributeKey { ATTR_CONSOLE_ID, REPORTXML }

        protected override string Name { get { return NodeName; } }

        public RX_console_report_user_get() { }
        public RX_console_report_user_get(string xml) : base(xml) { }
    }

    public class RX_console_schedule_get : RX_base
    {
        public const string NodeName = "console_schedule_get";
        /// <summary>
        /// StrData is returned unescaped after parsing, so structured text inside it can be handed
        /// on as is.
        /// </summary>
        public enum AttributeKey { SchedID, StrData }

        protected override string Name { get { return NodeName; } }

        public RX_console_schedule_get() { }
        public RX_console_schedule_get(string xml) : base(xml) { }
    }

    public class RX_console_schedule_list_get : RX_base
    {
        public const string NodeName = "console_schedule_list_get";
        /// <summary>
        /// Schedlist and runinnextsec are plain attributes, and nothing here parses Schedlist.
        /// </summary>
        public enum AttributeKey { DataagentId, DataserverId, DatasetId, runinnextsec, SchedId, Schedlist, Schedtype }

        protected override string Name { get { return NodeName; } }

        public RX_console_schedule_list_get() { }
        public RX_console_schedule_list_get(string xml) : base(xml) { }
    }

    public class RX_console_task_history_list_get : RX_base
    {
        public const string NodeName = "console_task_history_list_get";
        /// <summary>
        /// Xml_Response is text; after loading it is unescaped and ready for a further parse.
        /// </summary>
        public enum AttributeKey { Dataagent_Id, Dataserver_Id, Dataset_Id, End_Time, Mountpathpool_Id, Sched_Id, Start_Time, Task_Id, Taskstate_Id, User_Id, Xml_Response }

        protected override string Name { get { return NodeName; } }

        public RX_console_task_history_list_get() { }
        public RX_console_task_history_list_get(string xml) : base(xml) { }
    }

    public class RX_console_task_list_get : RX_base
    {
        public const string NodeName = "console_task_list_get";
        /// <summary>
        /// Same keys as the task history list element under a different element name.
        /// </summary>
        public enum AttributeKey { Dataagent_Id, Dataserver_Id, Dataset_Id, End_Time, Mountpathpool_Id, Sched_Id, Start_Time, Task_Id, Taskstate_Id, User_Id, Xml_Response }

        protected override string Name { get { return NodeName; } }

        public RX_console_task_list_get() { }
        public RX_console_task_list_get(string xml) : base(xml) { }
    }

    public class RX_console_task_object_history_list_get : RX_base
    {
        public const string NodeName = "console_task_object_history_list_get";
        /// <summary>
        /// Error_Code is text here; no numeric property reads it.
        /// </summary>
        public enum AttributeKey { Error_Code, Task_Id }

        protected override string Name { get { return NodeName; } }

        public RX_console_task_object_history_list_get() { }
    }

    public class RX_dataagent : RX_base
    {
        public const string NodeName = "dataagent";
        public enum AttributeKey { address, dataagent_id, dataagent_name, dataagentpool_id, gb, lasthours, notes }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;dataagent dataagent_name="a"/&gt;, GetAttribute("name") misses "name" and
        /// "P_name", then the second group yields "dataagent_name".
        /// </summary>
        static readonly string[][] aliases = { new[] { "id", "dataagent_id" }, new[] { "name", "dataagent_name" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_dataagent() { }
        public RX_dataagent(string xml) : base(xml) { }
        /// <summary>
        /// Copies the attributes of the navigator's current node; a null navigator leaves the
        /// instance empty.
        /// </summary>
        public RX_dataagent(XPathNavigator node) : base(node) { }
        public string P_cloud_id { get { return GetAttribute("cloud_id"); } set { SetAttribute("cloud_id", value); } }
        public string P_hostname { get { return GetAttribute("hostname"); } set { SetAttribute("hostname", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        /// <summary>
        /// Reads 0 when port is missing or not numeric.
        /// </summary>
        public int P_port { get { return (int)GetLong("port"); } set { SetAttribute("port", value.ToString()); } }
        public string P_user_id { get { return GetAttribute("user_id"); } set { SetAttribute("user_id", value); } }
    }

    public class RX_dataagent_license : RX_base
    {
        public const string NodeName = "dataagent_license";

        protected override string Name { get { return NodeName; } }

        public RX_dataagent_license() { }
        /// <summary>
        /// Counts read as 0 when absent or not numeric, so a missing count and a zero count look
        /// the same.
        /// </summary>
        public int P_licensed { get { return (int)GetLong("licensed"); } set { SetAttribute("licensed", value.ToString()); } }
        public string P_os_category { get { return GetAttribute("os_category"); } set { SetAttribute("os_category", value); } }
        public int P_used { get { return (int)GetLong("used"); } set { SetAttribute("used", value.ToString()); } }
    }

    public class RX_dataagent_log_download : RX_base
    {
        public const string NodeName = "dataagent_log_download";
        /// <summary>
        /// logname is written exactly as set.
        /// </summary>
        public enum AttributeKey { dataagent_id, logname }

        protected override string Name { get { return NodeName; } }

        public RX_dataagent_log_download() { }
    }

    public class RX_dataagent_logs_download : RX_base
    {
        public const string NodeName = "dataagent_logs_download";
        /// <summary>
        /// startdate is plain text with no time conversion.
        /// </summary>
        public enum AttributeKey { dataagent_id, startdate }

        protected override string Name { get { return NodeName; } }

        public RX_dataagent_logs_download() { }
    }

    public class RX_dataagentproperty : RX_base
    {
        public const string NodeName = "dataagentproperty";

        protected override string Name { get { return NodeName; } }

        public RX_dataagentproperty() { }
        /// <summary>
        /// Keys by the name attribute, found as "name" or "P_name". Duplicate names keep the last
        /// element, and the keys compare case-sensitively.
        /// </summary>
        public static Dictionary<string, RX_dataagentproperty> fromXml2List(string xml) { return DictionaryOf<RX_dataagentproperty>(xml, NodeName, "name"); }
        public string P_dataagent_id { get { return GetAttribute("dataagent_id"); } set { SetAttribute("dataagent_id", value); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        /// <summary>
        /// value comes back unescaped after parsing.
        /// </summary>
        public string P_value { get { return GetAttribute("value"); } set { SetAttribute("value", value); } }
    }

    public class RX_dataagentrouting : RX_base
    {
        public const string NodeName = "dataagentrouting";

        protected override string Name { get { return NodeName; } }

        /// <summary>
        /// Declares no keys; attributes are reached through GetAttribute and SetAttribute.
        /// </summary>
        public RX_dataagentrouting() { }
    }

    public class RX_dataserver : RX_base
    {
        public const string NodeName = "dataserver";
        /// <summary>
        /// Capitalised keys still match lower-case attributes because lookups ignore case.
        /// </summary>
        public enum AttributeKey { Dataserver_id, Server_ip_address, Server_name }

        protected override string Name { get { return NodeName; } }

        public RX_dataserver() { }
    }

    public class RX_dataserver_license : RX_base
    {
        public const string NodeName = "dataserver_license";

        protected override string Name { get { return NodeName; } }

        public RX_dataserver_license() { }
        /// <summary>
        /// Same license counters as the agent license element, without an id.
        /// </summary>
        public int P_licensed { get { return (int)GetLong("licensed"); } set { SetAttribute("licensed", value.ToString()); } }
        public string P_os_category { get { return GetAttribute("os_category"); } set { SetAttribute("os_category", value); } }
        public int P_used { get { return (int)GetLong("used"); } set { SetAttribute("used", value.ToString()); } }
    }

    public class RX_dataset : RX_base
    {
        public const string NodeName = "dataset";
        public enum AttributeKey { agent_id, dataset_id, dataset_name, DatasetId, id }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;dataset DatasetId="9"/&gt;, P_id tries "id", "P_id", "dataset_id" and
        /// "P_dataset_id", then reaches "DatasetId" and returns "9".
        /// </summary>
        static readonly string[][] aliases = { new[] { "id", "dataset_id", "DatasetId" }, new[] { "name", "dataset_name" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_dataset() { }
        public RX_dataset(XPathNavigator node) : base(node) { }
        public static List<RX_dataset> fromXml2List(string xml) { return ListOf<RX_dataset>(xml, NodeName); }
        public string P_agent_id { get { return GetAttribute("agent_id"); } set { SetAttribute("agent_id", value); } }
        public int P_attr { get { return (int)GetLong("attr"); } set { SetAttribute("attr", value.ToString()); } }
        public int P_capability { get { return (int)GetLong("capability"); } set { SetAttribute("capability", value.ToString()); } }
        public DateTime P_ctime { get { return GetTime("ctime"); } set { SetTime("ctime", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        public string P_notes { get { return GetAttribute("notes"); } set { SetAttribute("notes", value); } }
        /// <summary>
        /// A long, so large sizes are kept; missing sizes read as 0.
        /// </summary>
        public long P_sizeinbytes { get { return GetLong("sizeinbytes"); } set { SetAttribute("sizeinbytes", value.ToString()); } }
        /// <summary>
        /// Read-only with no alias, so it finds only agent_name or P_agent_name.
        /// </summary>
        public string P_agent_name { get { return GetAttribute("agent_name"); } }
        /// <summary>
        /// For example, sizeinbytes="1073741824" divides three times by 1024 and prints "1 GB".
        /// </summary>
        public string P_sizeString { get { return FormatBytes(P_sizeinbytes); } }
    }

    public class RX_dataset_extprop : RX_base
    {
        public const string NodeName = "dataset_extprop";

        protected override string Name { get { return NodeName; } }

        /// <summary>
        /// Declares no keys or typed properties.
        /// </summary>
        public RX_dataset_extprop() { }
    }

    public class RX_dataset_index_restore : RX_base
    {
        public const string NodeName = "dataset_index_restore";

        protected override string Name { get { return NodeName; } }

        public RX_dataset_index_restore() { }
        /// <summary>
        /// The only typed value is dataset_id.
        /// </summary>
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
    }

    public class RX_dbcontent : RX_base
    {
        public const string NodeName = "dbcontent";
        /// <summary>
        /// The keys name, sqlserver, username and password are separate from the typed dbname and
        /// dsname; those spellings are not aliased to them.
        /// </summary>
        public enum AttributeKey { name, password, sqlserver, username }

        protected override string Name { get { return NodeName; } }

        public RX_dbcontent() { }
        public static List<RX_dbcontent> fromXml2List(string xml) { return ListOf<RX_dbcontent>(xml, NodeName); }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
        public string P_dbname { get { return GetAttribute("dbname"); } set { SetAttribute("dbname", value); } }
        public string P_dsname { get { return GetAttribute("dsname"); } set { SetAttribute("dsname", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
    }

    public class RX_dbcontent_file : RX_base
    {
        public const string NodeName = "dbcontent_file";

        protected override string Name { get { return NodeName; } }

        public RX_dbcontent_file() { }
        /// <summary>
        /// Each dbcontent_file element becomes one item, in document order.
        /// </summary>
        public static List<RX_dbcontent_file> fromXml2List(string xml) { return ListOf<RX_dbcontent_file>(xml, NodeName); }
        public string P_dbcontent_id { get { return GetAttribute("dbcontent_id"); } set { SetAttribute("dbcontent_id", value); } }
        public string P_filename { get { return GetAttribute("filename"); } set { SetAttribute("filename", value); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
    }

    public class RX_event : RX_base
    {
        public const string NodeName = "event";
        public static class EventCode
        {
            /// <summary>
            /// Consecutive ushort constants from 5100 to 5112. Being nested constants, they need no
            /// RX_event instance.
            /// </summary>
            public const ushort CMD_CONSOLE_REPORT_RECORD_GET = 5100;
            public const ushort CMD_CONSOLE_REPORT_TASK_GET = 5101;
            public const ushort CMD_CONSOLE_REPORT_EVENT_GET = 5102;
            public const ushort CMD_CONSOLE_REPORT_STORAGE_GET = 5103;
            public const ushort CMD_CONSOLE_REPORT_DATAAGENT_GET = 5104;
            public const ushort CMD_CONSOLE_REPORT_DATASERVER_GET = 5105;
            public const ushort CMD_CONSOLE_REPORT_USER_GET = 5106;
            public const ushort CMD_CONSOLE_REPORT_USER_ACTIVITY_GET = 5107;
            public const ushort CMD_CONSOLE_REPORT_OPEN = 5108;
            public const ushort CMD_CONSOLE_REPORT_DELETE = 5109;
            public const ushort CMD_CONSOLE_REPORT_DATASET_GET = 5110;
            public const ushort CMD_CONSOLE_REPORT_GET_EXEC = 5111;
            public const ushort CMD_CONSOLE_REPORT_TASK_DETAIL_GET = 5112;
        }

        protected override string Name { get { return NodeName; } }

        public RX_event() { }
    }

    public class RX_excontent : RX_base
    {
        public const string NodeName = "excontent";
        /// <summary>
        /// The keys include xpath and logicalpath as plain text; only component, dataset_id and id
        /// have typed access.
        /// </summary>
        public enum AttributeKey { component, exchangehost, instanceId, logicalpath, oabpath, server, writerid, xpath }

        protected override string Name { get { return NodeName; } }

        public RX_excontent() { }
        public static List<RX_excontent> fromXml2List(string xml) { return ListOf<RX_excontent>(xml, NodeName); }
        public string P_component { get { return GetAttribute("component"); } set { SetAttribute("component", value); } }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
    }

    public class RX_exmbcontent : RX_base
    {
        public const string NodeName = "exmbcontent";

        protected override string Name { get { return NodeName; } }

        public RX_exmbcontent() { }
        /// <summary>
        /// Returns items with no typed properties, so every value is read with GetAttribute.
        /// </summary>
        public static List<RX_exmbcontent> fromXml2List(string xml) { return ListOf<RX_exmbcontent>(xml, NodeName); }
    }

    public class RX_fscontent : RX_base
    {
        public const string NodeName = "fscontent";
        /// <summary>
        /// fscontent_id is a key, but the only typed property is P_dataset_id.
        /// </summary>
        public enum AttributeKey { fscontent_id }

        protected override string Name { get { return NodeName; } }

        public RX_fscontent() { }
        public static List<RX_fscontent> fromXml2List(string xml) { return ListOf<RX_fscontent>(xml, NodeName); }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
    }

    public class RX_fsobject : RX_base
    {
        public const string NodeName = "fsobject";

        protected override string Name { get { return NodeName; } }

        public RX_fsobject() { }
        public static List<RX_fsobject> fromXml2List(string xml) { return ListOf<RX_fsobject>(xml, NodeName); }
        /// <summary>
        /// Both values are text, and path comes back unescaped after parsing.
        /// </summary>
        public string P_fscontent_id { get { return GetAttribute("fscontent_id"); } set { SetAttribute("fscontent_id", value); } }
        public string P_path { get { return GetAttribute("path"); } set { SetAttribute("path", value); } }
    }

    public class RX_fsobject_chunk : RX_base
    {
        public const string NodeName = "fsobject_chunk";

        protected override string Name { get { return NodeName; } }

        /// <summary>
        /// Declares no keys or typed properties.
        /// </summary>
        public RX_fsobject_chunk() { }
    }

    public class RX_fsobject_task : RX_base
    {
        public const string NodeName = "fsobject_task";

        protected override string Name { get { return NodeName; } }

        public RX_fsobject_task() { }
        public static List<RX_fsobject_task> fromXml2List(string xml) { return ListOf<RX_fsobject_task>(xml, NodeName); }
        /// <summary>
        /// id is read as text with no aliases.
        /// </summary>
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
    }

    public class RX_fspath : RX_base
    {
        public const string NodeName = "fspath";
        /// <summary>
        /// p_name is reached by P_name, because the P_ test ignores case: GetAttribute("name")
        /// misses "name", then tries "P_name", which matches a stored p_name.
        /// </summary>
        public enum AttributeKey { alias, backup_time, hashnumber, hometarget, isdir, p_name, p_tag, path, space }

        protected override string Name { get { return NodeName; } }

        public RX_fspath() { }
        public RX_fspath(XPathNavigator node) : base(node) { }
        public static List<RX_fspath> fromXml2List(string xml) { return ListOf<RX_fspath>(xml, NodeName); }
        public string P_content_id { get { return GetAttribute("content_id"); } set { SetAttribute("content_id", value); } }
        public string P_dataset_name { get { return GetAttribute("dataset_name"); } set { SetAttribute("dataset_name", value); } }
        /// <summary>
        /// modified is returned as raw text, not through GetTime.
        /// </summary>
        public string P_modified { get { return GetAttribute("modified"); } set { SetAttribute("modified", value); } }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        public string P_path { get { return GetAttribute("path"); } set { SetAttribute("path", value); } }
        /// <summary>
        /// Reads size through GetLong, so a missing or non-numeric size prints "0 B".
        /// </summary>
        public string P_sizeString { get { return FormatBytes(GetLong("size")); } }
    }

    public class RX_ftindexer_license : RX_base
    {
        public const string NodeName = "ftindexer_license";

        protected override string Name { get { return NodeName; } }

        public RX_ftindexer_license() { }
        /// <summary>
        /// The counters read 0 when absent.
        /// </summary>
        public int P_licensed { get { return (int)GetLong("licensed"); } set { SetAttribute("licensed", value.ToString()); } }
        public string P_os_category { get { return GetAttribute("os_category"); } set { SetAttribute("os_category", value); } }
        public int P_used { get { return (int)GetLong("used"); } set { SetAttribute("used", value.ToString()); } }
    }

    public class RX_ftpserver_bucket_browse : RX_base
    {
        public const string NodeName = "ftpserver_bucket_browse";
        /// <summary>
        /// Only bucketname is named.
        /// </summary>
        public enum AttributeKey { bucketname }

        protected override string Name { get { return NodeName; } }

        public RX_ftpserver_bucket_browse() { }
    }

    public class RX_license : RX_base
    {
        public const string NodeName = "license";
        /// <summary>
        /// LICENSE_VALID_TO and LICENSE_MAX_GB are text; nothing here converts them.
        /// </summary>
        public enum AttributeKey { COMPUTERNAME, LICENSE_EDITIONCODE, LICENSE_ERROR_CODE, LICENSE_MAX_GB, LICENSE_TYPE, LICENSE_VALID_TO }

        protected override string Name { get { return NodeName; } }

        public RX_license() { }
        public RX_license(string xml) : base(xml) { }
    }

    public class RX_local_backup_browse : RX_base
    {
        public const string NodeName = "local_backup_browse";
        /// <summary>
        /// Several timestamp spellings are listed with no aliases, so each is a separate attribute.
        /// </summary>
        public enum AttributeKey { backuptimestamp, dataset_id, path_name, startpath, timestamp, timestamp_backup }

        protected override string Name { get { return NodeName; } }

        public RX_local_backup_browse() { }
    }

    public class RX_local_backup_object_version_browse : RX_base
    {
        public const string NodeName = "local_backup_object_version_browse";
        /// <summary>
        /// timestamp is plain text.
        /// </summary>
        public enum AttributeKey { dataset_id, path, timestamp }

        protected override string Name { get { return NodeName; } }

        public RX_local_backup_object_version_browse() { }
    }

    public class RX_mountpath : RX_base
    {
        public const string NodeName = "mountpath";

        protected override string Name { get { return NodeName; } }

        /// <summary>
        /// Declares no keys or typed properties.
        /// </summary>
        public RX_mountpath() { }
    }

    public class RX_object_version_index_update : RX_base
    {
        public const string NodeName = "object_version_index_update";
        /// <summary>
        /// recovery_point_status is text; its numbers are named by the enum below.
        /// </summary>
        public enum AttributeKey { fscontent_id, path_name, recovery_point_status, task_id }
        /// <summary>
        /// 0 means restorable and 1 means non-restorable.
        /// </summary>
        public enum RecoveryPointStatus { RECOVERY_POINTS_RESTORABLE = 0, RECOVERY_POINTS_NON_RESTORABLE = 1 }

        protected override string Name { get { return NodeName; } }

        public RX_object_version_index_update() { }
    }

    public class RX_property : RX_base
    {
        public const string NodeName = "property";

        protected override string Name { get { return NodeName; } }

        public RX_property() { }
        public static List<RX_property> fromXml2List(string xml) { return ListOf<RX_property>(xml, NodeName); }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        /// <summary>
        /// Missing platform text reads as 0, which matches no eRX_platform member.
        /// </summary>
        public int P_platform { get { return (int)GetLong("platform"); } set { SetAttribute("platform", value.ToString()); } }
        public string P_value { get { return GetAttribute("value"); } set { SetAttribute("value", value); } }
    }

    public class RX_report : RX_base
    {
        public const string NodeName = "report";
        public enum AttributeKey { REPORT_ID }

        protected override string Name { get { return NodeName; } }

        public RX_report() { }
        /// <summary>
        /// Loads the first report element, and REPORT_ID is then read with GetAttribute.
        /// </summary>
        public RX_report(string xml) : base(xml) { }
    }

    public class RX_retention : RX_base
    {
        public const string NodeName = "retention";

        protected override string Name { get { return NodeName; } }

        /// <summary>
        /// Declares no keys or typed properties.
        /// </summary>
        public RX_retention() { }
    }

    public class RX_sched : RX_base
    {
        public const string NodeName = "sched";
        /// <summary>
        /// Holds both bare and P_ spellings, such as agent_id and P_agent_id. Lookups treat such a
        /// pair as one datum.
        /// </summary>
        public enum AttributeKey { after_backup, after_backup_timeout, after_replication, after_replication_timeout, agent_id, agenttype_id, b_execscript, before_backup, before_backup_timeout, before_replication, before_replication_timeout, dataset_id, origin_agent_id, P_active, P_adv_bandwidth, P_agenttype_id, P_backuptype, P_bandwidth_id, P_dataset_id, P_description, P_enabled, P_from_time, P_id, P_issync, P_mode_id, P_name, P_priority, P_sched_agent_id, P_sched_agenttype_id, P_sched_masteragent_id, P_scheduletype_id, P_to_time, P_user_id, priority, Recordtype, retention_count, retention_type, s_name, type_flag, uk_id, user_id }
        /// <summary>
        /// Implicit numbering gives One_Time 1, Hourly 2, Daily 3, Weekly 4, Monthly 5, Yearly 6
        /// and OnDemand 7.
        /// </summary>
        public enum schedtypeValue { NotSpecicified = 0, One_Time, Hourly, Daily, Weekly, Monthly, Yearly, OnDemand }
        /// <summary>
        /// Repeats OnDemand as 7, the same number as schedtypeValue.OnDemand.
        /// </summary>
        public enum ScheduleType { OnDemand = 7 }
        /// <summary>
        /// The values are distinct single bits: 1, 2 and 4.
        /// </summary>
        public enum BackupType { FullBackup = 1, IncrementalBackup = 2, DifferentialBackup = 4 }
        public enum Mode { OverWrite = 1 }
        /// <summary>
        /// Implicit numbering runs from 0 for SCHEDULE_RECORD_SCHEDULE to 5 for
        /// SCHEDULE_RECORD_COOKIEDEFERMENT.
        /// </summary>
        public enum recordTypeValue { SCHEDULE_RECORD_SCHEDULE = 0, SCHEDULE_RECORD_ENQUEUE, SCHEDULE_RECORD_MIRROR, SCHEDULE_RECORD_PREVIEW, SCHEDULE_RECORD_SMARTRUN, SCHEDULE_RECORD_COOKIEDEFERMENT }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;sched type_flag="7"/&gt;, GetAttribute("scheduletype_id") misses its own
        /// spelling and its P_ form, then walks the third group: "sched_type" and "P_sched_type",
        /// "scheduletype_id" and "P_scheduletype_id", then "type_flag", which gives "7".
        /// </summary>
        static readonly string[][] aliases = { new[] { "id", "uk_id" }, new[] { "name", "s_name" }, new[] { "sched_type", "scheduletype_id", "type_flag" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_sched() { }
        public RX_sched(string xml) : base(xml) { }
        /// <summary>
        /// Without typed properties, schedule values are read with GetAttribute, which applies the
        /// alias groups above.
        /// </summary>
        public static List<RX_sched> fromXml2List(string xml) { return ListOf<RX_sched>(xml, NodeName); }
    }

    public class RX_sched_fsobject : RX_base
    {
        public const string NodeName = "sched_fsobject";
        public enum AttributeKey { dataset_id, fspath, id, P_fspath, P_sched_id, sched_id }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;sched_fsobject P_fspath="a"/&gt;, P_fsobject_path misses "fsobject_path"
        /// and its P_ form, then the group tries "fspath" and "P_fspath", and finds "a".
        /// </summary>
        static readonly string[][] aliases = { new[] { "fspath", "fsobject_path" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_sched_fsobject() { }
        public static List<RX_sched_fsobject> fromXml2List(string xml) { return ListOf<RX_sched_fsobject>(xml, NodeName); }
        /// <summary>
        /// The setter writes "fsobject_path". An element parsed with fspath then carries both
        /// names, and the getter reads fsobject_path first.
        /// </summary>
        public string P_fsobject_path { get { return GetAttribute("fsobject_path"); } set { SetAttribute("fsobject_path", value); } }
    }

    public class RX_sched_param : RX_base
    {
        public const string NodeName = "sched_param";
        public enum AttributeKey { name, P_name, P_paramtype_id, P_value, param_key, param_type, param_value, type, value }
        /// <summary>
        /// Member names are parameter names as they appear in the name attribute; the enum values
        /// themselves carry no meaning here.
        /// </summary>
        public enum PARAM_NAME { backuptype, cloudtype, localbackup, localbackupfolder, PARAM_NAME_BACKUPFLAG, PARAM_NAME_CLOUDTYPE, PARAM_NAME_DESTDIR, PARAM_NAME_ENABLELOCALBACKUP, PARAM_NAME_REPLICATYPE, postbackupaction, restore_linux_dateformat, restore_map_file, restore_source, restore_to, restore_to_folder, restore_vhd, RestoreInplace, Server_Path }
        /// <summary>
        /// These are the numbers P_type reads: 1 for INT and 2 for STRING.
        /// </summary>
        public enum PARAM_TYPE { INT = 1, STRING = 2 }
        public enum PARAM_VALUE { Inplace = 1, NonInplace = 2, FTPServer = 3 }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: &lt;sched_param param_key="backuptype" paramtype_id="1" param_value="2"/&gt;
        /// gives P_name "backuptype", P_type 1 and P_value "2".
        /// </summary>
        static readonly string[][] aliases = { new[] { "name", "param_key" }, new[] { "type", "param_type", "paramtype_id" }, new[] { "value", "param_value" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_sched_param() { }
        public static List<RX_sched_param> fromXml2List(string xml) { return ListOf<RX_sched_param>(xml, NodeName); }
        public string P_name { get { return GetAttribute("name"); } set { SetAttribute("name", value); } }
        public string P_sched_id { get { return GetAttribute("sched_id"); } set { SetAttribute("sched_id", value); } }
        /// <summary>
        /// Missing or non-numeric type text reads as 0, which is neither PARAM_TYPE value.
        /// </summary>
        public int P_type { get { return (int)GetLong("type"); } set { SetAttribute("type", value.ToString()); } }
        public string P_value { get { return GetAttribute("value"); } set { SetAttribute("value", value); } }
    }

    public class RX_sendto_dataserver : RX_base
    {
        public const string NodeName = "sendto_dataserver";
        /// <summary>
        /// Capitalised keys still match lower-case attributes because lookups ignore case.
        /// </summary>
        public enum AttributeKey { Dataserver_id, Dataserver_ipaddress, Dataserver_name }

        protected override string Name { get { return NodeName; } }

        public RX_sendto_dataserver() { }
    }

    public class RX_syscontent : RX_base
    {
        public const string NodeName = "syscontent";
        /// <summary>
        /// sourcehost is a key; the only typed property is P_dataset_id.
        /// </summary>
        public enum AttributeKey { sourcehost }

        protected override string Name { get { return NodeName; } }

        public RX_syscontent() { }
        public static List<RX_syscontent> fromXml2List(string xml) { return ListOf<RX_syscontent>(xml, NodeName); }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
    }

    public class RX_task : RX_base
    {
        public const string NodeName = "task";
        /// <summary>
        /// Lists many spellings for the same task data; the alias groups below decide which
        /// spelling a typed property reads first.
        /// </summary>
        public enum AttributeKey { agent_id, AgentType, agenttype_id, backup_type, CreateTime, Dataserver_Id, Dataserver_IPAddress, Dataserver_Name, DataserverCaption, DataserverId, dataset_id, DatasetCaption, DataSetSize, DatasourceCaption, DatasourceId, FailureCode, from_sched, Id, islocalbackup, media_retention_count, MountPathPoolId, origin_agent_id, P_agent_id, P_cloud_id, P_dataset_id, P_id, P_remotehost, P_remoteport, P_sched_agent_id, P_sched_agenttype_id, P_sched_backuptype_id, P_sched_id, P_sched_priority, P_sched_trigger_mode_id, P_status_id, P_tasktype_id, P_user_id, PriorityCode, ProcObjects, ProcSize, sid, SnapTime, su_id, task_client_port, task_dataset_id, task_dataset_objects, task_dataset_size, task_error_code, task_expected_thruput, task_file_error_count, task_id, task_new_objects, task_new_size, task_phase, task_pid, task_server_hostname, task_server_port, task_state, task_total_objects, task_total_size, task_transmit_size, task_type, task_unprocessed_objects, task_unprocessed_size, task_user_id, TaskPhase, TaskState, Taskstate_Id, TaskType, to_agentport, to_hostname, TotalObjects, user_id, UserCode }
        /// <summary>
        /// Values compared against P_tasktype_id: 1 is Backup and 4 is Restore.
        /// </summary>
        public enum TaskType { Backup = 1, Restore = 4 }
        public enum Status { Created = 2 }
        public enum TaskTriggerMode { NONE = 0 }
        public enum TaskPhase { PREPARE = 0, RUNNING = 2 }
        /// <summary>
        /// PENDING is 0x02 and WARNING is 0x4000, both read through P_taskstate_id.
        /// </summary>
        public enum TaskState { PENDING = 0x02, WARNING = 0x4000 }

        protected override string Name { get { return NodeName; } }
        /// <summary>
        /// Trace: on &lt;task task_total_size="1536"/&gt;, P_totalSizeString asks for "totalSize",
        /// misses it and "P_totalSize", then the group yields "task_total_size" and prints "1.5
        /// KB". P_id reaches "Id" or "task_id" the same way.
        /// </summary>
        static readonly string[][] aliases = { new[] { "Id", "task_id" }, new[] { "TaskState", "task_state", "taskstate_id" }, new[] { "TaskPhase", "task_phase", "phase" }, new[] { "TaskType", "task_type", "tasktype_id", "command" }, new[] { "dataset_id", "task_dataset_id" }, new[] { "TotalObjects", "task_total_objects" }, new[] { "totalSize", "task_total_size" }, new[] { "transmitSize", "task_transmit_size" }, new[] { "newsize", "task_new_size" }, new[] { "newobjects", "task_new_objects" }, new[] { "datasetobjects", "task_dataset_objects" }, new[] { "datasetsize", "DataSetSize", "task_dataset_size" } };
        protected override string[][] Aliases { get { return aliases; } }

        public RX_task() { }
        public static List<RX_task> fromXml2List(string xml) { return ListOf<RX_task>(xml, NodeName); }
        public int P_agenttype_id { get { return (int)GetLong("agenttype_id"); } set { SetAttribute("agenttype_id", value.ToString()); } }
        public string P_dataset_id { get { return GetAttribute("dataset_id"); } set { SetAttribute("dataset_id", value); } }
        /// <summary>
        /// Reads datasetobjects first, then the group's task_dataset_objects.
        /// </summary>
        public long P_datasetobjects { get { return GetLong("datasetobjects"); } set { SetAttribute("datasetobjects", value.ToString()); } }
        public string P_datasetsizeString { get { return FormatBytes(GetLong("datasetsize")); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public long P_newobjects { get { return GetLong("newobjects"); } set { SetAttribute("newobjects", value.ToString()); } }
        public string P_newsizeString { get { return FormatBytes(GetLong("newsize")); } }
        /// <summary>
        /// ProcObjects in XML matches procObjects because names ignore case. Setting it keeps the
        /// parsed ProcObjects spelling and clears the escape mark.
        /// </summary>
        public long P_procObjects { get { return GetLong("procObjects"); } set { SetAttribute("procObjects", value.ToString()); } }
        public long P_procSize { get { return GetLong("procSize"); } set { SetAttribute("procSize", value.ToString()); } }
        public string P_procSizeString { get { return FormatBytes(GetLong("procSize")); } }
        public int P_taskstate_id { get { return (int)GetLong("taskstate_id"); } set { SetAttribute("taskstate_id", value.ToString()); } }
        /// <summary>
        /// Reads the TaskType group in order: TaskType, task_type, tasktype_id, then command.
        /// </summary>
        public int P_tasktype_id { get { return (int)GetLong("tasktype_id"); } set { SetAttribute("tasktype_id", value.ToString()); } }
        public long P_totalSize { get { return GetLong("totalSize"); } set { SetAttribute("totalSize", value.ToString()); } }
        public string P_totalSizeString { get { return FormatBytes(GetLong("totalSize")); } }
        /// <summary>
        /// Reads transmitSize, then falls back to task_transmit_size through its group.
        /// </summary>
        public string P_transmitSizeString { get { return FormatBytes(GetLong("transmitSize")); } }
    }

    public class RX_user_license : RX_base
    {
        public const string NodeName = "user_license";

        protected override string Name { get { return NodeName; } }

        public RX_user_license() { }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public int P_licensed { get { return (int)GetLong("licensed"); } set { SetAttribute("licensed", value.ToString()); } }
        /// <summary>
        /// The counters read 0 when absent or not numeric.
        /// </summary>
        public int P_used { get { return (int)GetLong("used"); } set { SetAttribute("used", value.ToString()); } }
    }

    public class RX_users : RX_base
    {
        public const string NodeName = "users";
        public enum AttributeKey { communityid, expire }

        protected override string Name { get { return NodeName; } }

        public RX_users() { }
        public string P_email { get { return GetAttribute("email"); } set { SetAttribute("email", value); } }
        /// <summary>
        /// expire holds epoch milliseconds; 0 or a missing value reads as DateTime.MinValue, and
        /// setting MinValue writes 0.
        /// </summary>
        public DateTime P_expire { get { return GetTime("expire"); } set { SetTime("expire", value); } }
        public string P_id { get { return GetAttribute("id"); } set { SetAttribute("id", value); } }
        public string P_notes { get { return GetAttribute("notes"); } set { SetAttribute("notes", value); } }
        public string P_username { get { return GetAttribute("username"); } set { SetAttribute("username", value); } }
    }

    public class RX_vssadmin : RX_base
    {
        public const string NodeName = "vssadmin";
        /// <summary>
        /// error, error_desc and errormessage are separate attributes with no aliases between them.
        /// </summary>
        public enum AttributeKey { drive, error, error_desc, errormessage, shadowid, shadowids, snapsetid, snapshotsetid, source }

        protected override string Name { get { return NodeName; } }

        public RX_vssadmin() { }
    }

    public class RX_windowsazure_container_browse : RX_base
    {
        public const string NodeName = "windowsazure_container_browse";
        /// <summary>
        /// accountkey and container are written exactly as set, so markup characters need FormatXml
        /// first.
        /// </summary>
        public enum AttributeKey { accountkey, browse_id, container }

        protected override string Name { get { return NodeName; } }

        public RX_windowsazure_container_browse() { }
    }
}
