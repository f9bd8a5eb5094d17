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
        #endregion
    }
}
