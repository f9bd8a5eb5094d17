// Torlalor.ECM's import left out: no part declares the namespace, and declaring it would hide
// the ECM type that the add-ins in Torlalor.INSITE name; nothing here uses it.
using System;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// Contains the display information for an individual parameter.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        #region Private Members

        /// <summary>
        /// Being a struct, default(ParameterDisplayInfo) or an unassigned array element has both
        /// fields null, so consumers should allow for null name and units.
        /// </summary>
        private String m_displayName;
        private String m_displayUnits;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new display information summary for a parameter.
        /// </summary>
        /// <param name="displayName">Name of the parameter</param>
        /// <param name="displayUnits">Units in which the parameter is displayed.</param>
        public ParameterDisplayInfo(String displayName, String displayUnits)
        {
            // No setters exist, so these values are fixed once constructed, and each assignment or
            // pass copies the pair.
            this.m_displayName = displayName;
            this.m_displayUnits = displayUnits;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Text describing the displayed parameter.
        /// </summary>
        public String DisplayName
        {
            get
            {
                return this.m_displayName;
            }
        }
        
        /// <summary>
        /// Name of the units in which the parameter value is displayed.
        /// </summary>
        public String DisplayUnits
        {
            get
            {
                return this.m_displayUnits;
            }
        }

        /// <summary>
        /// The parameter's name as the model reads it: the display name.
        /// </summary>
        public String Text
        {
            get
            {
                return this.m_displayName;
            }
            set
            {
                this.m_displayName = value;
            }
        }

        /// <summary>
        /// The parameter's value type, its resolution and its limits as the model reads them.
        /// </summary>
        public String DataType { get; set; }

        public int Resolution { get; set; }

        public String Minimum { get; set; }

        public String Maximum { get; set; }

        #endregion
    }
}
