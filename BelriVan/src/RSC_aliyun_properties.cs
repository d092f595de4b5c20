namespace BelriVan
{
    /// <summary>
    /// Define string constants for Aliyun properties.
    /// </summary>
    public class RSC_aliyun_properties
    {
        /// <summary>
        /// Aliyun accessid
        /// </summary>
        public const string accessid = "accessid";

        /// <summary>
        /// Aliyun accesskey
        /// </summary>
        public const string accesskey = "accesskey";                       
    }
}
