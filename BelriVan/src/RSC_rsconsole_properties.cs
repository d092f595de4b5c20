namespace BelriVan
{
    /// <summary>
    /// Defines properties constants for RSC_RSConsole
    /// </summary>
    public class RSC_rsconsole_properties
    {
        /// <summary>
        /// host name
        /// </summary>
        public const string hostname = "hostname";

        /// <summary>
        /// port
        /// </summary>
        public const string port = "port";

        /// <summary>
        /// user name
        /// </summary>
        public const string username = "username";

        /// <summary>
        /// password
        /// </summary>
        public const string password = "password";

        /// <summary>
        /// skip login prompt
        /// </summary>
        public const string skiploginprompt = "skiploginprompt";

        /// <summary>
        /// skip license prompt
        /// </summary>
        public const string skiplicenseprompt = "skiplicenseprompt";

        /// <summary>
        /// data server host name
        /// </summary>
        public const string dataserver_hostname = "dataserver_hostname";

        /// <summary>
        /// data server port
        /// </summary>
        public const string dataserver_port = "dataserver_port";

        /// <summary>
        /// locale
        /// </summary>
        public const string locale = "locale";
    }
}
