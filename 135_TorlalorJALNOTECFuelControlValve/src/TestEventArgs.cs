using System;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Carries the status the ECM reports in its Test Status Enum.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatusEnum status)
        {
            this.Status = status;
        }

        public TestStatusEnum Status { get; private set; }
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
    /// Carries what went wrong with the test's operation: its start, or a monitor's read.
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
