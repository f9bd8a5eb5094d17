using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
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
    /// What went wrong while the test ran: its start operation, or the continual read of its
    /// status and monitors.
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
    /// A monitored parameter's new value, as the page shows it.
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
    /// Carries a request of the view to the presenter and the presenter's answer back.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer to the request; false until the presenter answers.
        /// </summary>
        public bool RequestStatus { get; set; }
    }

    /// <summary>
    /// Carries the test's model to the presenter.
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
    /// Carries what the test needs to initialize: its registry key, the host's error display and
    /// the kernel.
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
