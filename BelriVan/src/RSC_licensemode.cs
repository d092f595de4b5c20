namespace BelriVan
{
    /// <summary>
    /// Defines constants for license mode.
    /// </summary>
    public class RSC_licensemode
    {
        /// <summary>
        /// License Mode - Mobility
        /// </summary>
        public const string Mobility = "73914022-6A1C-453C-BF12-DD20D93B79B9";

        /// <summary>
        /// License Mode - Home
        /// </summary>
        public const string Home = "7AEA9288-75DE-4BD9-A616-602778DAE383";

        /// <summary>
        /// License Mode - SMB
        /// </summary>
        public const string SMB = "3824BFB1-0C7B-4FB3-9456-76D18B5E597B";

        /// <summary>
        /// License Mode - Enterprise
        /// </summary>
        public const string Enterprise = "20D076A4-DA3F-49FB-AF60-AE2D49ABA16A";

        /// <summary>
        /// License Mode - Archive
        /// </summary>
        public const string Archive = "D141C7EA-0CD4-4145-B2DC-793CBB183210";

        /// <summary>
        /// License Mode - General
        /// </summary>
        public const string General = "3AB49AAD-D13E-4605-8684-495E9A5CDB2F";

        /// <summary>
        /// License Mode - iDataStreams
        /// </summary>
        public const string iDataStreams = "54237EE9-FE0C-48B8-92DF-22183911EAD0";
    }
}
