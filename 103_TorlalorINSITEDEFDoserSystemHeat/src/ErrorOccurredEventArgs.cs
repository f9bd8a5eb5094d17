using System;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// An error of the test's model.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(DEFDoserSystemHeaterTestError error)
        {
            Error = error;
        }

        public DEFDoserSystemHeaterTestError Error { get; private set; }
    }
}
