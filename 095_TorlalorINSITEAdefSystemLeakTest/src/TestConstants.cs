namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    internal static partial class TestConstants
    {
        /// <summary>
        /// The view's Guid, under which the page is kept in the add-in view cache.
        /// </summary>
        public const string ViewguidID = "EA8BA535-FCF2-4196-A8E1-2992B52677BB";

        // Resource keys of the messages the presenter shows and logs.
        public const string DefaultPressureValueError = "DefaultPressureValueError";
        public const string InvalidApplicationMessage = "InvalidApplicationMessage";
        public const string StopTest = "StopTest";
        public const string TestStopped = "TestStopped";
        public const string MappedParameterMessage = "MappedParameterMessage";
        public const string AdefParameterMessage = "AdefParameterMessage";

        // Names of the engine details in the leak-check file, and their labels in the export file.
        public const string ECMCode = "ECMCode";
        public const string SystemSerialNumber = "SystemSerialNumber";
        public const string EngineRuntime = "EngineRuntime";
        public const string EngineDistance = "EngineDistance";
        public const string TestStatus = "TestStatus";

        // The value of a parameter the device control service gives.
        public const string RawValueParam = "RawValue";
        public const string DisplayValueParam = "DisplayValue";
        public const string DefPressureParam = RawValueParam;

        /// <summary>
        /// The DEF pressure (kPa) the system holds before the test, and the tolerance either side
        /// of it within which the test may start.
        /// </summary>
        public const double DefaultDefPressure = 900;
        public const double DefPressureTolerance = 100;

        /// <summary>
        /// The ECM allows this many runs; a count from it on is not shown.
        /// </summary>
        public const int RetryCount = 3;

        /// <summary>
        /// Further reads of the enable parameter before the test counts as not supported.
        /// </summary>
        public const int ReadRetries = 2;

        public const int DoserStateRowIndex = 2;
        public const string FileExtension = ".csv";
    }
}
