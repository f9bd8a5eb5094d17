using System;
using Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
    /// <summary>
    /// Carries a TestError to OnErrorOccurred, which displays it and then cancels the operation.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError error;

        public TestError Error
        {
            get { return this.error; }
            set { this.error = value; }
        }

      /// <summary>
      /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
      /// </summary>
      /// <param name="error">The error.</param>
      public ErrorOccurredEventArgs(TestError error)
        {
            // A null error is accepted and passed on to the display unchanged.
            this.error = error;
        }
    }
}
