using System;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// Enumeration class containing the Error Type indicating the RunOperation Event failed.
    /// </summary>
    /// <remarks>
    ///  Each error may need a different handling depending on the Test requirements.
    /// </remarks>
    public enum RunOperationEventError
    {
        /// <summary>
        /// StartOperationFailed is 0 and ReadOperationFailed is 1. Handlers may need to treat each
        /// one differently.
        /// </summary>
        StartOperationFailed,
        ReadOperationFailed
    }
}
