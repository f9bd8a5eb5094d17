namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// Stucture containing the label and units to be displayed to the user for each parameter.  
    /// Provided because one parameters unit may be from the other parameters in the same row, such as light temperature.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// These fields are set only by the constructor and exposed without setters. A
        /// default-constructed struct leaves both the name and the unit null, so readers must allow
        /// for that.
        /// </summary>
        private string _displayName;
        private string _displayUnit;

        /// <summary>
        /// Gets the DisplayName.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Gets the DisplayUnit.
        /// </summary>
        public string DisplayUnit
        {
            get { return _displayUnit; }
        }

        /// <summary>
        /// Parameter UI Display Information
        /// </summary>
        /// <param name="displayName">Parameter Display Name</param>
        /// <param name="displayUnits">Parameter Display Units</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            // The parameter is plural but the field is singular; both hold the same unit text as
            // passed in.
            _displayName = displayName;
            _displayUnit = displayUnits;
            return; 
        }
    }
}
