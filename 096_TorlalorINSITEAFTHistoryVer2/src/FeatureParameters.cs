namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// One system cleaning log record as the ECM holds it: when it ran (ECM run time in s, real
    /// time in s since 1970-01-01 UTC), the soot load (%) at its start and end, and the maximum
    /// conditions it reached (temperatures in °C, differential pressure in kPa).
    /// </summary>
    public class FeatureParameters
    {
        public uint ECMRunTime { get; set; }
        public uint ECMRealTime { get; set; }
        public int StartSootLoadLevel { get; set; }
        public int EndSootLoadLevel { get; set; }
        public int SDOCIT { get; set; }
        public int MaxDieselOxidationOutletTemp { get; set; }
        public int MaxSCRIntakeTemp { get; set; }
        public int MaxSystemCleanDiffPressure { get; set; }
    }
}
