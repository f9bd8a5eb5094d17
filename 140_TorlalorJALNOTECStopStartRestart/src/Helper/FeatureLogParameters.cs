/*
 * Groups the text values recorded for one stop-start restart event into a single value type;
 * nothing here parses or checks them, so timestamps, voltages and durations stay as whatever
 * strings the caller assigns.
 */
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Factory;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.StopStartRestartHistory.Helper
{
    /// <summary>
    /// As a struct, assignment copies every property, and a default instance holds null in all
    /// twelve strings.
    /// </summary>
    public struct FeatureLogParameters
    {
        public string AutoStopTimestamp { get; set; }
        public string RestartTimestamp { get; set; }
        public string DesiredFuelState { get; set; }
        public string MinRestartVoltage { get; set; }
        public string MaxRrestartCurrent { get; set; }
        public string ElectrificationConsumption { get; set; }
        public string AutoStopSOC { get; set; }
        public string RestartSOC { get; set; }
        public string StopDuration { get; set; }
        public string RestartFailureTimestamp { get; set; }
        public string RestartRequestSource { get; set; }
        public string RestartDenySource { get; set; }
    }

}
