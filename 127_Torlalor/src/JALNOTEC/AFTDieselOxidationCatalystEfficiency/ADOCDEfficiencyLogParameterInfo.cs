namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// Represents the data related to the error codes.
    /// </summary>
    public struct ADOCDEfficiencyLogParameterInfo
    {
        /// <summary>
        /// Calling this() first sets all auto-properties to their defaults, so each one is assigned
        /// before the struct is used. A default instance has null strings and a raw run time of 0.
        /// </summary>
        public ADOCDEfficiencyLogParameterInfo(string ecmRunTime, string aftDocdCalValue, double ecmRunTimeRawValue) : this()
        {
            ECMRunTime = ecmRunTime;
            AFTDocdCalValue = aftDocdCalValue;
            // The raw run time is stored next to its formatted text because the presenter sorts on
            // the number, not on the text.
            ECMRunTimeRawValue = ecmRunTimeRawValue;
        }

        /// <summary>
        /// ECM run time (hh:mm:ss)
        /// </summary>
        public string ECMRunTime { get; }

        /// <summary>
        /// ECM run time raw value 
        /// </summary>
        public double ECMRunTimeRawValue { get; }

        /// <summary>
        /// After DOC DEF Spray Event
        /// </summary>
        public string AFTDocdCalValue { get; }
    }
}
