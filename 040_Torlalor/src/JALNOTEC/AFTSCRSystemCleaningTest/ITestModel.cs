using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.AFTSCRSystemCleaningTest;
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.AFTSCRSystemCleaningTest
{
    /// <summary>
    /// Test model class responsible for starting the test, stopping the test,
    /// switching the aftertreatment device to be tested and providing event notification
    /// of test state changes and test status changes.
    /// </summary>
    public interface ITestModel
    {

        #region Methods

        /// <summary>
        /// Return whether the test is supported by our device and protocol.
        /// </summary>
        /// <param name="dataService"> The DataService to use.</param>
        /// <returns>true if supported.</returns>
        bool IsTestSupported(IDataService dataService);

        /// <summary>
        /// Check the preconditions of the test using the index of the AFT device intended to be tested.
        /// </summary>
        /// <param name="selectedIndex">Index of the device to be tested.</param>
        /// <returns>The new <see cref="Torlalor.JALNOTEC.AFTSCRSystemCleaningTest.TestState"/></returns>
        TestState CheckPrecondition(int selectedIndex);

        /// <summary>
        /// Start the test of a specific AFT System index.
        /// </summary>
        /// <param name="selectedIndex">The selected AFT index.</param>
        /// <returns>The new TestState</returns>
        TestState StartTest(int selectedIndex);

        /// <summary>
        /// Stop the currently running test.
        /// </summary>
        /// <param name="selectedIndex">index value of the test to be stopped.</param>
        /// <returns>The new TestState</returns>
        TestState StopTest(int selectedIndex);

        /// <summary>
        /// Get the display information for a parameter id.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>A <see cref="Torlalor.JALNOTEC.AFTSCRSystemCleaningTest.ParameterDisplayInfo"/> containing the display information.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Get the display value of a given SPN/FMI
        /// </summary>
        /// <param name="tokenId">spnfmi value</param>
        /// <returns>The display value</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Update the current test status and return.
        /// </summary>
        /// <returns>The current TestStatus</returns>
        TestStatus CheckTestStatus();

        #endregion

        #region Events

        /// <summary>
        /// Raised when the test status changes.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Raised when an error occurs in Model.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised when an error occurs in Run Operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Raised when a monitor or parameter is updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised when the test has ended.
        /// </summary>
        event EventHandler TestStopped;

        #endregion


        /// <summary>
        /// List storing the values of the parameters custom ID and required parameters readstring to be read
        /// </summary>
        List<String> SupportedMonitorParametersList { get; }
        

        /// <summary>
        /// List of parameters required read string to read values for Aft1
        /// </summary>
        List<string> AFT1ParameterList { get; }
       
        /// <summary>
        /// List of parameters required read string to read values for Aft2
        /// </summary>
        List<string> AFT2ParameterList { get; }

        /// <summary>
        /// gets TestStatus
        /// </summary>
        /// <summary>
        /// sets TestStatus
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// gets Test State
        /// </summary>
        /// <summary>
        /// sets Test State
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Reports whether the model is talking to a simulator rather than a live device. Anything
        /// that branches on it must keep both paths working, since the interface gives no other way
        /// to tell the two apart.
        /// </summary>
        bool IsSimulatorConnection();

        /// <summary>
        /// Tracks whether the first aftertreatment unit has been stopped. This is separate from
        /// CurrentTestState, so when both units are tested the second can still be running after
        /// the first has stopped. The view takes this flag in UpdateStatusArea to decide which
        /// status area to refresh.
        /// </summary>
        bool IsAFT1Stopped {get;set;}

        /// <summary>
        /// Tells if single device test should be performed, based on AFT supported numbers, by Datasetreader sent
        /// </summary>
        bool IsSingleModule { get; }

        /// <summary>
        /// Tells whether the connected device supports running the test on both aftertreatment
        /// units. A false result must keep the "both" choice from being offered, or StartTest could
        /// be asked for an index with no matching unit.
        /// </summary>
        bool IsTestSupportedBothAFT();

        /// <summary>
        /// stores test configuration provided
        /// </summary>
        SupportedAft SupportedAft { get; set; }

        /// <summary>
        /// Reads the test's configuration from the device (supported aftertreatment units, monitor
        /// lists, minimum test time) before the page is loaded.
        /// </summary>
        void InitModel();

        /// <summary>
        /// Minimum time (s) the cleaning must run, as the device gives it for the cleaning method.
        /// </summary>
        int MinimumTestTime { get; set; }

        /// <summary>
        /// Time (s) left until the minimum test time is reached.
        /// </summary>
        int StartRemainingTime { get; set; }

        /// <summary>
        /// Sets the time left back to the minimum test time.
        /// </summary>
        void ResetStartRemainingTime();

        /// <summary>
        /// Lower and upper spread of the SCR intake temperature around its target.
        /// </summary>
        int SCRTempRange1 { get; set; }

        int SCRTempRange2 { get; set; }

        /// <summary>
        /// Sets the lower spread back to none.
        /// </summary>
        void ResetSCRTempRange1();

        /// <summary>
        /// Target SCR intake temperature the device reports.
        /// </summary>
        int TargetAftertreatmentSCRIntakeTemperature { get; set; }

        /// <summary>
        /// The last SCR intake temperature found within the target range.
        /// </summary>
        int TemparatureRange1Count { get; set; }

        /// <summary>
        /// The cleaning method the device reports.
        /// </summary>
        SupportedCleaningMethod CleaningMethod { get; set; }

        /// <summary>
        /// Sets the minimum test time to the cleaning time of a cleaning method.
        /// </summary>
        void ResetCleaningTime(SupportedCleaningMethod cleaningMethod);

        /// <summary>
        /// Counts down once for each elapsed-time report past the minimum test time.
        /// </summary>
        int NetTimerValue { get; set; }
    }
}
