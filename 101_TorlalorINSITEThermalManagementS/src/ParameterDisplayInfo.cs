#region Using Directives


#endregion Using Directives

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// This structure holds the display name and unit of a parameter.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        #region Structure members

        /// <summary>
        /// As a struct, a default instance has both strings null, so code reading a missing entry
        /// must allow for that.
        /// </summary>
        private string displayName;
        private string displayUnit;
        #endregion Structure members


        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> struct.
        /// </summary>
        /// <param name="displayName">Display Name of the Parameter</param>
        /// <param name="displayUnits">Display Unit Name</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            // The parameter is named displayUnits, but the value is stored as the single unit
            // shown for the parameter.
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }


        #region Properties

        /// <summary>
        /// Gets Display Name
        /// </summary>
        public string DisplayName
        {
            get { return this.displayName; }
        }

        /// <summary>
        /// Gets Display Unit
        /// </summary>
        public string DisplayUnit
        {
            get { return this.displayUnit; }
        }

        #endregion Properties
    }
}
