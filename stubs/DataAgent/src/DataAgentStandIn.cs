// Stand-in for the DraneVel data agent service, the backup engine that the console (DorvoRix) is the
// front end of and that is not part of this repository. It listens on 127.0.0.1, speaks the console's
// messages through RSWinConnection, and answers each from the state it keeps, which starts from a seed
// file (XML): the data agent, its agents and agent types, datasets with their contents and local backups,
// tasks, schedules, replication sites with their credentials and backups, the data agent's file tree and
// SQL Server instances, and what its probes find (<probe message="id"> with the components that message lists).
// It has no licence loaded: its configuration reports licence error 402, it refuses
// every licence apply, and it refuses every backup or restore start with that code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using BelriVan;
using RSWinConnection;
using TaldeDor;

namespace DataAgent
{
    public class DataAgentStandIn
    {
        public readonly XElement State;
        /// <summary>Every request received, as (message id, body), for those who check what reached the agent.</summary>
        public readonly List<KeyValuePair<int, string>> Requests = new List<KeyValuePair<int, string>>();
        private readonly Dictionary<int, Func<XElement, string>> handlers = new Dictionary<int, Func<XElement, string>>();
        private TcpListener listener;

        public DataAgentStandIn(XElement seed)
        {
            State = seed;
            On(Config, RSMessageID.cmd_systray_dataagent_config_get);
            On(TaskList, RSMessageID.cmd_systray_task_list_get, RSMessageID.cmd_systray_dataagent_task_get);
            On(UpdateProperties, RSMessageID.cmd_systray_dataagent_property_update);
            foreach (string site in Sites.Keys)
            {
                string name = site;
                int[] ids = Sites[site];
                On(r => UpdateSite(name, r), ids[0]);
                On(r => GetSite(name), ids[1]);
                On(r => RemoveSite(name), ids[2]);
                On(r => SiteBackups(name, r), ids[3]);
                On(r => BrowseSiteBackup(name, r), ids[4]);
                On(r => ImportDataSets(name, r), ids[5]);
            }
            On(LocalBackups, RSMessageID.cmd_systray_dataset_localbackup_browse);
            On(BrowseLocalBackup, RSMessageID.cmd_systray_dataset_localbackup_index_start, RSMessageID.cmd_systray_dataset_localbackup_file_browse);
            On(ObjectVersions, RSMessageID.cmd_systray_dataset_localbackup_object_version_browse);
            On(Refused, RSMessageID.cmd_systray_dataset_sched_create, RSMessageID.cmd_systray_dataset_restore_from_local,
                RSMessageID.cmd_systray_dataset_restore_from_amazons3, RSMessageID.cmd_systray_dataset_restore_from_windowsazure,
                RSMessageID.cmd_systray_dataset_restore_from_aliyun, RSMessageID.cmd_systray_dataset_restore_from_ftpserver,
                RSMessageID.cmd_console_schedule_start);
            On(r => Ack(RSC_errorcode.license_invalid_key), RSMessageID.cmd_console_license_update, RSMessageID.cmd_license_update);
            On(DeleteDataSet, RSMessageID.cmd_systray_dataset_delete);
            On(r => TaskControl(r, RSC_taskstate.Running, RSC_taskstate.Suspended, RSC_errorcode.task_not_in_running_state),
                RSMessageID.xcmd_console_task_suspend, RSMessageID.cmd_task_suspend, RSMessageID.cmd_console_backup_task_suspend);
            On(r => TaskControl(r, RSC_taskstate.Suspended, RSC_taskstate.Running, RSC_errorcode.task_not_in_suspended_state),
                RSMessageID.xcmd_console_task_resume, RSMessageID.cmd_task_resume, RSMessageID.cmd_console_backup_task_resume);
            On(r => TaskControl(r, null, RSC_taskstate.Killed, RSC_errorcode.task_not_in_running_state),
                RSMessageID.xcmd_console_task_kill, RSMessageID.cmd_task_kill, RSMessageID.cmd_console_backup_task_kill);
            On(DataAgentList, RSMessageID.cmd_console_dataagent_list_get);
            On(AgentTypes, RSMessageID.cmd_console_agenttype_list_get);
            On(FileList, RSMessageID.cmd_console_dataagent_file_list_get);
            On(CreateDataSet, RSMessageID.cmd_console_dataset_fs_create, RSMessageID.cmd_console_dataset_db_create, RSMessageID.cmd_console_dataset_ex_create,
                RSMessageID.cmd_console_dataset_exmb_create, RSMessageID.cmd_console_dataset_bmr_create, RSMessageID.cmd_console_dataset_sys_create);
            On(SqlInstances, RSMessageID.cmd_console_dataagent_dbinstance_list_get);
            On(SqlDatabases, RSMessageID.cmd_console_dataagent_dbdatabase_list_get, RSMessageID.cmd_console_dataagent_mysqldatabase_list_get);
            On(TestSqlConnection, RSMessageID.cmd_console_dataagent_dbcontent_check, RSMessageID.cmd_console_dataagent_dbcontent_mysql_check);
            foreach (int probe in new int[] { RSMessageID.cmd_console_dataagent_excontent_check, RSMessageID.cmd_console_dataagent_exmbcontent_check,
                RSMessageID.cmd_console_dataagent_bmrcontent_check, RSMessageID.cmd_console_dataagent_syscontent_check })
            {
                int id = probe;
                On(r => Ack(0, State.Elements("probe").Where(p => (int)p.Attribute("message") == id).Elements()), id);
            }
            On(ScheduleList, RSMessageID.cmd_console_schedule_list_get);
            On(CreateSchedule, RSMessageID.cmd_console_backup_schedule_create);
            On(DeleteSchedule, RSMessageID.cmd_console_schedule_delete);
        }

        /// <summary>Per site: update, get, remove, backups, browse, import ids.</summary>
        private static readonly Dictionary<string, int[]> Sites = new Dictionary<string, int[]>
        {
            { "amazons3", new int[] { 311, 312, 346, 313, 314, 341 } },
            { "windowsazure", new int[] { 316, 317, 348, 318, 319, 342 } },
            { "aliyun", new int[] { 321, 322, 349, 323, 324, 343 } },
            { "ftpserver", new int[] { 333, 334, 347, 335, 336, 344 } }
        };

        private static readonly Dictionary<string, int> SiteNotFound = new Dictionary<string, int>
        {
            { "amazons3", RSC_errorcode.dataagent_awsproperty_not_found },
            { "windowsazure", RSC_errorcode.dataagent_windowsazureproperty_not_found },
            { "aliyun", RSC_errorcode.dataagent_fail_to_connect_aliyun },
            { "ftpserver", RSC_errorcode.dataagent_ftpproperty_not_found }
        };

        private void On(Func<XElement, string> handler, params int[] ids)
        {
            foreach (int id in ids) handlers[id] = handler;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    catch (ObjectDisposedException) { return; }
                    new Thread(() => Serve(new RSConnection(client))) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>Answers each message of a connection until the console closes it.</summary>
        private void Serve(RSConnection connection)
        {
            try
            {
                while (true)
                {
                    RSCommandMessage request = connection.readCommandMessage();
                    string reply = Handle(request.getMessageID(), request.getMessage());
                    connection.sendMessage(new RSCommandMessage(RSMessageID.cmd_generic_ack, reply));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                connection.close();
            }
        }

        public string Handle(int id, string body)
        {
            lock (State)
            {
                Requests.Add(new KeyValuePair<int, string>(id, body));
                XElement request;
                try { request = XElement.Parse("<request>" + (body ?? "") + "</request>"); }
                catch (Exception) { return Ack(RSC_errorcode.message_not_supported); }
                Func<XElement, string> handler;
                return handlers.TryGetValue(id, out handler) ? handler(request) : Ack(RSC_errorcode.message_not_supported);
            }
        }

        // ---- replies

        /// <summary>An ack carrying the code under every name the console reads it by.</summary>
        private static string Ack(int code, params object[] children)
        {
            var ack = new XElement("ack");
            foreach (string name in new[] { "code", "errorcode", "errcode", "P_errorcode", "event_code", "EventCode", "EvtCode", "ERROR_CODE" })
                ack.SetAttributeValue(name, code);
            if (code != 0) ack.SetAttributeValue("message", CynoFen.RSResource.GetErrorMessage(code));
            ack.Add(children);
            return ack.ToString(SaveOptions.DisableFormatting);
        }

        private string Refused(XElement request)
        {
            return Ack(RSC_errorcode.license_fail_to_load);
        }

        private XElement DataAgentElement()
        {
            var da = new XElement(State.Element("dataagent"));
            da.SetAttributeValue("dataagent_id", (string)da.Attribute("id"));
            da.SetAttributeValue("port", Port);
            return da;
        }

        private IEnumerable<XElement> Agents()
        {
            return State.Elements("agent").Select(a => new XElement("agent", a.Attributes(),
                new XAttribute("agent_id", (string)a.Attribute("id")), new XAttribute("agent_name", (string)a.Attribute("name")),
                new XAttribute("dataagent_id", (string)State.Element("dataagent").Attribute("id"))));
        }

        private XElement Agent(string id)
        {
            return State.Elements("agent").FirstOrDefault(a => (string)a.Attribute("id") == id);
        }

        private XElement DataSet(string id)
        {
            return State.Elements("dataset").FirstOrDefault(d => string.Equals((string)d.Attribute("id"), id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The dataset's own element (names under both spellings, its agent's name) and then its contents.</summary>
        private IEnumerable<XElement> DataSetElements(XElement ds)
        {
            XElement agent = Agent((string)ds.Attribute("agent_id"));
            yield return new XElement("dataset", ds.Attributes(), new XAttribute("dataset_id", (string)ds.Attribute("id")),
                new XAttribute("dataset_name", (string)ds.Attribute("name")), new XAttribute("agent_name", agent == null ? "" : (string)agent.Attribute("name")));
            foreach (XElement content in ds.Elements().Where(c => c.Name.LocalName.EndsWith("content") || c.Name == "dbcontent_file"))
                yield return new XElement(content.Name, content.Attributes(), new XAttribute("dataset_id", (string)ds.Attribute("id")));
        }

        // ---- the data agent

        private string Config(XElement request)
        {
            return Ack(0, DataAgentElement(), Agents(), State.Elements("dataset").SelectMany(DataSetElements), State.Elements("property"),
                new XElement("license", new XAttribute("LICENSE_ERROR_CODE", RSC_errorcode.license_fail_to_load), new XAttribute("LICENSE_VALID_TO", 0),
                    new XAttribute("LICENSE_MAX_GB", 0), new XAttribute("LICENSE_TYPE", 0), new XAttribute("LICENSE_EDITIONCODE", 0)));
        }

        private string TaskList(XElement request)
        {
            return Ack(0, State.Elements("task"));
        }

        private string UpdateProperties(XElement request)
        {
            foreach (XElement property in request.Descendants("property"))
            {
                string name = (string)property.Attribute("name");
                State.Elements("property").Where(p => (string)p.Attribute("name") == name).Remove();
                State.Add(new XElement("property", new XAttribute("name", name), new XAttribute("value", (string)property.Attribute("value") ?? "")));
            }
            return Ack(0);
        }

        private string DataAgentList(XElement request)
        {
            return Ack(0, DataAgentElement(), Agents(), State.Elements("dataset").SelectMany(DataSetElements));
        }

        private string AgentTypes(XElement request)
        {
            var types = State.Elements("agenttype").ToList();
            return Ack(0, new XElement("all", types.Select(t => new XElement("agenttype", t.Attributes()))),
                new XElement("installed", types.Where(t => State.Elements("agent").Any(a => (string)a.Attribute("agenttype_id") == (string)t.Attribute("id")))
                    .Select(t => new XElement("agenttype", t.Attributes()))));
        }

        /// <summary>The entries of the seeded file tree under parentPath ("" for the drives).</summary>
        private string FileList(XElement request)
        {
            string parent = (string)request.Descendants("console_dataagent_file_list_get").Attributes("parentPath").FirstOrDefault() ?? "";
            return Ack(0, State.Elements("file").Where(f => ((string)f.Attribute("parent") ?? "") == parent)
                .Select(f => new XElement("fspath", new XAttribute("path", (string)f.Attribute("path")), new XAttribute("name", (string)f.Attribute("name")),
                    new XAttribute("p_name", (string)f.Attribute("name")), new XAttribute("p_tag", (string)f.Attribute("isdir") == "1" ? "0" : "1"),
                    new XAttribute("isdir", (string)f.Attribute("isdir") ?? "0"))));
        }

        // ---- datasets

        private string CreateDataSet(XElement request)
        {
            XElement ds = request.Descendants("dataset").First();
            string name = (string)ds.Attribute("name") ?? (string)ds.Attribute("dataset_name");
            if (State.Elements("dataset").Any(d => (string)d.Attribute("name") == name))
                return Ack(RSC_errorcode.console_dataset_name_already_exists);
            string id = (string)ds.Attribute("id") ?? Guid.NewGuid().ToString();
            State.Add(new XElement("dataset", new XAttribute("id", id), new XAttribute("name", name), new XAttribute("agent_id", (string)ds.Attribute("agent_id")),
                new XAttribute("sizeinbytes", 0), new XAttribute("ctime", Now()), ds.Elements().Select(c => new XElement(c.Name, c.Attributes().Where(a => a.Name != "dataset_id")))));
            return Ack(0);
        }

        private string DeleteDataSet(XElement request)
        {
            XElement ds = DataSet((string)request.Descendants("dataset").First().Attribute("id"));
            if (ds == null) return Ack(RSC_errorcode.console_fail_to_delete_dataset);
            if (State.Elements("task").Any(t => (string)t.Attribute("dataset_id") == (string)ds.Attribute("id") && (int)t.Attribute("TaskState") == (int)RSC_taskstate.Running))
                return Ack(RSC_errorcode.console_fail_to_delete_dataset_task_running);
            ds.Remove();
            return Ack(0);
        }

        // ---- local backups: each <localbackup path="yyyyMMddHHmm..."> of a dataset holds its <fsobject path/>s

        private XElement RequestDataSet(XElement request)
        {
            XElement given = request.Descendants("dataset").FirstOrDefault();
            XElement browse = request.Descendants().FirstOrDefault(e => e.Attribute("dataset_id") != null);
            return DataSet(given != null ? (string)given.Attribute("id") : browse == null ? null : (string)browse.Attribute("dataset_id"));
        }

        private string LocalBackups(XElement request)
        {
            XElement ds = RequestDataSet(request);
            if (ds == null || !ds.Elements("localbackup").Any()) return Ack(RSC_errorcode.dataagent_local_backup_not_found);
            return Ack(0, ds.Elements("localbackup").Select(b => new XElement("fspath", new XAttribute("path", (string)b.Attribute("path")),
                new XAttribute("name", (string)b.Attribute("path")), new XAttribute("backup_time", (string)b.Attribute("path")))));
        }

        private XElement LocalBackup(XElement request, out XElement browse)
        {
            browse = request.Descendants("local_backup_browse").Concat(request.Descendants("local_backup_object_version_browse")).FirstOrDefault();
            XElement ds = RequestDataSet(request);
            string timestamp = browse == null ? null : (string)browse.Attribute("timestamp");
            return ds == null ? null : ds.Elements("localbackup").FirstOrDefault(b => (string)b.Attribute("path") == timestamp);
        }

        private string BrowseLocalBackup(XElement request)
        {
            XElement browse;
            XElement backup = LocalBackup(request, out browse);
            if (backup == null) return Ack(RSC_errorcode.dataagent_local_backup_not_found);
            return Ack(0, backup.Elements("fsobject").Select(o => new XElement("fsobject", o.Attributes())),
                backup.Elements("fsobject").Select(o => new XElement("fspath", new XAttribute("path", (string)o.Attribute("path")),
                    new XAttribute("name", ((string)o.Attribute("path")).Split('\\').Last()), new XAttribute("size", (string)o.Attribute("size") ?? "0"))));
        }

        private string ObjectVersions(XElement request)
        {
            XElement browse;
            LocalBackup(request, out browse);
            XElement ds = RequestDataSet(request);
            string path = browse == null ? null : (string)browse.Attribute("path");
            if (ds == null) return Ack(RSC_errorcode.dataagent_local_backup_not_found);
            return Ack(0, ds.Elements("localbackup").Where(b => b.Elements("fsobject").Any(o => (string)o.Attribute("path") == path))
                .Select(b => new XElement("fsobject_task", new XAttribute("id", (string)b.Attribute("path")), new XAttribute("timestamp", (string)b.Attribute("path")))));
        }

        // ---- replication sites: <site name="amazons3"> with <property>s (its credentials) and <backup>s

        private XElement Site(string name)
        {
            XElement site = State.Elements("site").FirstOrDefault(s => (string)s.Attribute("name") == name);
            if (site == null) State.Add(site = new XElement("site", new XAttribute("name", name)));
            return site;
        }

        private string UpdateSite(string name, XElement request)
        {
            XElement site = Site(name);
            site.Elements("property").Remove();
            site.Add(request.Descendants("property").Select(p => new XElement("property", new XAttribute("name", (string)p.Attribute("name")),
                new XAttribute("value", (string)p.Attribute("value") ?? ""))));
            return Ack(0);
        }

        private string GetSite(string name)
        {
            XElement site = Site(name);
            return site.Elements("property").Any() ? Ack(0, site.Elements("property")) : Ack(SiteNotFound[name]);
        }

        private string RemoveSite(string name)
        {
            XElement site = Site(name);
            if (!site.Elements("property").Any()) return Ack(SiteNotFound[name]);
            site.Elements("property").Remove();
            return Ack(0);
        }

        private string SiteBackups(string name, XElement request)
        {
            XElement site = Site(name);
            if (!site.Elements("property").Any()) return Ack(SiteNotFound[name]);
            XElement ds = request.Descendants("dataset").FirstOrDefault();
            return Ack(0, site.Elements("backup").Where(b => ds == null || (string)b.Attribute("dataset_id") == (string)ds.Attribute("id"))
                .Select(b => new XElement("fspath", b.Attributes().Where(a => a.Name != "dataset_id"), new XAttribute("content_id", (string)b.Attribute("dataset_id")),
                    new XAttribute("name", (string)b.Attribute("path")), new XAttribute("backup_time", (string)b.Attribute("path")))));
        }

        /// <summary>The bucket (or container) is named "{dataset id}.{timestamp}" or "{dataset id}-{timestamp}".</summary>
        private string BrowseSiteBackup(string name, XElement request)
        {
            XElement browse = request.Descendants().FirstOrDefault(e => e.Name.LocalName.EndsWith("_browse"));
            string bucket = browse == null ? "" : (string)browse.Attribute("bucketname") ?? (string)browse.Attribute("accountkey") ?? "";
            XElement backup = Site(name).Elements("backup").FirstOrDefault(b =>
                bucket == (string)b.Attribute("dataset_id") + "." + (string)b.Attribute("path") || bucket == (string)b.Attribute("dataset_id") + "-" + (string)b.Attribute("path"));
            if (backup == null) return Ack(RSC_errorcode.dataagent_local_backup_not_found);
            return Ack(0, backup.Elements("fsobject").Select(o => new XElement("fspath", new XAttribute("path", (string)o.Attribute("path")),
                new XAttribute("name", ((string)o.Attribute("path")).Split('\\').Last()), new XAttribute("size", (string)o.Attribute("size") ?? "0"))));
        }

        private string ImportDataSets(string name, XElement request)
        {
            foreach (XElement path in request.Descendants("fspath"))
            {
                XElement backup = Site(name).Elements("backup").FirstOrDefault(b => (string)b.Attribute("dataset_id") == (string)path.Attribute("content_id"));
                if (backup == null) return Ack(RSC_errorcode.dataagent_local_backup_not_found);
                if (DataSet((string)backup.Attribute("dataset_id")) == null)
                    State.Add(new XElement("dataset", new XAttribute("id", (string)backup.Attribute("dataset_id")), new XAttribute("name", (string)backup.Attribute("dataset_name")),
                        new XAttribute("agent_id", (string)backup.Attribute("agent_id") ?? (string)State.Element("agent").Attribute("id")),
                        new XAttribute("sizeinbytes", (string)backup.Attribute("sizeinbytes") ?? "0"), new XAttribute("ctime", Now())));
            }
            return Ack(0);
        }

        // ---- tasks

        /// <summary>Moves a task from one state to another; from == null accepts any state a task can still leave.</summary>
        private string TaskControl(XElement request, RSC_taskstate? from, RSC_taskstate to, int wrongState)
        {
            XElement given = request.Descendants("task").FirstOrDefault();
            string id = given == null ? null : (string)given.Attribute("id") ?? (string)given.Attribute("Id");
            XElement task = State.Elements("task").FirstOrDefault(t => (string)t.Attribute("Id") == id);
            if (task == null) return Ack(RSC_errorcode.task_not_found);
            var state = (RSC_taskstate)(int)task.Attribute("TaskState");
            bool ended = state == RSC_taskstate.Completed || state == RSC_taskstate.Failed || state == RSC_taskstate.Killed;
            if (from.HasValue ? state != from.Value : ended) return Ack(wrongState);
            task.SetAttributeValue("TaskState", (int)to);
            if (to == RSC_taskstate.Killed) task.SetAttributeValue("SnapTime", Now());
            return Ack(0);
        }

        // ---- SQL Server: <sqlinstance sqlserver=".."><database name=".."/></sqlinstance>

        private XElement Instance(XElement request)
        {
            XElement given = request.Descendants("dbcontent").FirstOrDefault();
            string server = given == null ? null : (string)given.Attribute("sqlserver");
            return State.Elements("sqlinstance").FirstOrDefault(i => (string)i.Attribute("sqlserver") == server);
        }

        private string SqlInstances(XElement request)
        {
            return Ack(0, State.Elements("sqlinstance").Select(i => new XElement("dbcontent", new XAttribute("sqlserver", (string)i.Attribute("sqlserver")))));
        }

        private string SqlDatabases(XElement request)
        {
            XElement instance = Instance(request);
            if (instance == null) return Ack(RSC_errorcode.console_sql_agent_not_provided);
            return Ack(0, instance.Elements("database").Select(d => new XElement("dbcontent", new XAttribute("name", (string)d.Attribute("name")))));
        }

        /// <summary>Answers each database asked for with its content id, names and files.</summary>
        private string TestSqlConnection(XElement request)
        {
            XElement instance = Instance(request);
            if (instance == null) return Ack(RSC_errorcode.console_sql_agent_not_provided);
            var answer = new List<XElement>();
            foreach (XElement content in request.Descendants("dbcontent"))
            {
                string name = (string)content.Attribute("name");
                if (!instance.Elements("database").Any(d => (string)d.Attribute("name") == name)) return Ack(RSC_errorcode.console_sql_agent_not_provided);
                string id = Guid.NewGuid().ToString();
                answer.Add(new XElement("dbcontent", content.Attributes().Where(a => a.Name != "password"), new XAttribute("id", id),
                    new XAttribute("dbname", name), new XAttribute("dsname", (string)instance.Attribute("sqlserver"))));
                answer.Add(new XElement("dbcontent_file", new XAttribute("dbcontent_id", id), new XAttribute("name", name), new XAttribute("filename", @"C:\SQLData\" + name + ".mdf")));
            }
            return Ack(0, answer);
        }

        // ---- schedules

        private string ScheduleList(XElement request)
        {
            XElement given = request.Descendants("console_schedule_list_get").FirstOrDefault();
            string dataset = given == null ? null : (string)given.Attribute("DatasetId");
            var scheds = State.Elements("sched").Where(s => string.IsNullOrEmpty(dataset) || (string)s.Attribute("dataset_id") == dataset).ToList();
            return Ack(0, new XElement("console_schedule_list_get", new XAttribute("Schedlist", scheds.Count)), scheds);
        }

        private string CreateSchedule(XElement request)
        {
            XElement given = request.Descendants("sched").First();
            if (DataSet((string)given.Attribute("dataset_id")) == null) return Ack(RSC_errorcode.console_fail_to_delete_dataset);
            var sched = new XElement("sched", given.Attributes(), given.Elements());
            sched.SetAttributeValue("id", (string)given.Attribute("uk_id") ?? Guid.NewGuid().ToString());
            sched.SetAttributeValue("next_time", NextRun((RSC_schedtype)int.Parse((string)given.Attribute("sched_type") ?? "1"), long.Parse((string)given.Attribute("P_from_time") ?? Now().ToString())));
            State.Add(sched);
            return Ack(0);
        }

        private string DeleteSchedule(XElement request)
        {
            XElement given = request.Descendants("sched").First();
            string id = (string)given.Attribute("id") ?? (string)given.Attribute("uk_id");
            XElement sched = State.Elements("sched").FirstOrDefault(s => (string)s.Attribute("id") == id);
            if (sched == null) return Ack(RSC_errorcode.message_not_supported);
            sched.Remove();
            return Ack(0);
        }

        /// <summary>The first run at or after now of a schedule starting at start (Unix ms) and recurring as type says.</summary>
        public static long NextRun(RSC_schedtype type, long start)
        {
            DateTime next = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(start);
            DateTime now = DateTime.UtcNow;
            while (next < now && type != RSC_schedtype.One_Time)
            {
                switch (type)
                {
                    case RSC_schedtype.Hourly: next = next.AddHours(1); break;
                    case RSC_schedtype.Weekly: next = next.AddDays(7); break;
                    case RSC_schedtype.Monthly: next = next.AddMonths(1); break;
                    case RSC_schedtype.Yearly: next = next.AddYears(1); break;
                    default: next = next.AddDays(1); break;
                }
            }
            return (long)(next - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        private static long Now()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
