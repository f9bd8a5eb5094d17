using System;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// Interface to be implemented by Test Model classes
    /// </summary>
    public interface ITestModel
    {
        #region Events
        /// <summary>
        /// To update selected test status enum
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Notified when a test error occurs with model
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Notified when an operation error occurs
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Notified when monitor data needs to be updated
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// notified when test is stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Notified when an operation the model ran has ended: None when the ECM took it, else why
        /// it did not
        /// </summary>
        event EventHandler<RunOperationEventArgs> RunActionCompleted;
        #endregion

        #region Properties
        /// <summary>
        /// represents the current Test status
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// represents the current state of the test
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// the token that carries the test mode to the operation
        /// </summary>
        int TestModeToken { get; set; }

        /// <summary>
        /// the token that carries the test state (start, stop) to the operation
        /// </summary>
        int TestStateToken { get; set; }

        /// <summary>
        /// the update rate of the model's monitors
        /// </summary>
        int MonitorUpdateRate { get; set; }

        /// <summary>
        /// the mode the test runs in; null when no test runs
        /// </summary>
        TestMode? TestMode { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// cheks for the test requirements
        /// </summary>
        /// <returns>test state</returns>
        TestState CheckPrecondition();
        /// <summary>
        /// Starts the test
        /// </summary>
        /// <param name="selectedTestMode"> selected test mode </param>
        /// <returns>test state</returns>
        TestState StartTest(TestMode selectedTestMode);

        /// <summary>
        /// Stops the test
        /// </summary>
        /// <returns>test state</returns>
        TestState StopTest();

        /// <summary>
        /// method to check the status of the test
        /// </summary>
        /// <returns>test status</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// to check if tool is connected to simulator
        /// </summary>
        bool IsSimulatorConnection();

        /// <summary>
        /// Takes the operation the test runs
        /// </summary>
        /// <param name="operationId">the operation's id</param>
        /// <param name="operationName">the operation's name (empty: known by its id)</param>
        /// <param name="kernel">the kernel</param>
        void Initialize(int operationId, string operationName, object kernel);

        /// <summary>
        /// Starts the test in the given mode
        /// </summary>
        /// <param name="testMode">selected test mode</param>
        /// <returns>the state the test is in then</returns>
        TestState GetTestState(TestMode testMode);

        /// <summary>
        /// Reads the given token from the ECM while the test runs and reports it
        /// </summary>
        /// <param name="token">the token's id</param>
        void GetKeys(string token);

        /// <summary>
        /// Stops a running test
        /// </summary>
        void Stop();
        #endregion
    }
}
