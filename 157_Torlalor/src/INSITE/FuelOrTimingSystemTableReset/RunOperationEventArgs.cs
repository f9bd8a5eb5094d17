/*
 * Carries an integer error code from a model operation to ErrorOccurredInOperation subscribers,
 * which choose the message.
 */
using System;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public class RunOperationEventArgs : EventArgs
    {
        public Int32 Error { get; private set; }

        public RunOperationEventArgs(int error)
        {
            Error = error;
        }
    }
}
