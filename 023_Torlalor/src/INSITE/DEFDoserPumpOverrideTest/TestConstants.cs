/*
 * Shared constants for the DEF doser pump override test: grid column indexes, display labels and
 * names, the registry key and file name of the parameter information file, and text pieces for
 * building the status area and column headers.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    internal static class TestConstants
    {
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;
        public const int SampleRate = 100;
       
        public const int TestIsEnabled = 0x01;
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 0xFFFD;

        /// <summary>
        /// Grid columns: column0 names the dosing valve and column1 holds the precondition mark.
        /// Column2 to column5 hold pressure, timer, rate and volume, because the controller adds
        /// each monitor's index in that order to column2. Column6 holds the status.
        /// </summary>
        public const int column0 = 0;
        public const int column1 = 1;
        public const int column2 = 2;
        public const int column3 = 3;
        public const int column4 = 4;
        public const int column5 = 5;
        public const int column6 = 6;

        public const string DEFPressure = "DEF Pressure";
        public const string Timer = "Timer";
        public const string DosingRate = "Dosing Rate";
        public const string DosingVolume = "Dosing Volume";
        public const string Status = "Status";
        public const string AttributeName = "name";
        public const string AttributeValue = "value";
        public const string FeatureActive = "FeatureActive";
        public const string OperationId = "OperationId";
        public const string LegIndex = "LegIndex";
        public const string DoserIndex = "DoserIndex";
        public const string TIS = "TIS";

        
        /// <summary>
        /// Path to the parameter limit info file
        /// </summary>
        public const string regPathForParamInfoFile = "HKEY_LOCAL_MACHINE\\software\\torlalor\\INSITEDataPack\\";

        /// <summary>
        /// Name of the file that holds the parameter limits
        /// </summary>
        public const string ParameterInfoFileName = "DEFDoserPumpOverrideTest_ParamInfo.xml";

        /// <summary>
        /// Joins the per-test lines of the status area.
        /// </summary>
        public const string newLine = "\r\n";
        /// <summary>
        /// Wraps a monitor's unit after a column header, added only when the unit is non-empty.
        /// </summary>
        public const string OpenBraket = "(";
        public const string CloseBraket = ")";
    }
}
