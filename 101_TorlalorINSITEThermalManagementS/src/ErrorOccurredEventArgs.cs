#region Using Directives

using System;

#endregion Using Directives

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the error occurred
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// OnErrorOccurred reads EventID and SupportText from this error, so it must not be null
        /// when the event is raised.
        /// </summary>
        private TestError error;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error occurred while executing the operation</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            this.error = error;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the error occurred while executing the operation 
        /// </summary>
        public TestError Error
        {
            get
            {
                return this.error;
            }
            set
            {
                this.error = value;
            }
        }
       
        #endregion Properties
    }
}
