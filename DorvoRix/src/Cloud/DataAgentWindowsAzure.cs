/*
 * Asks for the Windows Azure Storage protocol, account name and account key. The protocol is a
 * fixed list that starts on https, and each getter returns the trimmed entry, or null unless OK
 * closed the dialog.
 */
using BelriVan;

namespace DorvoRix
{
    public class DataAgentWindowsAzure : SiteCredentialsForm
    {
        public DataAgentWindowsAzure()
            : base("Windows Azure Storage", new[] { RSC_windowsazure_properties.protocol, "Protocol", "https", "http" },
                new[] { RSC_windowsazure_properties.accountname, "Account Name" }, new[] { RSC_windowsazure_properties.accountkey, "Account Key" })
        {
        }

        public string getProtocol() { return Value(RSC_windowsazure_properties.protocol); }

        public string getAccountName() { return Value(RSC_windowsazure_properties.accountname); }

        public string getAccountKey() { return Value(RSC_windowsazure_properties.accountkey); }
    }
}
