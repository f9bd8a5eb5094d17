using System;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// A start or stop of a TIS that the ECM did not run.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }
}
