using System;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
    /// <summary>
    /// A test status the ECM reports.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            Status = status;
        }

        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// An error of the test: a status it could not read, or a stop the ECM did not take.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError error)
        {
            Error = error;
        }

        public TestError Error { get; private set; }
    }

    /// <summary>
    /// What went wrong while the test ran: its start operation, or the continual read of its
    /// monitor parameter.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// The monitor parameter's value as the page shows it, with its display name and unit (the
    /// model names no other way to get them).
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string displayName, string value, string unit)
        {
            ParameterId = parameterId;
            DisplayName = displayName;
            Value = value;
            Unit = unit;
        }

        public string ParameterId { get; private set; }

        public string DisplayName { get; private set; }

        public string Value { get; private set; }

        public string Unit { get; private set; }
    }
}
