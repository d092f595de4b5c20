namespace BelriVan
{
    /// <summary>
    /// define string constants for dataagent properties
    /// </summary>
    public class RSC_dataagent_properties
    {
        /// <summary>
        /// RSC_dataagent_properties
        /// </summary>
        public RSC_dataagent_properties()
        {
        }

        /// <summary>
        /// id
        /// </summary>
        public static string id = "id";

        /// <summary>
        /// name
        /// </summary>
        public static string name = "name";

        /// <summary>
        /// hostname
        /// </summary>
        public static string hostname = "hostname";

        /// <summary>
        /// port
        /// </summary>
        public static string port = "port";

        /// <summary>
        /// cloud_hostname
        /// </summary>
        public static string cloud_hostname = "cloud_hostname";

        /// <summary>
        /// cloud_port
        /// </summary>
        public static string cloud_port = "cloud_port";

        /// <summary>
        /// cloud_id
        /// </summary>
        public static string cloud_id = "cloud_id";

        /// <summary>
        /// locale
        /// </summary>
        public static string locale = "locale";

        /// <summary>
        /// threadpoolsize
        /// </summary>
        public static string threadpoolsize = "threadpoolsize";

        /// <summary>
        /// maxheapsizemb
        /// </summary>
        public static string maxheapsizemb = "maxheapsizemb";

        /// <summary>
        /// minheapsizemb
        /// </summary>
        public static string minheapsizemb = "minheapsizemb";

        /// <summary>
        /// stagingfolder
        /// </summary>
        public static string stagingfolder = "stagingfolder";

        /// <summary>
        /// autoupdateoption
        /// </summary>
        public static string autoupdateoption = "autoupdateoption";

        /// <summary>
        /// autoupdateurl
        /// </summary>
        public static string autoupdateurl = "autoupdateurl";

        /// <summary>
        /// version
        /// </summary>
        public static string version = "version";

        /// <summary>
        /// batchsizekb
        /// </summary>
        public static string batchsizekb = "batchsizekb";

        /// <summary>
        /// maxstreams
        /// </summary>
        public static string maxstreams = "maxstreams";

        /// <summary>
        /// indexfolder
        /// </summary>
        public static string indexfolder = "indexfolder";

        /// <summary>
        /// maxchannels
        /// </summary>
        public static string maxchannels = "maxchannels";

        /// <summary>
        /// indexfilesizemb
        /// </summary>
        public static string indexfilesizemb = "indexfilesizemb";

        /// <summary>
        /// usehostname
        /// </summary>
        public static string usehostname = "usehostname";

        /// <summary>
        /// maxscanthreads
        /// </summary>
        public static string maxscanthreads = "maxscanthreads";

        /// <summary>
        /// includeallblocks
        /// </summary>
        public static string includeallblocks = "includeallblocks";

        /// <summary>
        /// combineblockatend
        /// </summary>
        public static string combineblockatend = "combineblockatend";

        /// <summary>
        /// enableautoupdate
        /// </summary>
        public static string enableautoupdate = "enableautoupdate";

        /// <summary>
        /// enablefilededup
        /// </summary>
        public static string enablefilededup = "enablefilededup";

        /// <summary>
        /// skipcombineblocks
        /// </summary>
        public static string skipcombineblocks = "skipcombineblocks";

        /// <summary>
        /// includenetworkdrive
        /// </summary>
        public static string includenetworkdrive = "includenetworkdrive";

        /// <summary>
        /// cloud_sslport
        /// </summary>
        public static string cloud_sslport = "cloud_sslport";

        /// <summary>
        /// sslenabled
        /// </summary>
        public static string sslenabled = "sslenabled";

        /// <summary>
        /// backupconnectiontimeout
        /// </summary>
        public static string backupconnectiontimeoutsec = "backupconnectiontimeoutsec";

        /// <summary>
        /// checkbandwidthbeforebackup
        /// </summary>
        public static string checkbandwidthbeforebackup = "checkbandwidthbeforebackup";

        /// <summary>
        /// multithreadsocket
        /// </summary>
        public static string multithreadsocket = "multithreadsocket";

        /// <summary>
        /// mode
        /// </summary>
        public static string mode = "mode";

        /// <summary>
        /// excludedfiles
        /// </summary>
        public static string excludedfiles = "excludedfiles";

        /// <summary>
        /// repairindexbeforebackup
        /// </summary>
        public static string repairindexbeforebackup = "repairindexbeforebackup";

        /// <summary>
        /// missingfilecheck
        /// </summary>
        public static string missingfilecheck = "missingfilecheck";

        /// <summary>
        /// vssenabled
        /// </summary>
        public static string vssenabled = "vssenabled";

        /// <summary>
        /// localmaxstreams
        /// </summary>
        public static string localmaxstreams = "localmaxstreams";

        /// <summary>
        /// maxdataproviders
        /// </summary>
        public static string maxdataproviders = "maxdataproviders";

        /// <summary>
        /// charset
        /// </summary>
        public static string charset = "charset";

        /// <summary>
        /// registerconnectiontimeoutsec
        /// </summary>
        public static string registerconnectiontimeoutsec = "registerconnectiontimeoutsec";

        /// <summary>
        /// registerdelaysec
        /// </summary>
        public static string registerdelaysec = "registerdelaysec";

        /// <summary>
        /// throttling
        /// </summary>
        public static string throttling = "throttling";

        /// <summary>
        /// throttlingstarttimeinday
        /// </summary>
        public static string throttlingstarttimeinday = "throttlingstarttimeinday";

        /// <summary>
        /// throttlingendtimeinday
        /// </summary>
        public static string throttlingendtimeinday = "throttlingendtimeinday";

        /// <summary>
        /// maxcontentmissingbeforeremove
        /// </summary>
        public static string maxcontentmissingbeforeremove = "maxcontentmissingbeforeremove";

        /// <summary>
        /// encryptionmode
        /// </summary>
        public static string encryptionmode = "encryptionmode";

        /// <summary>
        /// localbackupfolder
        /// </summary>
        public static string localbackupfolder = "localbackupfolder";

        /// <summary>
        /// localbackupversions
        /// </summary>
        public static string localbackupversions = "localbackupversions";

        /// <summary>
        /// remotebackupversions
        /// </summary>
        public static string remotebackupversions = "remotebackupversions";

        /// <summary>
        /// cleantaskfiles
        /// </summary>
        public static string cleantaskfiles = "cleantaskfiles";

        /// <summary>
        /// systemstatebackupdrive
        /// </summary>
        public static string systemstatebackupdrive = "systemstatebackupdrive";

        /// <summary>
        /// resendfullfileextension
        /// </summary>
        public static string resendfullfileextension = "resendfullfileextension";

        /// <summary>
        /// amazons3enabled
        /// </summary>
        public static string amazons3enabled = "amazons3enabled";

        /// <summary>
        /// ftpserverenabled
        /// </summary>
        public static string ftpserverenabled = "ftpserverenabled";

        /// <summary>
        /// windowsazureenabled
        /// </summary>
        public static string windowsazureenabled = "windowsazureenabled";

        /// <summary>
        /// aliyunenabled
        /// </summary>
        public static string aliyunenabled = "aliyunenabled";
    }
}
