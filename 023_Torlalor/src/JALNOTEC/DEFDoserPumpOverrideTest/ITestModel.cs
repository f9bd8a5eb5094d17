using System;
using System.Collections.Generic;
using Torlalor.INSITE.DEFDoserPumpOverrideTest;

namespace Torlalor.JALNOTEC.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// List of supported monitor parameter for TestResults
    /// </summary>
    public enum TestSupport
    {
        /// <summary>
        /// Zero is NotSupported, so a default or uninitialized TestSupport value reads as not
        /// supported.
        /// </summary>
        NotSupported = 0,
        Supported = 1,
    }

    /// <summary>
    /// Interface for Test Model
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Evalutes all TIS Guids and caches the those TIS IDs that are ready to test
        /// </summary>
        /// <param name="tisIds">list of tis ids</param>
        void CheckPrecondition(List<int> tisIds);

        /// <summary>
        /// Checks Test Status TIS result for a selected TIS ID
        /// </summary>
        /// <param name="tisId">tis id</param>
        void CheckStatus(int tisId);

        /// <summary>
        /// Starts the TIS for the given list of TIS IDs
        /// </summary>
        /// <param name="tisIds">list of tis ids</param>
        void StartTest(List<int> tisIds);

        /// <summary>
        /// Stops the TIS for the given list of TIS IDs
        /// </summary>
        /// <param name="tisIds">list of tis ids</param>
        void StopTest(List<int> tisIds);

        /// <summary>
        /// Checks Current test state
        /// </summary>
        Dictionary<int, TestState> GetCurrentTestState();

        /// <summary>
        /// List of Test Result related parameters
        /// </summary>
        /// <returns>Test Parameters</returns>
        List<TestParameterDisplayInfo> GetTestTISData();

        /// <summary>
        /// A Common event that reports test status updates to the UI
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> DEFDoserPumpOverrideTestStatusUpdated;

        /// <summary>
        /// A Common event that reports errors to the UI
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// An Error has occurred in the TIS Operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// An event use to alert the UI of an updated monitor value
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// A Common event when the test is complete
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Gets or sets the parameter name and unit.
        /// </summary>
        /// <value>
        /// The parameter name unit.
        /// </value>
        Dictionary<int, string> ParameterNameUnitInfo { get; set; }

        /// <summary>
        /// Gets or sets the state of the current test.
        /// </summary>
        /// <value>
        /// The state of the current test.
        /// </value>
        Dictionary<int, TestState> CurrentTestState { get; set; }

        /// <summary>
        /// Gets or sets the test status.
        /// </summary>
        /// <value>
        /// The test status.
        /// </value>
        Dictionary<int, DEFDoserPumpOverrideTestStatus> TestStatus { get; set; }

        /// <summary>
        /// To get display value having Status Parameter With (Exclamation)! in GetTestTISData Method which are non supoorted TIS ID's
        /// </summary>
        /// <param name="tisId">tis id</param>
        /// <param name="rawValue">raw value</param>
        /// <returns>display value</returns>
        string GetDisplayValueForStatusParameter(int tisId, int rawValue);
        
        /// <summary>
        /// Gets or sets the test TIS information.
        /// </summary>
        /// <value>
        /// The test TIS information.
        /// </value>
        Dictionary<int, TestTisInformation> TestTisInfo { get; set; }

        /// <summary>
        /// Returns all TIS is disabled
        /// </summary>
        bool AllTISDisabled { get; set; }
    }
}
