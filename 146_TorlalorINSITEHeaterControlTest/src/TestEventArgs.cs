using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HeaterControlTest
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
    /// What the grids show of a parameter: its display name and unit, as the metadata gives them.
    /// </summary>
    public class ParameterDisplayInfo
    {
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
    /// Passes the test model from the page to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testSetModel)
        {
            this.TestSetModel = testSetModel;
        }

        public ITestModel TestSetModel { get; private set; }
    }

    /// <summary>
    /// Carries the registry path, error display and kernel that the presenter needs before it can
    /// run the test.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.RegKeyPath = regKeyPath;
            this.ErrorDisplay = errorDisplay;
            this.Kernel = kernel;
        }

        public string RegKeyPath { get; private set; }

        public IErrorDisplay ErrorDisplay { get; private set; }

        public object Kernel { get; private set; }
    }
}
