/*
 * Wraps an RX_fspath and exposes its dataset name, content id and backup_time attribute, both as
 * the raw string and parsed into a DateTime.
 */
using System;
using System.Windows.Forms;
using RSWinXml;

namespace DorvoRix
{
    class RemoteDataSet
    {
        private RX_fspath fspath;

        internal RemoteDataSet(RX_fspath p)
        {
            fspath = p;
        }

        public string Name
        {
            get { return fspath.P_dataset_name; }
        }

        public string Id
        {
            get { return fspath.P_content_id; }
        }

        public string BackupTime
        {
            get { return fspath.GetAttribute(RX_fspath.AttributeKey.backup_time.ToString()); }
        }

        public DateTime LastBackupTime
        {
            get
            {
                // The first twelve characters are read as year (4), month, day, hour and minute (2
                // each); seconds are always set to zero.
                string time = fspath.GetAttribute(RX_fspath.AttributeKey.backup_time.ToString());
                try
                {
                    string year = time.Substring(0, 4);
                    string month = time.Substring(4, 2);
                    string day = time.Substring(6, 2);
                    string hour = time.Substring(8, 2);
                    string minute = time.Substring(10, 2);
                    DateTime dTime = DateTime.Parse(year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00");
                    return dTime;
                }
                catch
                {
                    // A missing, shorter than twelve characters or unparsable value throws inside
                    // the try and ends here, so callers get MaxValue instead of an exception.
                    return DateTime.MaxValue;
                }
            }
        }
    }
}
