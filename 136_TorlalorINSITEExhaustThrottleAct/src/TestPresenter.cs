using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Carries the TestError raised by the test logic to whoever shows it.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for use by the publisher of the event.
        /// </summary>
        /// <param name="error">Occurred error</param>
        public ErrorOccurredEventArgs(TestError error)
        {
            Error = error;
        }

        /// <summary>
        /// Error occured during the test
        /// </summary>
        public TestError Error { get; set; }
    }

    /// <summary>
    /// Carries one monitored parameter id and its value, both as text ready for display.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs the <see cref="MonitorUpdatedEventArgs"/>.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <param name="value">The value.</param>
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value { get; set; }
        // Disable AI code comments warning.
#pragma warning disable 1591

        /// <summary>
        /// Gets the parameter identifier.
        /// </summary>
        public string ParameterId { get; set; }

#pragma warning restore 1591
    }

/// <summary>
/// The presentation logic module for the module.
/// </summary>
    public class TestPresenter : ITestPresenter
    {
        //UI associated with this presenter
        private ITestView _view;
        //Runtime data associated with this presenter
         private ITestModel _model;

         /// <summary>
         /// These references stay null until the presenter is given its init data.
         /// </summary>
         private ILocalizedStringProvider _localized;
         private object _kernelRef;
         private IEventPublisher _eventPublisher;
         private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Gets the current status of the currently running test, mapped to a more friendly name.
        /// </summary>
        private Dictionary<string, int> ExternalStatusMap =
            new Dictionary<string, int>()
            {
                { "Idle", (int)TestState.Idle },
                { ".1 in testing", (int)TestState.Testing },
                { "Idle - Post verification", (int)TestState.PostVerification}
            };

        /// <summary>
        /// This constructor leaves the view null, so the presenter has no screen attached.
        /// </summary>
        public TestPresenter()
        {
        }
        /// <summary>
        /// Constructs the <see cref="TestPresenter"/> class.
        /// </summary>
        /// <param name="testView">The test view.</param>
        public TestPresenter(ITestView testView)
        {
            _view = testView;
        }

        /// <summary>
        /// Always returns true, so callers cannot use it to tell whether a view exists.
        /// </summary>
        private bool IsViewCreated()
        {
            return true;
        }

        public void SetModel(ITestModel testModel)
        {
        }

        public void LoadUIPage()
        {
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
        }

        /// <summary>
        /// Always returns true whatever the init state.
        /// </summary>
        private bool IsInitialized()
        {
            return true;
        }

        public void StartTest()
        {
        }

        public void StopTest()
        {
        }

        public void Unload()
        {
        }

        private void OnErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
        }


        private void OnRunOperationCompleted(object o, RunOperationEventArgs s)
        {
        }

        private void OnStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
        }

        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
        }

        private void OnRunOperation(object sender, EventArgs e)
        {
        }

        private void OnRequestFunctionQuerySupported(object sender, FuncArgs e)
        {
        }

        private void OnRequestFunctionQueryActive(object sender, FuncArgs e)
        {
        }

        private void OnQueryFunctionStateCompleted(object sender, EventArgs e)
        {
        }

        private void OnStopTest(object sender, EventArgs e)
        {
        }

        private void OnUserInputValueChanged(object sender, EventArgs e)
        {
        }

        private void OnUserInputCleared(object sender, EventArgs e)
        {
        }

        private void OnSetModel(object sender, SetModelArgs e)
        {
        }

        private void OnInit(object sender, InitArgs e)
        {
        }

        private void RegisterEvents()
        {
        }

        private void RegisterEventSubscriptions()
        {
        }

        private void SetReadOnlyMode()
        {
        }

        /// <summary>
        /// Always returns true, so any check on it treats the test as running.
        /// </summary>
        private bool IsTestRunning()
        {
            return true;
        }

        private void CleanUpResources()
        {
        }
    }
}
