using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Defines the model of the DEF Doser Accuracy Test
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Loads the test data
        /// </summary>
        void Load();

        /// <summary>
        /// Sets the parameters to be monitored
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Starts the test
        /// </summary>
        TestState StartTest();

        /// <summary>
        /// Stops the test
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Gets the display information of a parameter
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the display value of a token
        /// </summary>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Checks the current test status
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Raised when the test status is updated
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Raised when an error occurred
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised when an error occurred in an operation
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Raised when a monitor parameter is updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised when the test is stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Gets the list of supported monitor parameters
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Gets or sets the current test state
        /// </summary>
        TestState CurrentTestState { get; set; }
    }
}
