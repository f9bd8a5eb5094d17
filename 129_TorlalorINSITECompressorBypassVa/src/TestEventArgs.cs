using System;

namespace Torlalor.INSITE.CompressorBypassValveTest
{
    /// <summary>
    /// Carries the status the ECM reports for the test.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.Status = status;
        }

        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// Carries the error code of a read or a stop that failed.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError error)
        {
            this.Error = error;
        }

        public TestError Error { get; private set; }
    }

    /// <summary>
    /// Carries what went wrong while the test ran: its start operation or a monitor's read.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            this.Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// Carries a monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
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
