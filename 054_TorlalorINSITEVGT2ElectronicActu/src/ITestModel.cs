using System;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Interface to be implemented by the TestModel
    /// </summary>
    public partial interface ITestModel
    {
        /// <summary>
        /// Gets the state of the test.
        /// </summary>
        /// <returns></returns>
        TestState GetTestState();

        /// <summary>
        /// This event method is called after the Monitor has been Updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// This method stop the PCL Monitor
        /// </summary>
        void stopMonitoring();
        /// <summary>
        /// Event will be fired on TestStatus update
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event will be fired on Error while running Operation
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event will be fired on Error while running Operation
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event will be fired when test is logically stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Event will be fired after calibration test has been completed
        /// Required for integration with AIC
        /// </summary>
        event EventHandler AICTestCompleted;

        /// <summary>
        /// Show progress bar event
        /// </summary>
        event EventHandler ShowProgressBar;

        /// <summary>
        /// Close progress bar event
        /// </summary>
        event EventHandler CloseProgressBar;

        /// <summary>
        /// Get or Set the current test status
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Get or Set the current test State
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Reads Test mode supported by Application
        /// </summary>
        SupportedTestMode ReadTestMode();
        /// <summary>
        /// Checks if Test Application models Rover Connection
        /// </summary>
        /// <returns>True is Rover Communication device is connected else false</returns>
        bool IsSimulatorConnection();
        /// <summary>
        /// Reads the status of the ECM for lockout.
        /// </summary>
        /// <returns><c>true</c> if ECM is returning us lockout status, <c>false</c> if not.</returns>
        bool IsReadBlocked(int parameterId);
        /// <summary>
        /// Start the Test
        /// </summary>
        TestState StartTest(TestMode selectedTestMode);

        /// <summary>
        /// Stop the Test
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Handles multiple monitors
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Parameter ids are passed here as strings, while IsReadBlocked takes an int id, so a
        /// caller that uses both must convert one id consistently between the two forms. The
        /// interface does not say what an unknown id or a null string returns; that is left to the
        /// implementation.
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Returns display Value for token
        /// </summary>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Check Test Status and Raise TestStatusUpdated Event is Status has Updated
        /// </summary>
        TestStatus CheckTestStatus();
    }
}
