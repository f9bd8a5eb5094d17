namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    internal static class TestConstants
    {
        /// <summary>
        /// The heater TIS of the test, both on aftertreatment 1: the line heater relay and the
        /// pump heater relay. The part names no TIS ids: these are the test's own.
        /// </summary>
        public const int LineHeaterRelayTisId = 16973825;   // 0x01030001
        public const int PumpHeaterRelayTisId = 16973841;   // 0x01030011
        public const int LegIndex = 1;

        /// <summary>
        /// A monitored token is read every MonitorUpdateRate ms (the polling rate is 0).
        /// </summary>
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The value of the feature active token when the ECM lets the TIS run.
        /// </summary>
        public const int TestIsEnabled = 1;
        public const int OperationSuccess = 0;

        /// <summary>
        /// The monitor grid: a header row, then a row a TIS, in these columns.
        /// </summary>
        public const int HeaderRow = 0;
        public const int RelayColumn = 0;
        public const int SelectionColumn = 1;
        public const int TimerColumn = 2;
        public const int NumberOfAttemptsColumn = 3;
        public const int MaximumRetriesColumn = 4;
        public const int StatusColumn = 5;
        public const int ColumnCount = 6;

        /// <summary>
        /// The marks of the selection column: the TIS is selected and ready to run, or not.
        /// </summary>
        public const string Met = "\u2713";
        public const string NotMet = "\u2717";
        public const string OpenBraket = " (";
        public const string CloseBraket = ")";
        public const string StatusSeparator = ": ";
    }

    /// <summary>
    /// The tokens and the operations of the heater TIS. The part names no ids: the test state
    /// argument is the ECM's own (the one the other DEF tests name), the others are the test's own
    /// and carry its name.
    /// </summary>
    internal static class TestTokens
    {
        public const string LineHeaterRelayFeatureActive = "16973826";   // 0x01030002
        public const string LineHeaterRelayStatus = "16973827";          // 0x01030003
        public const string LineHeaterRelayTimer = "16973828";           // 0x01030004
        public const string LineHeaterRelayNumberOfAttempts = "16973829"; // 0x01030005
        public const string LineHeaterRelayMaximumRetries = "16973830";  // 0x01030006
        public const int LineHeaterRelayOperationId = 16973831;          // 0x01030007

        public const string PumpHeaterRelayFeatureActive = "16973842";   // 0x01030012
        public const string PumpHeaterRelayStatus = "16973843";          // 0x01030013
        public const string PumpHeaterRelayTimer = "16973844";           // 0x01030014
        public const string PumpHeaterRelayNumberOfAttempts = "16973845"; // 0x01030015
        public const string PumpHeaterRelayMaximumRetries = "16973846";  // 0x01030016
        public const int PumpHeaterRelayOperationId = 16973847;          // 0x01030017

        /// <summary>
        /// The operations' argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
