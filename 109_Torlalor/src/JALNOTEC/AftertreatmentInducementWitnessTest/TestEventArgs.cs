using System;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    /// <summary>
    /// A test status (the inducement response) the ECM reports.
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
    /// An error of the test: a value or status it could not read, or a stop the ECM did not take.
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
    /// What went wrong while the test ran: its start operation, or a monitor's read.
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
    /// A monitored parameter's new value, as the ECM gives it for display.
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

    /// <summary>
    /// What the monitor grid shows of a parameter: its display name and unit, as the metadata
    /// gives them, and its value as the ECM gives it.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string ValueText { get; set; }

        public string DisplayName { get; set; }

        public string Unit { get; set; }
    }
}
