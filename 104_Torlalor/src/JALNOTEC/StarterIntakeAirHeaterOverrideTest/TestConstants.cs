namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// Defines the <see cref="TestConstants" />
    /// </summary>
    internal static class TestConstants
    {
        /// <summary>
        /// Defines the MonitorPollingRate
        /// </summary>
        public const int MonitorPollingRate = 0;
         /// <summary>
        /// Defines the MonitorUpdateRate
        /// </summary>
        public const int MonitorUpdateRate = 1000;


        /// <summary>
        /// Value the enable token holds when the test is on.
        /// </summary>
        public const int TestIsEnabled = 1;

        /// <summary>
        /// Defines the MonitorGridRowIndex
        /// </summary>
        public const int MonitorGridRowIndex = 0;

        /// <summary>
        /// Defines the NameColumnIndex
        /// </summary>
        public const int NameColumnIndex = 0;

        /// <summary>
        /// Defines the ValueColumnIndex
        /// </summary>
        public const int ValueColumnIndex = 1;

        /// <summary>
        /// Defines the UnitsColumnIndex
        /// </summary>
        public const int UnitsColumnIndex = 2;


        /// <summary>
        /// These are view column indexes for the two monitored parameters; NameColumnIndex,
        /// ValueColumnIndex and UnitsColumnIndex use separate 0 to 2 indexes.
        /// </summary>
        public const int MonitorSmartStarterControlTestTimer = 1;
        public const int MonitorIntakeAirHeaterRelayState = 2;

        /// <summary>
        /// String to compare reached limit in case of getting a valid response
        /// </summary>
        public const string TimeLimitReached = "00:00";

        /// <summary>
        /// Result codes and inputs sent to the ECM; Input_On and Input_Off are 1 and 2, unlike
        /// OnOffInputArgument, which the presenter compares as Off 0 and On 1.
        /// </summary>
        public const int OperationSuccess = 0x00;

        public const int InvalidApplicationState = 0xFFFD;

        public const int OperationID = 0x8F;

        public const int Input_On = 0x01;

        public const int Input_Off = 0x02;
    }
}
