namespace BelriVan
{
    /// <summary>
    /// Defines properties constants for RSC_amazons3
    /// </summary>
    public class RSC_amazons3_properties
    {
        /// <summary>
        /// access key
        /// </summary>
        public const string accessKey = "accessKey";

        /// <summary>
        /// secret key
        /// </summary>
        public const string secretKey = "secretKey";
    }
}
