namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Struct which class could load parameters display informations (e.g. DisplayName, DisplayUnit).
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Display name of parameter, e.g. Battery Voltage.
        /// </summary>
        private string _DisplayName;


        /// <summary>
        /// Display unit of parameter, e.g. Volts.
        /// </summary>
        private string _DisplayUnit;


        /// <summary>
        /// Gets Display name of parameter, e.g. Battery Voltage.
        /// </summary>
        public string DisplayName
        {
            // Read-only: a struct only set in its constructor, so a default instance has null name
            // and unit.
            get { return _DisplayName; }
        }


        /// <summary>
        /// Gets Display unit of parameter, e.g. Volts.
        /// </summary>
        public string DisplayUnit
        {
            get { return _DisplayUnit; }
        }


        /// <summary>
        /// Initializes a new instance of the ParameterDisplayInfo struct.
        /// </summary>
        /// <param name="displayName">Display Name of parameter, e.g. Battery Voltage</param>
        /// <param name="displayUnits">Display Unit of parameter, e.g. Volts</param>
        public ParameterDisplayInfo( string displayName, string displayUnits )
        {
            this._DisplayName = displayName;
            // Both fields have to be assigned before a struct constructor returns.
            this._DisplayUnit = displayUnits;
        }
    }
}
