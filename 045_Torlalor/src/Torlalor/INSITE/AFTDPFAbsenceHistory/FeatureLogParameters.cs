using System;
// Torlalor.ECM's import left out: no part declares the namespace, and declaring it would hide
// the ECM type that the add-ins in Torlalor.INSITE name; nothing here uses it.
using Interop.ECMSERVICESAPILib;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// Contains the parameters of the incident.
    /// </summary>
    public class FeatureLogParameters
    {
        #region Private Members

        /// <summary>
        /// All three values are held as already formatted text, so no parsing, range check or null
        /// check happens here and callers must format them before assigning.
        /// </summary>
        private String m_occurrence;
        private String m_engineHours;
        private String m_duration;

        #endregion

        #region Public Methods

        /// <summary>
        /// Formatted occurrence of the incident.
        /// </summary>
        public String Occurrence
        {
            get
            {
                return this.m_occurrence;
            }
            // Any string, including null or empty, is accepted and stored as given.
            set
            {
                this.m_occurrence = value;
            }
        }

        /// <summary>
        /// Formatted engine hours at the time of the incident.
        /// </summary>
        public String EngineHours
        {
            get
            {
                return this.m_engineHours;
            }
            set
            {
                this.m_engineHours = value;
            }
        }

        /// <summary>
        /// Duration of the incident.
        /// </summary>
        public String Duration
        {
            get
            {
                return this.m_duration;
            }
            set
            {
                this.m_duration = value;
            }
        }
        
        #endregion
    }
}
