/*
 * Wraps one RX_task and turns its string attributes into display values: raw strings, parsed
 * numbers, formatted sizes, times and localized text from RSResource. Nothing is cached; every
 * getter reads the task again when it is called. Some getters use TryParse and fall back to 0, ""
 * or localized "n/a"/"na" text, while others use Parse or Convert and throw on bad input, so the
 * choice of property decides how a missing attribute behaves. CompareTo sorts tasks by creation
 * time, newest first.
 */
using System;
using RSWinXml;
using RSWinUtil;
using CynoFen;

namespace DorvoRix
{
    public class TaskObject : IComparable
    {
        /// <summary>
        /// The only field; every property reads from it at call time, so changes to the task show
        /// up on the next read.
        /// </summary>
        RX_task _task;

        /// <summary>
        /// Construstor of this class
        /// </summary>
        /// <param name="task"></param>
        public TaskObject(RX_task task)
        {
            this._task = task;
        }

        public RX_task Task
        {
            get
            {
                return _task;
            }
        }

        public string TransmitSize
        {
            get
            {
                return _task.P_transmitSizeString;
            }
        }

        public string NewObjectSize
        {
            get
            {
                return _task.P_newsizeString;
            }
        }

        public long NewObjects
        {
            get
            {
                return _task.P_newobjects;
            }
        }

        public string ProcessedSize
        {
            get
            {
                return _task.P_procSizeString;
            }
        }

        public long ProcessedObjects
        {
            get
            {
                return _task.P_procObjects;
            }
        }


        public string DataSetObjectSize
        {
            get
            {
                return _task.P_datasetsizeString;
            }
        }

        public long DataSetObjects
        {
            get
            {
                return _task.P_datasetobjects;
            }
        }

        public string TotalObjects
        {
            get
            {
                // Returns the attribute text as stored, without parsing, so it may be null.
                string objectsTotal = _task.GetAttribute(RX_task.AttributeKey.TotalObjects.ToString());
                return objectsTotal;
            }
        }

        public string TotalSize
        {
            get
            {

                return _task.P_totalSizeString;
            }
        }

        /// <summary>
        /// Both ProcSize and DataSetSize must parse as long or the result is empty. For example,
        /// "1024" and "2048" become FormatBytes(1024) + " / " + FormatBytes(2048).
        /// </summary>
        public string TransferTotal
        {
            get
            {
                string totalTransfer = _task.GetAttribute(RX_task.AttributeKey.ProcSize.ToString());
                string totalNewSize = _task.GetAttribute(RX_task.AttributeKey.DataSetSize.ToString());
                long lTotalTransfer = 0;
                long lTotalNewSize = 0;
                if (long.TryParse(totalTransfer, out lTotalTransfer)
                    && long.TryParse(totalNewSize, out lTotalNewSize))
                {
                    return _task.FormatBytes(lTotalTransfer) + " / " + _task.FormatBytes(lTotalNewSize);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Pairs ProcObjects with TotalObjects. The left side is the original string, not the
        /// parsed number, so "5" and "10" give "5 / 10"; if either fails to parse, the localized
        /// "n/a" text is returned.
        /// </summary>
        public string ObjectsTransferTotal
        {
            get
            {
                string totalObjects = _task.GetAttribute(RX_task.AttributeKey.ProcObjects.ToString());
                string totalNewObjects = _task.GetAttribute(RX_task.AttributeKey.TotalObjects.ToString());
                long lTotalObjects = 0;
                long lTotalNewObjects = 0;
               
                if (long.TryParse(totalObjects, out lTotalObjects)
                    && long.TryParse(totalNewObjects, out lTotalNewObjects))
                {

                    return totalObjects.ToString() + " / " + lTotalNewObjects.ToString();
                }
                else
                {
                    return RSResource.GetText("n/a");
                }
            }
        }

        /// <summary>
        /// A missing or non-numeric CreateTime yields 0, so such tasks compare as the oldest in
        /// CompareTo.
        /// </summary>
        public long CTime
        {
            get
            {
                string strTime = _task.GetAttribute(RX_task.AttributeKey.CreateTime.ToString());
                long time = 0;
                long.TryParse(strTime, out time);

                return time;
            }
        }

        public long EndTimeInt64
        {
            get
            {
                // Convert.ToInt64 returns 0 for a null string but throws on non-numeric text.
                // TaskState relies on a value of 0 or less to mean the task has no end time yet.
                return Convert.ToInt64(_task.GetAttribute(RX_task.AttributeKey.SnapTime.ToString()));
            }
        }

        /// <summary>
        /// Any failure while reading or converting CreateTime is caught, and the localized "na"
        /// text is returned instead of a time.
        /// </summary>
        public string StartTime
        {
            get
            {

                string dtString;

                try
                {
                    dtString = UnixTimeStampConvert.Parse(Convert.ToDouble(_task.GetAttribute(
                  RX_task.AttributeKey.CreateTime.ToString()))).ToString();
                }

                catch
                {

                    return RSResource.GetText("na");
                }
                return dtString;
            }
        }

        public DateTime StartTimeDateTime
        {
            get
            {
                // Has no catch, unlike StartTime, so a bad CreateTime throws to the caller.
                return UnixTimeStampConvert.Parse(Convert.ToDouble(_task.GetAttribute(
                  RX_task.AttributeKey.CreateTime.ToString())));
            }
        }


        public string EndTime
        {
            get
            {
                string ts = _task.GetAttribute(RX_task.AttributeKey.SnapTime.ToString());

                if (ts == null || ts.Length <= 0 || ts.Equals("0"))
                {
                    return "";
                }
                return UnixTimeStampConvert.Parse(
                    Convert.ToDouble(ts)).ToString(); ;
            }
        }

		/// <summary>
		/// Reads the AgentType attribute. Null or empty gives 0, but non-numeric text makes
		/// int.Parse throw.
		/// </summary>
		public int BackupTypeValue
		{
			get
			{
				string value = _task.GetAttribute(RX_task.AttributeKey.AgentType.ToString());
				if (!string.IsNullOrEmpty(value))
				{
					return int.Parse(value);
				}
				else
				{
					return 0;
				}
			}
		}

        /// <summary>
        /// Maps 1 to Full, 2 to Incremental, 4 to Differential, 8 to Log and 16 to File Level; any
        /// other value, including 0, gives "". Each comparison calls BackupTypeValue again, so the
        /// attribute is read up to five times.
        /// </summary>
        public string BackupType
        {
            get
            {
                if (BackupTypeValue == 4)
                {
                    return RSResource.GetText("Differential");
                }
                else if (BackupTypeValue == 16)
                {
                    return RSResource.GetText("File Level");
                }
                else if (BackupTypeValue == 1)
                {
                    return RSResource.GetText("Full");
                }
                else if (BackupTypeValue == 8)
                {
                    return RSResource.GetText("Log");
                }
                else if (BackupTypeValue == 2)
                {
                    return RSResource.GetText("Incremental");
                }

                return "";
            }
        }

		public int TaskTypeValue
		{
			get
			{
				// Throws when TaskType is missing or non-numeric.
				int type = int.Parse(_task.GetAttribute(RX_task.AttributeKey.TaskType.ToString()));
				return type;
			}
		}

        public string TaskType
        {
            get
            {
                int type = int.Parse(_task.GetAttribute(RX_task.AttributeKey.TaskType.ToString()));

                // The backup suffix is added only for task types 1 and 2 and only when BackupType
                // is non-empty. For example, type 1 with value 4 gives the type-1 text + "
                // (Differential)".
                if (!string.IsNullOrEmpty(BackupType))
			    {
                    if (type == 1 || type == 2)
                        return RSResource.GetTaskTypeText(type) + " (" + BackupType + ")";
			    }
              

                return RSResource.GetTaskTypeText(type);
            }
        }

        public int AgentTypeID
        {
            get
            {
                string agentType = _task.GetAttribute(RX_task.AttributeKey.AgentType.ToString());

                int at;
                // Uses TryParse, so any unparsable AgentType gives 0 here, where BackupTypeValue
                // would throw.
                if (int.TryParse(agentType, out at))
                {
                    return at;
                }

                return 0;
            }
        }

        public string AgentType
        {
            get
            {
                string agentType = _task.GetAttribute(RX_task.AttributeKey.AgentType.ToString());

                int at;
                if (int.TryParse(agentType, out at))
                {
                    return RSResource.GetAgentTypeText(at);
                }

                return "";
            }
        }

        public string DataSet
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.DatasetCaption.ToString());
            }
        }

        public string Priority
        {
            get
            {
                // Int32.Parse throws when PriorityCode is null or not a number.
                int type = Int32.Parse(_task.GetAttribute(RX_task.AttributeKey.PriorityCode.ToString()));
                return RSResource.GetPriorityText(type);
            }
        }

        public int TaskStateValue
        {
            get
            {
                // Convert.ToInt32 returns 0 for a null attribute and throws on non-numeric text.
                return Convert.ToInt32(_task.GetAttribute(RX_task.AttributeKey.TaskState.ToString()));
            }
        }

		public int TaskPhaseValue
        {
            get
            {
				int typeState = System.Convert.ToInt32(_task.GetAttribute(RX_task.AttributeKey.TaskPhase.ToString()));
                return typeState;
            }
        }

		public string TaskState
		{
			get
			{
                int phase = System.Convert.ToInt32(_task.GetAttribute(RX_task.AttributeKey.TaskPhase.ToString()));

                // While there is no end time, a RUNNING phase shows the phase text and a PREPARE
                // phase shows the PENDING state text; every other case falls through to the task
                // state below.
                if (EndTimeInt64 <= 0 && phase == (int)RX_task.TaskPhase.RUNNING)
                {
                    return RSResource.GetTaskPhaseText(phase);
                }
                else if (EndTimeInt64 <= 0 && phase == (int)RX_task.TaskPhase.PREPARE)
                {
                    return RSResource.GetTaskStateText((int)RX_task.TaskState.PENDING);
                }

                //Now display task state
				int typeState = System.Convert.ToInt32(_task.GetAttribute(RX_task.AttributeKey.TaskState.ToString()));
                string strWarning = RSResource.GetTaskStateText(typeState);

                // A WARNING state gets a localized "partial" suffix when less was processed than
                // the total, for example a total of 2000 with 1500 processed.
                if (typeState == (int)RX_task.TaskState.WARNING && _task.P_totalSize > _task.P_procSize)
                    strWarning = strWarning + " (" + RSResource.GetText("partial") + ")";

                return strWarning;
			}
		}

        public string TaskPhase
        {
            get
            {
                int phase = System.Convert.ToInt32(_task.GetAttribute(RX_task.AttributeKey.TaskPhase.ToString()));
                return RSResource.GetTaskPhaseText(phase);
            }
        }

        /// <summary>
        /// Only positive codes give an error message; 0, negative or unparsable codes give "".
        /// </summary>
        public string FailureReason
        {
            get
            {
                int failureCode = 0;
                string _FailureCode = _task.GetAttribute(RX_task.AttributeKey.FailureCode.ToString());
                int.TryParse(_FailureCode, out failureCode);

                if (failureCode > 0)
                {
                    return RSResource.GetErrorMessage(failureCode);
                }
                return "";
            }
        }

        /// <summary>
        /// Gives ProcSize as a whole percentage of DataSetSize, clamped to the range 0 to 100. For
        /// example, 512 of 2048 gives 100*512/2048 = 25, shown as "25%". A DataSetSize that is
        /// missing, non-numeric or 0 or less gives "".
        /// </summary>
        public string Progress
        {
            get
            {
                string processedSize = _task.GetAttribute(RX_task.AttributeKey.ProcSize.ToString());
                string copyProgress = _task.GetAttribute(RX_task.AttributeKey.DataSetSize.ToString());

                long processedSizel = 0;
                long copyProgressl = 0;
                long.TryParse(processedSize, out processedSizel);
                long.TryParse(copyProgress, out copyProgressl);

                if (copyProgressl > 0)
                {
                    int perc = (int)((100 * processedSizel) / copyProgressl);
                    if (perc > 100)
                    {
                        perc = 100;
                    }
                    if (perc <= 0)
                    {
                        perc = 0;
                    }


                    if (copyProgressl == processedSizel)
                        perc = 100;

                    return perc + "%";
                }
                else
                {
                    return "";
                }
            }
        }

        public string DataAgentId
        {
            get
            {
              return _task.GetAttribute(RX_task.AttributeKey.DatasourceId.ToString());
            }
        }

        public string DataAgent
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.DatasourceCaption.ToString());
            }
        }

        public string DataServerId
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.DataserverId.ToString());
            }
        }

        public string DataServer
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.DataserverCaption.ToString());
            }
        }

        public string MountPathPoolId
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.MountPathPoolId.ToString());
            }
        }

        public string MountPaths
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.MountPathPoolId.ToString());
            }

        }

        public string User
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.UserCode.ToString());
            }
        }

        public string TaskId
        {
            get
            {
                return _task.GetAttribute(RX_task.AttributeKey.Id.ToString());
            }
        }

        #region IComparable Members

        /// <summary>
        /// Compares the other task's CTime with this one's, which reverses the usual order: with
        /// this at 100 and the other at 200 the result is 1, so newer tasks sort first. An object
        /// that is not a TaskObject makes the cast throw.
        /// </summary>
        public int CompareTo(Object obj)
        {          
            return ((TaskObject)obj).CTime.CompareTo(this.CTime);
        }

        #endregion

       
    }
}
