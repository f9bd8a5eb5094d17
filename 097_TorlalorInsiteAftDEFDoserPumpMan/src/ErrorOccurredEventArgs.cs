using System;
 
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// ErrorOccurredEventArgs class - this method is referenced by the Test events handlers
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error"></param>
        public ErrorOccurredEventArgs(TestError error)
        {
            // The constructor runs after the field initializer, so a null argument leaves Error
            // null despite the default.
            this.error = error;
        }

        /// <summary>
        /// Error class object
        /// </summary>
        private TestError error = new TestError();

        /// <summary>
        /// Property for exposing Error variable to all the classes
        /// </summary>
        public TestError Error
        {
            // Handlers read Error without a null check, so senders should pass a real TestError.
            get { return error; }
            set { error = value; }
        }
    }
}
