using System.Globalization;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's tokens, operation and rates. The part names no ids: the test's own tokens and its
    /// operation take the part's range (0x0049nnnn) and carry the test's name in the ECM; the test
    /// state, engine speed and coolant temperature are the ECM's shared ones.
    /// </summary>
    internal static class HPFSActuatorOverrideTestConstants
    {
        public const int TestEnableToken = 0x00490001;

        public const int OverrideStatusToken = 0x00490002;

        /// <summary>
        /// The power mode the ECM commands the fan with; the operation's power mode argument.
        /// </summary>
        public const int PowerModeToken = 0x00490004;

        public const int FanSpeedToken = 0x00490005;

        public const int OperationID = 0x00490006;

        /// <summary>
        /// The operation's test state argument: 0 start (or a new power mode), 1 stop.
        /// </summary>
        public const int TestStateToken = 16788037;

        public const int TestStateStart = 0;

        public const int TestStateStop = 1;

        public const int EngineSpeedToken = 16782467;

        public const int CoolantTemperatureToken = 0x00120002;

        public const int TestIsEnabled = 1;

        public const int StatusInactive = 0;

        public const int StatusActive = 1;

        public const int StatusEngineSpeedHigh = 2;

        public const int StatusUnknown = -1;

        public const int OperationSuccess = 0;

        /// <summary>
        /// How often (ms) the monitors read and the running override's status is read.
        /// </summary>
        public const int MonitorSamplingRate = 1000;

        public const int StatusPollingRate = 1000;

        public const int NameColumnIndex = 0;

        public const int ValueColumnIndex = 1;

        public const int UnitsColumnIndex = 2;

        /// <summary>
        /// The rows of the monitor grid, in order.
        /// </summary>
        public static readonly string[] MonitorTokens =
        {
            EngineSpeedToken.ToString(CultureInfo.InvariantCulture),
            CoolantTemperatureToken.ToString(CultureInfo.InvariantCulture),
            PowerModeToken.ToString(CultureInfo.InvariantCulture),
            FanSpeedToken.ToString(CultureInfo.InvariantCulture)
        };
    }
}
