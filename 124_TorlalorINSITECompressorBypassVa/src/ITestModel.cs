namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    using System;
    using System.Collections.Generic;

    using ECMSERVICESAPILib;

    /// <summary>
    /// Defines required interactions with the Compressor Bypass Valve Override Test Model.
    /// </summary>
    public interface ITestModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the test status.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the state of the current test.
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Gets the bypass valve's position as the ECM reports it.
        /// </summary>
        ValvePosition BypassValveState { get; }

        /// <summary>
        /// Gets the ambient air temperature's display value.
        /// </summary>
        string AmbientAirTemp { get; }

        #endregion

        #region Events

        /// <summary>
        /// Event to indicate test status has updated.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event to indicate error has occured.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event to indicate error has occured in an operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event to indicate that the monitor values have updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event to indicate that the test has been stopped.
        /// </summary>
        event EventHandler TestStopped;

        #endregion

        #region Methods

        /// <summary>
        /// Starts the test.
        /// </summary>
        /// <param name="SelectedValvePosition">The ValvePosition instance.</param>
        /// <returns>Status of the test (pass / fail).</returns>
        TestState StartTest(ValvePosition SelectedValvePosition);

        /// <summary>
        /// Stops the test.
        /// </summary>
        /// <param name="SelectedValvePosition">The ValvePosition instance.</param>
        /// <returns>Status of the test (pass / fail).</returns>
        TestState StopTest(ValvePosition SelectedValvePosition);

        /// <summary>
        /// Gets the parameter display info.
        /// </summary>
        /// <param name="parameterId">The parameter Id.</param>
        /// <returns>Parameter Display Info</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the display value.
        /// </summary>
        /// <param name="tokenId">The token ID.</param>
        /// <returns>The display value.</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Checks the test status.
        /// </summary>
        /// <returns>The status of the test.</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Gets the name of the active external file.
        /// </summary>
        /// <returns>External file name.</returns>
        string GetExternalFileName();

        /// <summary>
        /// Determines whether reading the specified parameter Id is blocked.
        /// </summary>
        /// <param name="parameterId">The parameter Id.</param>
        /// <returns>True if reading the parameter is blocked</returns>
        bool IsReadBlocked(int parameterId);

        /// <summary>
        /// Gets the current tool version.
        /// </summary>
        /// <returns>Tool Version.</returns>
        string GetCurrentToolVersion();

        /// <summary>
        /// Sends the selected valve position data to ECM.
        /// </summary>
        /// <param name="SelectedValvePosition">Selected valve position value.</param>
        /// <returns>TestState result.</returns>
        TestState SendUpdatedValvePostionToECM(ValvePosition SelectedValvePosition);

        /// <summary>
        /// Checks the connection.
        /// </summary>
        /// <returns>Returns a boolean result.</returns>
        bool CheckConnection();

        /// <summary>
        /// Get ECM Fault codes data
        /// </summary>
        /// <returns>ECM Fault codes data list.</returns>
        List<ECMFaultInfo> GetECMFaultCodeData();

        /// <summary>
        /// Stops the monitoring.
        /// </summary>
        /// <param name="stopMonitoring">If set to <c>true</c> [stop monitoring].</param>
        void StopMonitoring(bool stopMonitoring);

        /// <summary>
        /// Runs the override's operation: starts or stops the test.
        /// </summary>
        /// <param name="runOperation">The operation to run.</param>
        /// <returns>The operation with its error code (TestConstants.OperationSuccess when it ran).</returns>
        RunOperationEventArgs RunTest(RunOperation runOperation);
        #endregion
    }
}
