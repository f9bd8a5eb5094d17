using Torlalor.INSITE.CNL.Errors;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// TestModel represents the underlying implementation of how a test obtains signals,
    /// controls, and generates results.
    /// </summary>
    public interface ITestModel
    {
        #region Properties
        /// <summary>
        /// The summary status associated with the last
        /// CheckTestStatus call.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Supported Monitor Parameters
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// State of the Test
        /// </summary>
        TestState CurrentTestState { get; set; }
        #endregion Properties

        /// <summary>
        /// This function performs the precondition of the test.
        /// </summary>
        /// <returns>Result of precondition</returns>
        TestState CheckPrecondition();

        /// <summary>
        /// This function performs the main test.
        /// </summary>
        /// <returns>Result of main test</returns>
        TestState StartTest();

        /// <summary>
        /// This function cleans up after a test-was stopped by the user.
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// This function starts monitoring test
        /// </summary>
        void StartMonitoring();

        /// <summary>
        /// This function stops monitoring test
        /// </summary>
        void StopMonitoring();

        /// <summary>
        /// Gets the String value from the queue based on Token
        /// </summary>
        /// <param name="tokenId">Token Id</param>
        /// <returns>Display value as string</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Gets the information about the parameter to be displayed
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <returns>Parameter Display Info Object</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Checks or gets the test status
        /// </summary>
        /// <returns>The status of the test</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// This event is raised after a CheckTestStatus has been successfully performed.
        /// Listeners to this event can display the results in a suitable manner.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// This event is raised when an error occurs within the TestModel that
        /// requests the presenter layer to show a dialog displaying the error
        /// message.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// This event is raised when an run operation error occurs.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// This event is rasied when data monitored by test model is updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// This event is raised when a test is completed or is stopped by the user.
        /// </summary>
        event EventHandler TestStopped;
    }
}
