namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// This class defines testing constants used in the UI code-behind.
    /// </summary>
    internal static class TestConstants
    {

        /// <summary>
        /// Monitor Update Rate.
        /// </summary>
        public const int MonitorUpdateRate = 0;

        /// <summary>
        /// Monitor Polling Rate.
        /// </summary>
        public const int MonitorPollingRate = 1000;

        /// <summary>
        /// Operation success code.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// Operation application state.
        /// </summary>
        public const int InvalidApplicationState = 65533;

        /// <summary>
        /// Operation arguments.
        /// </summary>
        public const int InvalidArgs = 1;

        /// <summary>
        /// Operation ID.
        /// </summary>
        public const int OperationID = 216;

        /// <summary>
        /// Grid column index for Name
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// Grid column index for value.
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// Grid column index for units.
        /// </summary>
        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// MonitorParamater1 Row Id.
        /// </summary>
        public const int RoWOfMonitorParamater1 = 1;

        /// <summary>
        /// MonitorParamater2 Row Id.
        /// </summary>
        public const int RoWOfMonitorParamater2 = 2;


    }
}
