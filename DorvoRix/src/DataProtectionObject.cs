/*
 * Holds the counters, timestamps, phase, state and error code of one data protection task, and
 * turns them into display text. Callers set the raw numbers through the setters. The string
 * properties then work out progress, state and failure text on each read, using resource lookups
 * for the wording. Instances compare by backup time, so a sort puts the most recent backup first.
 */
using System;

namespace DorvoRix {
    class DataProtectionObject : IComparable
    {
        private long totalObjects = 0;
        private long totalSize = 0;
        private long procSize = 0;
       

        private int taskstate_id = 0;
        private int taskphase_id = 0;
        /// <summary>
        /// Times are kept as numbers and turned into text only in the matching *String properties.
        /// </summary>
        private long backuptime = 0;
        private long nextbackuptime = 0;
        private int errorcode = 0;

        private string dataset = "";

        public DataProtectionObject()
        {
            
        }
    
        #region property
        public long TotalObjects {
            get { return this.totalObjects; }
            set { this.totalObjects = value; }
        }
        public long TotalSize
        {
            get { return this.totalSize; }
            set { this.totalSize = value; }
        }
        public long ProcSize
        {
            get { return this.procSize; }
            set { this.procSize = value; }
        }

        public long NextBackupTime {
            get { return this.nextbackuptime; }
            set { this.nextbackuptime  = value; }
        }

        public string NextBackupTimeString
        {
            get
            {
                // Converted on every read, so the text always follows the current NextBackupTime
                // value.
                return RSWinUtil.UnixTimeStampConvert.Parse(Convert.ToDouble(NextBackupTime)).ToString();
            }
        }

        public long BackupTime
        {
            get { return this.backuptime; }
            set { this.backuptime = value; }
        }
        public string BackupTimeString
        {
            get
            {
                return RSWinUtil.UnixTimeStampConvert.Parse(Convert.ToDouble(BackupTime)).ToString();
            }
        }
        public string DataSet
        {
            get { return this.dataset; }
            set { this.dataset = value; }
        }
        public int TaskState
        {
            get { return this.taskstate_id; }
            set { this.taskstate_id = value; }
        }
        public int TaskPhase
        {
            get { return this.taskphase_id; }
            set { this.taskphase_id = value; }
        }
        public string TaskStateString
        {
            get {
                // Phase takes priority over state. While running, the phase text is shown; once
                // the phase is completed, the text for the notexist state is used whatever
                // taskstate_id holds.
                if (taskphase_id == (int)BelriVan.RSCons.JobStatusPhase.running) {
                    return CynoFen.RSResource.GetTaskPhaseText(taskphase_id);
                } else if (taskphase_id == (int)BelriVan.RSCons.JobStatusPhase.completed)
                {
                    return CynoFen.RSResource.GetTaskStateText((int)BelriVan.RSCons.JobStatusState.notexist);
                }
                else
                {
                    string ret = CynoFen.RSResource.GetTaskStateText(taskstate_id);
                    // A completed_with_failure state gets the partial suffix only when fewer bytes
                    // were processed than counted, e.g. TotalSize 500 and ProcSize 300.
                    if (taskstate_id == (int)BelriVan.RSCons.JobStatusState.completed_with_failure && TotalSize > ProcSize)
                    { // partial
                        ret += " (" + CynoFen.RSResource.GetText("partial") + ")";
                    }
                    return ret;
                }
            }
        }
        public int ErrorCode
        {
            get { return this.errorcode; }
            set { this.errorcode = value; }
        }
        public string FailureReason
        {
            get
            {
                // Zero or negative codes mean no failure and yield an empty string instead of a
                // lookup.
                if (errorcode > 0)
                {
                    return CynoFen.RSResource.GetErrorMessage(errorcode);
                } else {
                    return "";
                }
            }
        }


        public string Progress {
            get {
                if (this.TotalSize > 0) {
                    // Integer percentage, truncated: ProcSize 50 of TotalSize 200 gives 25, and
                    // 199 of 200 gives 99.
                    int progressValue = (int)(100L * ProcSize / totalSize);
                    // Clamped into 0..100, so ProcSize 300 of 200 (150) shows 100% and a negative
                    // ProcSize shows 0%.
                    if (progressValue > 100)
                    {
                        progressValue = 100;
                    }
                    if (progressValue <= 0)
                    {
                        progressValue = 0;
                    }
                    if (totalSize == ProcSize)
                    {
                        progressValue = 100;
                    }

                    return progressValue + "%";
                } else {
                    // A zero or negative total gives an empty string instead of being used as a
                    // divisor.
                    return "";
                }
            }
        }
        #endregion



        public int CompareTo(Object obj)
        {
            // Comparing the argument's time against this one reverses the natural order, so
            // sorting yields descending BackupTime. An argument of another type throws
            // InvalidCastException, and null throws NullReferenceException.
            return ((DataProtectionObject)obj).BackupTime.CompareTo(this.BackupTime);
        }

      
       
   }
}
