using System;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// A new test status the ECM reports.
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
    /// An error of the test.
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
    /// A test operation that failed.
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
    /// A new value of a monitored parameter, as it is shown.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }
}
