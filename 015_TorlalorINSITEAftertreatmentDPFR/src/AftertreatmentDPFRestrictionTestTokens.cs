/*
 * Holds the identifiers the test uses to refer to engine parameters, test controls, log entries
 * and pass thresholds. Most are numeric strings, but TestStateToken and FilterCondtionToken are
 * ints, so code comparing them with string identifiers must convert one side first. Every member
 * is a compile-time constant, so its value can be used in switch cases and attribute arguments.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    internal static class AftertreatmentDPFRestrictionTestTokens
    {
        // General Tokens
        public const string AftertreatmentDPFRestrictionTestEnable = "123456";
        /// <summary>
        /// AftertreatmentDPFRestrictionTestEnable holds the same string as
        /// SampleMonitoringParameter, so a lookup keyed by string value treats them as one entry.
        /// </summary>
        public const string AftertreatmentDPFRestrictionTestStatus = "16825830";

        public const string SampleMonitoringParameter = "123456";
        public const string Engine_SpeedToken = "16782467";
        public const string AFT_DPF_Exhaust_Volumetric_Flowrate = "16823942";
        public const string Catalyst_Soot_Filter_Delta_Pressure = "16796102";
        public const string Catalyst_Soot_Filter_Delta_Pressure_ver2 = "16824019";
        public const string Catalyst_Soot_Filter_Delta_Pressure_Sensor_Voltage = "16796101";
        /// <summary>
        /// This is an int, unlike the string tokens above, so it cannot be passed where a string
        /// identifier is expected without conversion.
        /// </summary>
        public const int TestStateToken = 16788037;

        public const int FilterCondtionToken = 16825884;

        public const string SystemSerialNumberToken = "3003";
        public const string ECMCodeToken = "16777346";
        public const string EngineDistanceToken = "16789287";
        public const string EngineHoursToken = "16777244";

        public const string DPFTestLogExhaustFlowElement = "16825877"; // Exhaust flow
        public const string DPFRestrictionTestLogDeltapPressure = "16825876"; // Differential pressure

        public const string DPFRestrictionTestLog = "16825882";

        /// <summary>
        /// Flow and delta-pressure limits come in pairs: one pair of tokens is named Before and one
        /// is named After.
        /// </summary>
        public const string DPFRestrictionTestBeforeFlowThreshold = "16825999";
        public const string DPFRestrictionTestBeforeDeltaPThreshold = "16825803";
        public const string DPFRestrictionTestAfterFlowThreshold = "16826043";
        public const string DPFRestrictionTestAfterDeltaPThreshold = "16826042";
    }
}
