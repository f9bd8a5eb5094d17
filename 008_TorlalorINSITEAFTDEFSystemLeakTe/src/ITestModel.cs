using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// ITestModel interface for AF TDEF System Leak Test
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Check Whether preconditions of the tests  are satisfied or not
        /// </summary>
        /// <param name="tisIds"></param>
        void CheckPrecondition(List<int> tisIds);

        /// <summary>
        /// CheckStatus method is to check the status of the test
        /// </summary>
        /// <param name="tisId"></param>
        void CheckStatus(int tisId);

        /// <summary>
        /// Start the test
        /// </summary>
        /// <param name="tisIds"></param>
        void StartTest(List<int> tisIds);

        /// <summary>
        /// Stop the test
        /// </summary>
        /// <param name="tisIds"></param>
        void StopTest(List<int> tisIds);

        /// <summary>
        /// Get current State of the test
        /// </summary>
        /// <returns></returns>
        Dictionary<int, TestState> GetCurrentTestState();

        /// <summary>
        /// TestStatusUpdated event 
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> DEFDoserPumpOverrideTestStatusUpdated;

        /// <summary>
        /// ErorrOccurred event is declared
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// ErrorOccurredInOperation event is declared
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// MonitorUpdated event is subscribed
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// TestStoped event is subscribed
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Get TestTIS Data
        /// </summary>
        /// <returns>TestTISData</returns>
        List<TestParameterDisplayInfo> GetTestTISData();

        /// <summary>
        /// ParameterNameUnitInfo 
        /// </summary>
        Dictionary<int, string> ParameterNameUnitInfo { get; set; }

        /// <summary>
        /// Keyed by the integer TIS IDs passed in the tisIds lists. It has the same shape as the
        /// GetCurrentTestState result.
        /// </summary>
        Dictionary<int, TestState> CurrentTestState { get; set; }
        /// <summary>
        /// Holds the latest live status per TIS ID. Status names every value from 0 to 13, plus 44
        /// and 255. A raw value outside those still casts to a Status, but one with no name.
        /// </summary>
        Dictionary<int, Status> TestStatus { get; set; }
        /// <summary>
        /// GetDisplayValueForStatusParameter
        /// </summary>
        /// <param name="tisId"></param>
        /// <param name="rawValue"></param>
        /// <returns>return display value</returns>
        string GetDisplayValueForStatusParameter(int tisId, int rawValue);

        /// <summary>
        /// TestTisInfo
        /// </summary>
        Dictionary<int, TestTisInformation> TestTisInfo { get; set; }


        /// <summary>
        /// Settable by any holder of the model. The matching screen text key is
        /// TestString.AllTISDisabledMsg.
        /// </summary>
        Boolean AllTISDisabled { get; set; }
    }
}
