/*
 * Event data for a failed operation run. It holds which kind of run failed, the underlying IError
 * and extra text for the error message, all fixed at construction.
 */
using Torlalor.CNL.Events;
using System;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }

    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError errorValue, IError error, string extendedTextForErrorMessage)
        {
            Error = error;
            ErrorValue = errorValue;
            ExtendedTextForErrorMessage = extendedTextForErrorMessage;
        }
            public IError Error { get; }
        public RunOperationEventError ErrorValue { get; }
        public string ExtendedTextForErrorMessage { get; }
    }
}
