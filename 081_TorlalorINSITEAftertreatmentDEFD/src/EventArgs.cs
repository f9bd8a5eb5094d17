using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Carries the test status the ECM reports (or the model's own TestOperationInitiated).
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Gets the test status.
        /// </summary>
        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// Carries the error the model met, for the presenter to show.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(TestError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public TestError Error { get; private set; }
    }

    /// <summary>
    /// Carries the error of a start or stop operation the ECM did not run.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        /// <summary>
        /// Gets the operation's error.
        /// </summary>
        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// Carries a new reading of a monitored parameter (its id as text) for the monitor grid.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        public string ParameterId { get; private set; }

        /// <summary>
        /// Gets the value as it is displayed.
        /// </summary>
        public string Value { get; private set; }
    }

    /// <summary>
    /// Carries the answer to a question the view asks (may the page be left, is the test active)
    /// back from the handler.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the answer; true unless a handler sets it.
        /// </summary>
        public bool RequestStatus { get; set; } = true;
    }

    /// <summary>
    /// Passes the test model (the page's helper) from the view to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testModel)
        {
            TestModel = testModel;
        }

        /// <summary>
        /// Gets the test model; null when the helper is not one.
        /// </summary>
        public ITestModel TestModel { get; private set; }
    }

    /// <summary>
    /// Carries the registry key, the error display and the kernel the view was given to the
    /// presenter.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            RegKeyPath = regKeyPath;
            ErrorDisplay = errorDisplay;
            Kernel = kernel;
        }

        /// <summary>
        /// Gets the registry key path.
        /// </summary>
        public string RegKeyPath { get; private set; }

        /// <summary>
        /// Gets the error display.
        /// </summary>
        public IErrorDisplay ErrorDisplay { get; private set; }

        /// <summary>
        /// Gets the kernel.
        /// </summary>
        public object Kernel { get; private set; }
    }
}
