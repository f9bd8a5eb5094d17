using System;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    /// <summary>
    /// Carries the test status the ECM reports.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            Status = status;
        }

        public TestStatus Status { get; }
    }

    /// <summary>
    /// Carries an error of the test: a TestError or a RunOperationEventError.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(object error)
        {
            Error = error;
        }

        public object Error { get; }
    }

    /// <summary>
    /// Carries an operation of the override (start or stop) and, once it ran, its error code:
    /// TestConstants.OperationSuccess, the code of an operation the ECM did not take, or the status
    /// the ECM reports when it refused the start.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperation runOperation)
        {
            RunOperation = runOperation;
        }

        public RunOperation RunOperation { get; }

        public int ErrorCode { get; set; }
    }

    /// <summary>
    /// Carries a monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; }

        public string Value { get; }
    }

    /// <summary>
    /// An operation of the override: StartTest or StopTest, equal to its number.
    /// </summary>
    public class RunOperation
    {
        public const int StartTest = (int)OperationInputArgument.Start;
        public const int StopTest = (int)OperationInputArgument.Stop;

        public RunOperation(int operation)
        {
            Operation = operation;
        }

        public int Operation { get; }

        /// <summary>
        /// An operation equals its number and any operation of the same number.
        /// </summary>
        public override bool Equals(object obj)
        {
            RunOperation other = obj as RunOperation;
            return obj is int number ? number == Operation : other != null && other.Operation == Operation;
        }

        public override int GetHashCode()
        {
            return Operation;
        }
    }

    /// <summary>
    /// A parameter's display name, unit and display value.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string Unit { get; set; }

        public string ValueText { get; set; }
    }

    /// <summary>
    /// The test's details the page shows, for the summary file.
    /// </summary>
    public class TestData
    {
        public string ECM { get; set; }

        public string EngineSerialNumber { get; set; }

        public string Cal { get; set; }

        public string VIN { get; set; }

        public string EngineHours { get; set; }

        public string MiniumIdleHrs { get; set; }

        public string AmbAirTemp { get; set; }

        public string ECMFaultActive { get; set; }
    }

    /// <summary>
    /// The monitor columns of the summary file.
    /// </summary>
    public class MonitorData
    {
        public double OutVTGMin { get; set; }

        public double OutVTGMax { get; set; }

        public double CurrMin { get; set; }

        public double CurrMax { get; set; }
    }
}
