#region Using..

// System

#endregion Using..

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Defines a class that holds the parameter display info.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        #region Members

        /// <summary>
        /// Both fields are set only by the constructor. A default instance of the struct has both
        /// set to null.
        /// </summary>
        private string m_displayName;

        private string m_displayUnits;

        #endregion Members

        

        #region Properties

        /// <summary>
        /// Displayble name of the parameter.
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
        }
        
        /// <summary>
        /// Displayble unit of the parameter.
        /// </summary>
        public string DisplayUnit
        {
            get { return m_displayUnits; }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the ParameterDisplayInfo class.
        /// </summary>
        /// <param name="displayName">Displayble name of the parameter.</param>
        /// <param name="displayUnits">Displayble unit of the parameter.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits) 
        {
            // Stored as given, with no check for null or empty values.
            m_displayName = displayName;
            m_displayUnits = displayUnits;
        }
    }
}
