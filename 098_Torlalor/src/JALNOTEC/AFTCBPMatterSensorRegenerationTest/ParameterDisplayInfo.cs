namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   /// <summary>
   /// A structure used containing information about a parameter that
   /// is to be displayed in the user interface.
   /// </summary>
    public struct ParameterDisplayInfo
    {
        #region Member Variables

        /// <summary>
        /// These fields are set only by the constructor and exposed read-only.
        /// </summary>
        private string displayName;
        private string displayUnit;

        #endregion

        #region Properties

        /// <summary>
        /// The name of the parameter to be displayed in the user interface.
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
        }

        /// <summary>
        /// The unit name of the parameter to be displayed in the user interface.
        /// </summary>
        public string DisplayUnit
        {
            get { return displayUnit; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="displayUnits">The display units.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }

        #endregion
    }
}
