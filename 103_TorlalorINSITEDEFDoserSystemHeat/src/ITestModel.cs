using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// Interface of Test Model Class
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// this is to check whether test parameters are supported
        /// </summary>
        /// <param name="tisIds">Selected TIS ids</param>
        void CheckPrecondition(List<int> tisIds);

        /// <summary>
        /// Method to check the status
        /// </summary>
        void CheckStatus(int tisId);

        /// <summary>
        /// Method to execute test command
        /// </summary>
        /// <param name="tisIds">Selects TIS ids</param>
        void StartTest(List<int> tisIds);

        /// <summary>
        /// Gets or sets the Current TEst state.
        /// </summary>
        Dictionary<int, TestState> CurrentTestState { get; set; }

        /// <summary>
        /// Method to Stop Test
        /// </summary>
        /// <param name="tisIds">Tis Id for Test</param>
        void StopTest(List<int> tisIds);

        /// <summary>
        /// Returns the state per TIS id, with the same int keys as CurrentTestState, so each TIS is
        /// tracked on its own.
        /// </summary>
        Dictionary<int, TestState> GetCurrentTestState();

        /// <summary>
        /// The TestStatusUpdated event.
        /// This event will invoked when the test model has changed the running state.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// The ErrorOccurred event.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// The ErrorOccurredInOperation event.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        ///Declares MonitorUpdated Event
        /// This event will be invoked  when monitors is updated during command line operation 
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        ///Declares Test Stopped Event
        /// This event will be invoked  when test is completed 
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Method to Get test data to display
        /// </summary>
        List<TisParameters> GetTestDataToDisplay();

        /// <summary>
        ///variable to store engine speed and infomation of status parameter
        /// </summary>
        Dictionary<int, string> ParameterNameUnitInfo { get; set; }

        /// <summary>
        /// Usefull when datapresentation is information
        /// </summary>
        Dictionary<int, DEFDoserSystemHeaterTestStatus> TestStatus { get; set; }

        /// <summary>
        /// Get display value for the status parameters
        /// </summary>
        /// <param name="tisId">Selected TIS ID</param>
        string GetDisplayValueForStatusParameter(int tisId, int rawValue);

        /// <summary>
        /// Property of test tis information
        /// </summary>
        Dictionary<int, TestTisInformation> TestTisInfo { get; set; }

        /// <summary>
        /// Property to store variable for AllTISDisabled in model
        /// </summary>
        bool AllTISDisabled { get; set; }
    }
}
