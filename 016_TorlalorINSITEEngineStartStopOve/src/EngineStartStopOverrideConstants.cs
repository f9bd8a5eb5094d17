/*
 * Named constants for the feature's monitor timing, grid layout and ECM override operation.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
    internal static class EngineStartStopOverrideConstants
    {
        #region Data members

        /// <summary>
        /// StartMonitor passes these two values, in this order, to IMonitor.Start.
        /// </summary>
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        public const int ColumnIndexZero = 0;
        public const int ColumnIndexOne = 1;
        public const int ColumnIndexTwo = 2;

        public const int HeadingRow = 0;
        public const int EngineStartStopOverrideStateRow = 1;
        public const int EngineRunningTimeRemainingRow = 2;

        /// <summary>
        /// Key under which RunOverrideOperation adds the Start or Stop argument for operation
        /// OperationID.
        /// </summary>
        public const int TestState = 16788037;

        public const int Zero = 0;
        public const int One = 1;
        public const int OperationID = 82;

        public const string EngineRunningTimeZero = "00:00:00";

        #endregion // Data members
    }
}
