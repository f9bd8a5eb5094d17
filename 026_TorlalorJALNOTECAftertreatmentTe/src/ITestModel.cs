using System;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// ITestModel interface definitions
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Return the External File Name which needs to be read
        /// </summary>
        /// <returns>File Name</returns>
        string GetExternalFileName();

        /// <summary>
        /// Load Method
        /// </summary>
        void Load();

        /// <summary>
        /// Function to determine if connection is a simulator connection
        /// </summary>
        /// <returns>True if simulator connection</returns>
        bool IsSimulatorConnection();

        /// <summary>
        /// StartTest Method
        /// </summary>
        /// <returns> Current Test State</returns>
        TestState StartTest();

        /// <summary>
        /// StopTest Method
        /// </summary>
        /// <returns> Current Test State</returns>
        TestState StopTest();

        /// <summary>
        /// Gets the min and max for the parameter being shown
        /// </summary>
        /// <param name="parameterId">The parameter we need info for.</param>
        /// <returns>An instance of ParameterInformation.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Is Read Blocked
        /// </summary>
        /// <param name="token"> token</param>
        /// <returns>True/False</returns>
        bool IsReadBlocked(string token);

        /// <summary>
        /// Gets the value of the parameter being displayed
        /// </summary>
        /// <param name="tokenId">Token Id identifying the parameter</param>
        /// <returns>Formular parameter value to display</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// CheckTestStatus Method
        /// </summary>
        /// <returns> Test Status</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Current Test Status
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Current Test State
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Raised with the status read from the engine controller so that listeners can update the
        /// display.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Reports a general error that is separate from a failure of a single operation.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Carries which operation failed, either the start or the read.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Raised when the monitored parameter values change.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised once the test has stopped.
        /// </summary>
        event EventHandler TestStopped;
    }
}
