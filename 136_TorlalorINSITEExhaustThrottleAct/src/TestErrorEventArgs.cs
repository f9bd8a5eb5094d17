/*
 * Event data for a test error. It holds the TestError code, the underlying IError and extra
 * message text, all set once in the constructor; TestError's members carry explicit numeric
 * values, with None as 0.
 */
using Torlalor.CNL.Events;
using System;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError errorValue, IError error, string extendedTextForErrorMessage)
        {
            Error = error;
            ErrorValue = errorValue;
            ExtendedTextForErrorMessage = extendedTextForErrorMessage;
        }

        public IError Error { get; }
        public TestError ErrorValue { get; }
        public string ExtendedTextForErrorMessage { get; }
    }

    public enum TestError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047
    }
}
