using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
    /// <summary>
    /// Interface used to declare all public methods, events and properties on the test model
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Starts the test.
        /// </summary>
        TestState StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Gets the display information of a parameter.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Checks the test status.
        /// </summary>
        TestStatusEnum CheckTestStatus();

        /// <summary>
        /// Sets the monitor parameters.
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Fired when the test status is updated
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Fired when an error occurred
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Fired when an error occurred in an operation
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Fired when a monitor is updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Fired when the test has stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Gets the list of supported monitor parameters.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Gets or sets the test status.
        /// </summary>
        TestStatusEnum TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the current test state.
        /// </summary>
        TestState CurrentTestState { get; set; }
    }
}
