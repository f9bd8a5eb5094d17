using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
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
    /// An error of the test: a status or value it could not read, or a stop the ECM did not take.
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
    /// What went wrong while the test ran: its start operation, or the continual read of a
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
    /// A new display value of a monitor parameter (its token).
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
    /// A question the view asks its presenter (may the page be left, is the test active); the
    /// presenter answers in RequestStatus.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus { get; set; }
    }

    /// <summary>
    /// The model the host gave the view (its helper), handed on to the presenter.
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
    /// What the view was given at Init: the registry key path, the host's error display and the
    /// kernel.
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
