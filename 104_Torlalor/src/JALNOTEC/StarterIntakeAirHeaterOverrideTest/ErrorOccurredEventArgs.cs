namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    using System;

    /// <summary>
    /// Defines the <see cref="ErrorOccurredEventArgs" />
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// The error is settable after construction, so a handler that changes it alters what later
        /// subscribers see.
        /// </summary>
        private TestError m_Error;

        /// <summary>
        /// Gets or sets the Error
        /// </summary>
        public TestError Error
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
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error<see cref="TestError"/></param>
        public ErrorOccurredEventArgs(TestError error)
        {
            m_Error = error;
        }
    }
}
