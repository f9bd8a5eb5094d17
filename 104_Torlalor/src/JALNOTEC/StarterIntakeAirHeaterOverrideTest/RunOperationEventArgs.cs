namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    using System;

    /// <summary>
    /// Defines the <see cref="RunOperationEventArgs" />
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Carries an error code and description; the presenter also sends it with an empty
        /// description to clear a shown error.
        /// </summary>
        private RunOperationEventError m_Error; 

        /// <summary>
        /// Gets or sets the Error
        /// </summary>
        public RunOperationEventError Error
        {
            get
            {
                return m_Error;
            }
            set
            {
                m_Error = value;
            }
        }   

        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error<see cref="RunOperationEventError"/></param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            m_Error = error;
        }
    }
}
