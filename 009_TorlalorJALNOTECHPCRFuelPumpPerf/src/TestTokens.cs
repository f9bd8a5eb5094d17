using System.Collections.Generic;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// The test's tokens. The contract names none: the test's own carry its name in the sample ECM
    /// and metadata (the part's range 0x0009nnnn); the test state argument and the engine speed
    /// are the ones the other tests share.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// HPCR fuel pump performance test status (a TestStatus value).
        /// </summary>
        public const string TestStatus = "589825";

        /// <summary>
        /// The test operation's argument: an OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        public const string EngineSpeed = "16782467";

        /// <summary>
        /// The test's log (its results) and its entries, in their order in the CSV file.
        /// </summary>
        public const int TestLog = 0x00090100;

        public const int FuelSupplyPressure = 0x00090101;

        public const int PumpingElement1 = 0x00090102;

        public const int PumpingElement2 = 0x00090103;

        public const int PumpingElement3 = 0x00090104;

        public const int PumpingElement4 = 0x00090105;

        public const int PumpingElement5 = 0x00090106;

        /// <summary>
        /// The ECM's two raw data logs of the test, each five values in the ECM's own counts.
        /// </summary>
        public const int HPCR_Fuel_Pump_Performance_Raw_Data1 = 0x00090200;

        public const int HPCR_Fuel_Pump_Performance_Raw_Data2 = 0x00090300;

        /// <summary>
        /// The entries of each log: the parameters that follow its id.
        /// </summary>
        public static readonly Dictionary<int, int[]> LogEntries = new Dictionary<int, int[]>
        {
            { TestLog, new[] { FuelSupplyPressure, PumpingElement1, PumpingElement2, PumpingElement3, PumpingElement4, PumpingElement5 } },
            { HPCR_Fuel_Pump_Performance_Raw_Data1, new[] { 0x00090201, 0x00090202, 0x00090203, 0x00090204, 0x00090205 } },
            { HPCR_Fuel_Pump_Performance_Raw_Data2, new[] { 0x00090301, 0x00090302, 0x00090303, 0x00090304, 0x00090305 } }
        };
    }
}
