/*
 * Asks for the Amazon S3 access key and secret key; each getter returns the trimmed entry, or null
 * when the dialog was not closed with OK.
 */
using BelriVan;

namespace DorvoRix
{
    public class RSDataAgentAmazonS3 : SiteCredentialsForm
    {
        public RSDataAgentAmazonS3()
            : base("Amazon S3", new[] { RSC_amazons3_properties.accessKey, "Access Key" }, new[] { RSC_amazons3_properties.secretKey, "Secret Key" })
        {
        }

        public string getAccessKey() { return Value(RSC_amazons3_properties.accessKey); }

        public string getSecretKey() { return Value(RSC_amazons3_properties.secretKey); }
    }
}
