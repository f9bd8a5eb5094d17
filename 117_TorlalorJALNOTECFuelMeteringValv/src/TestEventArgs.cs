using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// A question the view asks its presenter (may the page be left, is the test active); the
    /// presenter answers in RequestStatus.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer; false unless a handler sets it.
        /// </summary>
        public bool RequestStatus { get; set; }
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
    /// Whether the view asks for its start (Select) button to be enabled: true once an injector
    /// is chosen, false when none is.
    /// </summary>
    public class StartStatusArgs : EventArgs
    {
        public StartStatusArgs(bool status)
        {
            StartButtonStatus = status;
        }

        public bool StartButtonStatus { get; private set; }
    }

    /// <summary>
    /// The test status the ECM reported.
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
    /// An error of the test (a TestError, or a RunOperationEventError for a start the ECM did not
    /// run), with the exception behind it when there was one.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(Enum error, Exception exception)
        {
            Error = error;
            Exception = exception;
        }

        public Enum Error { get; private set; }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// A new value of a monitored parameter (its token).
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(int tokenId, string value)
        {
            TokenId = tokenId;
            Value = value;
        }

        public int TokenId { get; private set; }

        public string Value { get; private set; }
    }
}
