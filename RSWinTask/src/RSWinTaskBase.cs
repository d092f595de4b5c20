using System;
using System.Collections.Generic;
using BelriVan;
using TaldeDor;
using RSWinXml;
using RSWinUtil;
using RSWinConnection;

namespace RSWinTask
{
    /// <summary>
    /// Wraps one RX_task whose attributes hold every counter as a decimal string. The counter
    /// getters and the read-modify-write add methods take _syncRoot so that concurrent updates do
    /// not lose increments.
    /// </summary>
    public class RSWinTaskBase
    {
        ////
        ////    Private properties of RSWinTaskBase class
        ////
        private RSWinXml.RX_task task;
        private List<RX_sched_param> param_list;
        /// <summary>
        /// Running average kept only in memory for updateStreamBandwidth; resetStreamBandwidth does
        /// not clear it.
        /// </summary>
        private long thruput;
        /// <summary>
        /// exe, arguments, dateBackup and kill_user_id live only in this object, not in the task
        /// attributes, so ToXml never writes them.
        /// </summary>
        private string exe = "";
        private string arguments = "";
        /// <summary>
        /// Captured once in local time at construction, so getDateBackupFolder gives the same name
        /// for the whole life of the object.
        /// </summary>
        private DateTime dateBackup = DateTime.Now;

        private string kill_user_id = "";

        /// <summary>
        /// setErrorCode, setPhase, setState and getTotalObjects read or write without taking this
        /// lock.
        /// </summary>
        private readonly object _syncRoot = new object();

        ////
        //// End private properties
        ////

        //// 
        //// Constructor: to Initialize the RSWinTaskBase object
        //// 
        public RSWinTaskBase(RSWinXml.RX_task task)
        {
            this.task = task;

            // Check the mandatory attributes.
            // If some attributes do not exist, set them to a default value, this means unknown.

            string v = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString());

            // Missing or empty counters are set to "0" so the getters and add methods start from a
            // number. task_total_size, task_phase, task_state, task_type and the ports get no
            // default here.
            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_size.ToString());

            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_unprocessed_size.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_transmit_size.ToString());

            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_transmit_size.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_file_error_count.ToString());

            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_file_error_count.ToString(), "0");
            }


            v = task.GetAttribute(RX_task.AttributeKey.task_total_objects.ToString());

            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_total_objects.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_dataset_size.ToString());
            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_dataset_size.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_dataset_objects.ToString());
            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_dataset_objects.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_new_objects.ToString());
            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_new_objects.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_new_size.ToString());
            if (String.IsNullOrEmpty(v))
            {
                task.SetAttribute(RX_task.AttributeKey.task_new_size.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_error_code.ToString());
            if (v == null || v.Length <= 0)
            {
                task.SetAttribute(RX_task.AttributeKey.task_error_code.ToString(), "0");
            }

            v = task.GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString());

            // -1 is the same value resetStreamBandwidth writes when no throughput is known.
            if (v == null || v.Length <= 0)
            {
                task.SetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString(), "-1");
            }
        }

        ////
        //// Public methods of RSWinTaskBase
        ////

        // Obtain the current timestamp in millisecond.
        public long getTimeStamp()
        {
            // Milliseconds since the Unix epoch, taken from UTC, so time-zone and daylight-saving
            // changes do not shift differences between stamps.
            return UnixTimeStampConvert.ToUnixTimeStampMS(DateTime.UtcNow);
        }

        // Obtain the name of date backup sub-folder for data-set backup
        public string getDateBackupFolder()
        {
            // Twelve digits: a four-digit year, then month, day, hour and minute, each zero padded
            // to two. As plain strings, the names therefore sort in time order.
            return String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}",
                dateBackup.Year,
                dateBackup.Month,
                dateBackup.Day,
                dateBackup.Hour,
                dateBackup.Minute);
        }

        public string getUserKillID()
        {
            return kill_user_id;
        }
        public void setUserKillID(string uid)
        {
            kill_user_id = uid;
        }

        // Obtain the owner of this task
        public string getUserID()
        {
            // Only this getter tolerates a null task; the others use it directly.
            if (task != null)
            {
                return task.GetAttribute(RX_task.AttributeKey.task_user_id.ToString());
            }

            return null;
        }

        // Obtain the corresponding task object
        public RSWinXml.RX_task getTask()
        {
            return task;
        }

        public void setTask(RSWinXml.RX_task t)
        {
            // Replacing the task skips the constructor's defaults, so counters may be missing on
            // the new object. The getters then read 0, and the add methods start from 0.
            task = t;
        }

        public void addTaskParam(RSWinXml.RX_sched_param p)
        {
            // The list is created on the first add; until then getTaskParamList returns null.
            if (param_list == null)
            {
                param_list = new List<RX_sched_param>();
            }

            param_list.Add(p);
        }

        public List<RSWinXml.RX_sched_param> getTaskParamList()
        {
            // Returns the live list, so the caller's changes show up in ToXml.
            return param_list;
        }

        public void setTaskParamList(List<RSWinXml.RX_sched_param> p)
        {
            param_list = p;
        }

        /// <summary>
        /// Obtain the unique id of this task.
        /// </summary>
        /// <returns>The global unique task id string.</returns>
        public string getTaskID()
        {
            return task.GetAttribute(RX_task.AttributeKey.task_id.ToString());
        }

        /// <summary>
        /// Obtain the unique data-set id of this task.
        /// </summary>
        /// <returns>The data-set id string.</returns>
        public string getDataSetID()
        {
            return task.GetAttribute(RX_task.AttributeKey.task_dataset_id.ToString());
        }

        /// <summary>
        /// Obtain the port number of the host.
        /// </summary>
        /// <returns>The host port number.</returns>
        public int getHostPort()
        {
            string s = task.GetAttribute(RX_task.AttributeKey.task_server_port.ToString());

            // A missing or empty port gives 0; any other non-numeric text makes int.Parse throw.
            if (String.IsNullOrEmpty(s))
            {
                return 0;
            }

            return int.Parse(s);
        }

        /// <summary>
        /// To get the current hostname of the host
        /// </summary>
        /// <returns>Hostname of this host.</returns>
        public string getHostname()
        {
            return task.GetAttribute(RX_task.AttributeKey.task_server_hostname.ToString());
        }

        /// <summary>
        /// To get the port number of the local client.
        /// </summary>
        /// <returns>The port number.</returns>
        public int getPort()
        {
            string s = task.GetAttribute(RX_task.AttributeKey.task_client_port.ToString());

            if (String.IsNullOrEmpty(s))
            {
                return 0;
            }

            return int.Parse(s);
        }

        /// <summary>
        /// To get the running process ID of the task
        /// </summary>
        /// <returns>The process ID.</returns>
        public string getProcessId()
        {
            return task.GetAttribute(RX_task.AttributeKey.task_pid.ToString());
        }

        /// <summary>
        /// To set the process ID of the task
        /// </summary>
        /// <param name="pid">The new process ID.</param>
        public void setProcessId(string pid)
        {
            task.SetAttribute(RX_task.AttributeKey.task_pid.ToString(), pid);
        }

        /// <summary>
        /// To obtain the common executable name
        /// </summary>
        /// <returns>The executable name.</returns>
        public string getExeName()
        {
            return exe;
        }

        public void setExeName(string exe)
        {
            this.exe = exe;
        }

        /// <summary>
        /// To obtain the arguments for the task
        /// </summary>
        /// <returns>The arguments.</returns>
        public string getArguments()
        {
            return arguments;
        }

        public void setArguments(string args)
        {
            arguments = args;
        }

        /// <summary>
        /// Obtain the current phase of this task.
        /// <para>
        /// <ul>
        /// <li> SCHEDULED(0),
        /// <li> CONFIGURE(1),
        /// <li> CONSTRUCT(2),
        /// <li> FINALIZE(3),
        /// <li> COMPLETE(4)
        /// </ul>
        /// </para>
        /// </summary>
        /// <returns>The phase of this task.</returns>
        /// <see cref="RSC_taskphase" />
        public RSC_taskphase getPhase()
        {
            string s = task.GetAttribute(RX_task.AttributeKey.task_phase.ToString());

            // task_phase has no constructor default, so a missing value throws here. The cast
            // checks no range: a number outside RSC_taskphase comes back as is.
            int phase = int.Parse(s);

            return (BelriVan.RSC_taskphase)phase;
        }

        public void setErrorCode(int ec)
        {
            task.SetAttribute(RX_task.AttributeKey.task_error_code.ToString(), Convert.ToString(ec));
        }

        public int getErrorCode()
        {
            int ec = 0;
            string s = task.GetAttribute(RX_task.AttributeKey.task_error_code.ToString());

            // A missing error code reads as 0; non-numeric text throws.
            if (s != null && s.Length > 0)
            {
                ec = int.Parse(s);
            }

            return ec;
        }

        /// <summary>
        /// To set the phase of this task.
        /// </summary>
        /// <para>
        /// <ul>
        /// <li> SCHEDULED(0),
        /// <li> CONFIGURE(1),
        /// <li> CONSTRUCT(2),
        /// <li> FINALIZE(3),
        /// <li> COMPLETE(4)
        /// </ul>
        /// </para>
        public void setPhase(RSC_taskphase value)
        {
            // Stored as the enum's number so getPhase can parse it back.
            task.SetAttribute(RX_task.AttributeKey.task_phase.ToString(),
                              Convert.ToString((Int32)value));
        }

        /// <summary>
        /// Obtain the current state in this task.
        /// <para>
        /// <ul>
        /// <li> SCHEDULED(0),
        /// <li> PROCESSING(1),
        /// <li> SUSPENDED(2),
        /// <li> STOPPED(3),
        /// <li> RESUMED(4),
        /// <li> KILLED(6),
        /// <li> FINISHED(7),
        /// <li> UNKNOWN(8)
        /// </ul>
        /// </para>
        /// </summary>
        public RSC_taskstate getState()
        {
            // Obtain the attribute of "task_state"
            string attribute = task.GetAttribute(RX_task.AttributeKey.task_state.ToString());

            // Same rules as getPhase: a missing task_state throws, and an undefined number is
            // returned unchanged.
            int value = int.Parse(attribute);

            return (BelriVan.RSC_taskstate)value;
        }

        /// <summary>
        /// To set the current state of this task.
        /// </summary>
        /// <param name="value">The state to be set.</param>
        /// <para>
        /// <ul>
        /// <li> SCHEDULED(0),
        /// <li> PROCESSING(1),
        /// <li> SUSPENDED(2),
        /// <li> STOPPED(3),
        /// <li> RESUMED(4),
        /// <li> KILLED(6),
        /// <li> FINISHED(7),
        /// <li> UNKNOWN(8)
        /// </ul>
        /// </para>
        public void setState(RSC_taskstate value)
        {
            task.SetAttribute(RX_task.AttributeKey.task_state.ToString(),
                              Convert.ToString((Int32)value));
        }

        /// <summary>
        /// Obtain the current rights of this task.
        /// <para>
        /// <ul>
        /// <li> GC(0),
        /// <li> CHECK(1),
        /// <li> BACKUP(2),
        /// <li> REVISION(3),
        /// <li> BREAKUP(4),                                     
        /// </ul>
        /// </para>
        /// </summary>
        /// <returns>The current rights of this task.</returns>
        /// <see cref="RSC_role_rights" />
        public RSC_role_rights getType()
        {
            // Obtain the attribute of "task_type"
            string attribute = task.GetAttribute(RX_task.AttributeKey.task_type.ToString());

            // Same rules for task_type.
            int value = int.Parse(attribute);

            return (RSC_role_rights)value;
        }

        /// <summary>
        /// To set the current task function.
        /// <para>
        /// <ul>
        /// <li> GC(0),
        /// <li> CHECK(1),
        /// <li> BACKUP(2),
        /// <li> REVISION(3),
        /// <li> BREAKUP(4),
        /// </ul>
        /// </para>
        /// </summary>
        /// <param name="value">The new function to be set.</param>
        /// <see cref="RSC_role_rights" />
        public void setType(RSC_role_rights value)
        {
            task.SetAttribute(RX_task.AttributeKey.task_type.ToString(),
                              Convert.ToString((Int32)value));

        }

        /// <summary>
        /// To get the value of "task_unprocessed_objects" attribute of this task.
        /// </summary>
        /// <returns>The current value of "task_unprocessed_objects".</returns>
        public long getProcessedObjects()
        {
            lock (_syncRoot) {
                string s = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                // Unlike the add methods, a parse failure here reaches the caller.
                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add to the value of "task_unprocessed_objects" attribute of this task.
        /// <para> The value is accumulated internally. </para>
        /// </summary>
        /// <param name="value">The value to added.</param>
        public void addProcessedObjects(long value)
        {
            lock (_syncRoot)
            {
                // Any failure, such as non-numeric stored text, is swallowed and leaves the
                // counter unchanged; the caller gets no signal.
                try {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    // A negative value decrements. Unless the build enables overflow checking, a
                    // sum past long.MaxValue wraps to a negative number rather than throwing.
                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString(), Convert.ToString(l));
                } catch (System.Exception) {
                    // ignore exception
                }
            }
        }

        /// <summary>
        /// To get the value of "task_unprocessed_size" attribute of this task.
        /// </summary>
        /// <returns>The current value of "task_unprocessed_size".</returns>
        public long getProcessedSize()
        {
            lock (_syncRoot) {
                string s = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_size.ToString());
                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add to the value of "task_unprocessed_size" attribute of this task.
        /// </summary>
        /// <param name="value">The value to be added.</param>
        public void addProcessedSize(long value)
        {
            lock (_syncRoot)
            {
                try {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_unprocessed_size.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_unprocessed_size.ToString(), Convert.ToString(l));
                } catch (System.Exception) {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_transmit_size" attribute of this task.
        /// </summary>
        /// <returns>The current value of "task_transmit_size".</returns>
        public long getTransmitSize()
        {
            lock (_syncRoot) {
                string s = task.GetAttribute(RX_task.AttributeKey.task_transmit_size.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_transmit_size" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addTransmitSize(long value)
        {
            lock (_syncRoot) {

                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_transmit_size.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_transmit_size.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To obtain the value of "task_file_error_count" attribute of this task.
        /// </summary>
        /// <returns>The current file error count.</returns>
        public int getFileErrorCount()
        {
            lock (_syncRoot) {

                string s = task.GetAttribute(RX_task.AttributeKey.task_file_error_count.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return int.Parse(s);
            }
        }

        /// <summary>
        /// To add to or subtract from the file error count.
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addFileErrorCount(int value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_file_error_count.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    // Parsed as int, not long, so a stored count above int.MaxValue makes every
                    // later update fail silently.
                    int i = int.Parse(s);

                    task.SetAttribute(RX_task.AttributeKey.task_file_error_count.ToString(), Convert.ToString(i + value));
                }
                catch (System.Exception)
                {
                }
            }
        }


        /// <summary>
        /// To get the value of "task_total_objects" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_total_objects".</returns>
        public long getTotalObjects()
        {
            string s = task.GetAttribute(RX_task.AttributeKey.task_total_objects.ToString());

            if (s == null || s.Equals(""))
            {
                return 0;
            }

            return long.Parse(s);
        }

        /// <summary>
        /// To set the value to the attribute of "task_total_objects" of this task
        /// </summary>
        /// <param name="value">Value to be set.</param>
        public void setTotalObjects(long value)
        {
            lock (_syncRoot) {
                // Overwrites the count, unlike addTotalObjects.
                task.SetAttribute(RX_task.AttributeKey.task_total_objects.ToString(), Convert.ToString(value));
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_total_objects" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addTotalObjects(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    String s = task.GetAttribute(RX_task.AttributeKey.task_total_objects.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_total_objects.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_dataset_size" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_dataset_size".</returns>
        public long getDataSetSize()
        {
            lock (_syncRoot)
            {
                string s = task.GetAttribute(RX_task.AttributeKey.task_dataset_size.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_dataset_size" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addDataSetSize(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_dataset_size.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_dataset_size.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_dataset_objects" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_dataset_objects".</returns>
        public long getDataSetObjects()
        {
            lock (_syncRoot)
            {
                string s = task.GetAttribute(RX_task.AttributeKey.task_dataset_objects.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_dataset_objects" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addDataSetObjects(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_dataset_objects.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_dataset_objects.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_new_objects" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_new_objects".</returns>
        public long getNewObjects()
        {
            lock (_syncRoot)
            {
                string s = task.GetAttribute(RX_task.AttributeKey.task_new_objects.ToString());
                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_new_objects" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addNewObjects(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_new_objects.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_new_objects.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_new_size" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_new_size".</returns>
        public long getNewSize()
        {
            lock (_syncRoot)
            {
                string s = task.GetAttribute(RX_task.AttributeKey.task_new_size.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_new_size" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addNewSize(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_new_size.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_new_size.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// To get the value of "task_total_size" attribute of this task.
        /// </summary>
        /// <returns>The value of "task_total_size".</returns>
        public long getTotalSize()
        {
            lock (_syncRoot)
            {
                // No constructor default exists for task_total_size; a missing value reads 0 here.
                string s = task.GetAttribute(RX_task.AttributeKey.task_total_size.ToString());

                if (s == null || s.Equals(""))
                {
                    return 0;
                }

                return long.Parse(s);
            }
        }

        /// <summary>
        /// To set the value to the attribute of "task_total_size" of this task
        /// </summary>
        /// <param name="value">Value to be set.</param>
        public void setTotalSize(long value)
        {
            lock (_syncRoot) {
                task.SetAttribute(RX_task.AttributeKey.task_total_size.ToString(),
                                      Convert.ToString(value));
            }
        }

        /// <summary>
        /// To add/accumulate the value to the attribute of "task_total_size" of this task
        /// </summary>
        /// <param name="value">Value to be added.</param>
        public void addTotalSize(long value)
        {
            lock (_syncRoot)
            {
                try
                {
                    string s = task.GetAttribute(RX_task.AttributeKey.task_total_size.ToString());

                    if (s == null || s.Equals(""))
                    {
                        s = "0";
                    }

                    long l = long.Parse(s) + value;

                    task.SetAttribute(RX_task.AttributeKey.task_total_size.ToString(), Convert.ToString(l));
                }
                catch (System.Exception)
                {
                }
            }
        }

        //
        // Legacy function for reserving bandwidth on Client or on  Host.
        //
        public void resetStreamBandwidth()
        {
            lock (_syncRoot)
            {
                // Only the attribute is reset. The in-memory thruput keeps its value and is
                // blended into the next update.
                task.SetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString(), "-1");
            }
        }

        //
        // Legacy function for reserving bandwidth on Client or on  Host.
        //
        public void updateStreamBandwidth(long bytesTransmitted, long timeDuration)
        {
            lock (_syncRoot)
            {
                // Zero or negative durations count as 1 to avoid dividing by zero. Units are
                // whatever the caller passes.
                if (timeDuration <= 0)
                {
                    timeDuration = 1;
                }

                // With no history (thruput 0 or less), the first sample is used as is and then
                // averaged with itself, so it stays unchanged. For example, 5000 bytes over 10
                // gives 500.
                if (thruput <= 0)
                {
                    thruput = bytesTransmitted / timeDuration;
                }

                // Each new sample gets half the weight, using integer division. After 500, a
                // sample of 3000 over 10 gives (500 + 300) / 2 = 400; after 401 it would give 350.
                thruput = (thruput + (bytesTransmitted / timeDuration)) / 2;
                // Negative byte counts can push the average below zero. It is clamped to 0, which
                // also makes the next call start over with no history.
                if (thruput < 0) thruput = 0;

                task.SetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString(), Convert.ToString(thruput));
            }
        }

        //
        // Methods which tasks use to control their activities.
        //
        public virtual int Start(RSWinTaskParam startParam)
        {
            // Base tasks do nothing and report 0.
            return 0;
        }

        public virtual int Stop(RSWinTaskParam stopParam)
        {
            return 0;
        }

        public virtual int Suspend(RSWinTaskParam suspendParam)
        {
            return 0;
        }

        public virtual int Resume(RSWinTaskParam resumeParam)
        {
            return 0;
        }

        public virtual int Kill(RSWinTaskParam killParam)
        {
            return 0;
        }

        public virtual int IsLive(RSWinTaskParam pingParam)
        {
            return 0;
        }

        public string ToXml()
        {
            // Params are written between the task's start and end elements, in list order. A null
            // list writes the task element alone.
            String str = task.WriteStartElement();
            if (param_list != null)
            {
                for (int i = 0; i < param_list.Count; ++i)
                    str += param_list[i].ToXml();
            }
            str += task.WriteEndElement();

            return str;
        }
    }
}
