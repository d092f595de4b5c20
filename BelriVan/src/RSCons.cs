using System;

namespace BelriVan
{
    /// <summary>
    /// Job status values of the data protection view, valued from RSC_taskphase and RSC_taskstate.
    /// </summary>
    public class RSCons
    {
        /// <summary>
        /// Members take their values from RSC_taskphase, so changing those values changes the
        /// numbers this enum compares against.
        /// </summary>
        public enum JobStatusPhase
        {
            running = RSC_taskphase.Backup,
            completed = RSC_taskphase.Finalize
        }

        /// <summary>
        /// Members take their values from RSC_taskstate, so they follow any change there.
        /// </summary>
        public enum JobStatusState
        {
            notexist = RSC_taskstate.NotSpecified,
            completed_with_failure = RSC_taskstate.Failed
        }
    }

    /// <summary>
    /// Report output formats beyond RSC_report_outputformat (CSV = 1, Html = 2).
    /// </summary>
    public enum RSC_reportoutputformat
    {
        /// <summary>
        /// Set to 3 so it does not collide with CSV (1) or Html (2).
        /// </summary>
        RSC_REP_PDF = 0x03
    }
}
