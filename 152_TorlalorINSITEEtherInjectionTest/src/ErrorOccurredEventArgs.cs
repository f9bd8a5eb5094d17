using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// EIT specific Event Arguments for an error occurring
    /// </summary>
    public class ErrorOccurredEventArgs : System.EventArgs
    {
        #region Fields

        /// <summary>
        /// Non-fatal error description in the EIT test
        /// </summary>
        private TestError error;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// A null error is accepted, but the presenter reads Error.Description, so it would then
        /// throw.
        /// </summary>
        public ErrorOccurredEventArgs(TestError error)
        {
            this.error = error;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Get or set the Test Error for the current event.
        /// </summary>
        public TestError Error
        {
            // Settable, so handlers that run earlier can change what later ones see.
            get { return error; }
            set { error = value; }
        }

        #endregion Properties
    }
}
