/*
 * Asks for the FTP site's settings in the shared credentials dialog and hands them back as one
 * property list. Protocol and trust manager are fixed lists whose first choice starts selected,
 * and every other field is free text.
 */
using System.Collections.Generic;
using BelriVan;
using RSWinXml;

namespace DorvoRix
{
    public class DataAgentFTPServer : SiteCredentialsForm
    {
        public DataAgentFTPServer()
            : base("FTP Server", new[] { RSC_ftpserver_properties.protocol, "Protocol", "ftp", "ftps" },
                new[] { RSC_ftpserver_properties.server, "Server" }, new[] { RSC_ftpserver_properties.port, "Port" },
                new[] { RSC_ftpserver_properties.username, "Username" }, new[] { RSC_ftpserver_properties.password, "Password" },
                new[] { RSC_ftpserver_properties.startpath, "Start Path" }, new[] { RSC_ftpserver_properties.proxyhost, "Proxy Host" },
                new[] { RSC_ftpserver_properties.proxyport, "Proxy Port" }, new[] { RSC_ftpserver_properties.proxyuser, "Proxy User" },
                new[] { RSC_ftpserver_properties.proxypassword, "Proxy Password" }, new[] { RSC_ftpserver_properties.trustmgr, "Trust Manager", "0", "1" })
        {
        }

        /// <summary>The site's properties as typed, or null when cancelled or no server is given.</summary>
        public List<RX_property> getProperties()
        {
            // A cancelled dialog also ends here, since Value returns null until OK is pressed.
            if (string.IsNullOrEmpty(Value(RSC_ftpserver_properties.server))) return null;
            var properties = new List<RX_property>();
            // Every field goes in, including blank ones as empty strings.
            foreach (string name in Names)
                properties.Add(new RX_property() { P_name = name, P_value = Value(name), P_platform = 2 });
            return properties;
        }
    }
}
