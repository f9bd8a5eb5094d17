namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    internal static class TestConstants
    {
        /// <summary>
        /// The TIS of the test: aftertreatment 1, dosing valve 1.
        /// </summary>
        public const int TisId = 5831;
        public const int LegIndex = 1;
        public const int DoserIndex = 1;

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
        /// The countdown counts the time remaining down once a second.
        /// </summary>
        public const int CountdownInterval = 1000;

        /// <summary>
        /// The monitor grid: a header row, then a row a TIS, in these columns.
        /// </summary>
        public const int HeaderRow = 0;
        public const int TestColumn = 0;
        public const int SupportedColumn = 1;
        public const int PreconditionColumn = 2;
        public const int DEFPressureColumn = 3;
        public const int TimerColumn = 4;
        public const int StatusColumn = 5;
        public const int ColumnCount = 6;

        /// <summary>
        /// The marks of the supported and precondition columns.
        /// </summary>
        public const string Met = "\u2713";
        public const string NotMet = "\u2717";
        public const string OpenBraket = " (";
        public const string CloseBraket = ")";
    }

    /// <summary>
    /// The tokens and the operation of TIS 5831. The part names no ids: the DEF pressure and the
    /// test state argument are the ECM's own (those the other DEF tests name), the others are the
    /// test's own.
    /// </summary>
    internal static class TestTokens
    {
        public const string FeatureActive = "524289";
        public const string Status = "524290";
        public const string Timer = "524291";
        public const string DEFPressure = "16808328";
        public const int OperationId = 524292;

        /// <summary>
        /// The operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
