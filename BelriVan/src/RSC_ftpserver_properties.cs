namespace BelriVan
{
    /// <summary>
    /// Defines properties constants for RSC_ftpserver
    /// </summary>
    public class RSC_ftpserver_properties
    {
        /// <summary>
        /// protocol
        /// </summary>
        public const string protocol = "protocol";

        /// <summary>
        /// proxy host
        /// </summary>
        public const string proxyhost = "proxyhost";

        /// <summary>
        /// proxy port
        /// </summary>
        public const string proxyport = "proxyport";

        /// <summary>
        /// proxy user
        /// </summary>
        public const string proxyuser = "proxyuser";

        /// <summary>
        /// proxy password
        /// </summary>
        public const string proxypassword = "proxypassword";

        /// <summary>
        /// trustmgr
        /// </summary>
        public const string trustmgr = "trustmgr";

        /// <summary>
        /// ftp server
        /// </summary>
        public const string server = "server";

        /// <summary>
        /// ftp server port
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
        /// start path
        /// </summary>
        public const string startpath = "startpath";
    }
}
