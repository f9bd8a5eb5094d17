using System;
using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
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
    /// A monitored parameter's new display value.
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

    /// <summary>
    /// A question the page asks its presenter (may the test be left, is it active): the handler
    /// sets the answer.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus { get; set; }
    }

    /// <summary>
    /// The test's model, from the page to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testSetModel)
        {
            TestSetModel = testSetModel;
        }

        public ITestModel TestSetModel { get; private set; }
    }

    /// <summary>
    /// The registry path, error display and kernel that the presenter takes before the test runs.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
