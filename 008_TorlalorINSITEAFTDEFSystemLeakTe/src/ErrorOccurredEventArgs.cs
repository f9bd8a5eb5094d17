using System;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// An error of the test's model.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(AFTDEFSystemLeakTestError error)
        {
            Error = error;
        }

        public AFTDEFSystemLeakTestError Error { get; private set; }
    }
}
