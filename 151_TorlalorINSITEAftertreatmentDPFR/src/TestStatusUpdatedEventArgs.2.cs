using System;
using System.Xml.Serialization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Defines a class that holds the event arguments for the status updated event.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// Holds the status passed in. Handlers can replace it through the setter.
        /// </summary>
        private TestStatus m_status;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class TestStatusUpdatedEventArgs.
        /// </summary>
        /// <param name="status">TestStatus object</param>
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            m_status = status;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets TestStatus object.
        /// </summary>
        public TestStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        #endregion
    }
}
