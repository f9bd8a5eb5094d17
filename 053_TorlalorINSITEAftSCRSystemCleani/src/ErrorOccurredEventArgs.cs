using System;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Carries the error code of a read that failed.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError error)
        {
            this.Error = error;
        }

        public TestError Error { get; private set; }
    }
}
