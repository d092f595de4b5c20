/*
 * Asks for an Ali Yun access ID and access key in the shared credentials dialog; each getter
 * returns the trimmed entry, or null unless OK closed the dialog.
 */
using BelriVan;

namespace DorvoRix
{
    public class DataAgentAliYun : SiteCredentialsForm
    {
        public DataAgentAliYun()
            : base("Ali Yun", new[] { RSC_aliyun_properties.accessid, "Access ID" }, new[] { RSC_aliyun_properties.accesskey, "Access Key" })
        {
        }

        public string getAccessID() { return Value(RSC_aliyun_properties.accessid); }

        public string getAccessKey() { return Value(RSC_aliyun_properties.accesskey); }
    }
}
