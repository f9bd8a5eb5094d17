using System;

namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// Carries the status the ECM reports in its Test Status Enum.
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
}
