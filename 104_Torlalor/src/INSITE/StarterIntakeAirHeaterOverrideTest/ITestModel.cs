using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;
// The contract's event args and ParameterDisplayInfo are the JALNOTEC half's: the part has no others.
using Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest;

namespace Torlalor.INSITE.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// Test Status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>Inactive</summary>
        Inactive = 0,
        /// <summary>Active</summary>
        Active = 1,
        /// <summary>TestLimitReached</summary>
        TestLimitReached = 2,
        /// <summary>ActiveFaults</summary>
        ActiveFaults = 3,
        /// <summary>EngineSpeedDetected</summary>
        EngineSpeedDetected = 6,
        /// <summary>TestTimerComplete</summary>
        TestTimerComplete = 5,
        /// <summary>StopTest</summary>
        StopTest = 7,
        /// <summary>InvalidApplicationStatus</summary>
        InvalidApplicationStatus = 8,
        /// <summary>Unknown</summary>
        Unknown = 255
    }

    /// <summary>
    /// Test Runtime Error
    /// </summary>
    public enum TestError
    {
        /// <summary>No Error</summary>
        None = 0,
        /// <summary>Failed To Read Parameter Data</summary>
        FailedToReadParameterData = 0xBB80,
        /// <summary>Failed To Read Test Status Enumeration</summary>
        FailedToReadTestStatusEnum = 48001,
        /// <summary>Stop Operation Failed</summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Test State
    /// </summary>
    public enum TestState
    {
        /// <summary>Initialize</summary>
        Initialize = 0,
        /// <summary>Precondition</summary>
        Precondition = 1,
        /// <summary>Running</summary>
        Running = 2,
        /// <summary>Stopped</summary>
        Stopped = 3,
        /// <summary>OperationFailed</summary>
        OperationFailed = 4,
        /// <summary>App Requires Powerdown</summary>
        InvalidAppState = 5
    }

    /// <summary>
    ///     Operation Runtime Error.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>Start Operation Failed.</summary>
        StartOperationFailed = 35,
        /// <summary>Read Operation Failed.</summary>
        ReadOperationFailed = 1,
    }

    /// <summary>
    /// On or Off Operation Input Argument
    /// </summary>
    public enum OnOffInputArgument
    {
        /// <summary>Turn Intake Air Heater ON</summary>
        On = 1,
        /// <summary>Turn Intake Air Heater OFF</summary>
        Off = 0,
    }
    
    /// <summary>
    /// Test Support Enumerator.
    /// </summary>
    public enum TestSupport
    {
        /// <summary>Not Supported.</summary>
        NotSupported = 0,
        /// <summary>Supported.</summary>
        Supported = 1,
    }

    /// <summary>
    ///     Operation Input Arguments
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>Start Operation.</summary>
        Start,
        /// <summary>Stop Operation.</summary>
        Stop,
    }

    /// <summary>
    /// Interface implementation for Test Model
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        ///     Check preconditions for Starter Intake Air Heater Override Test.
        /// </summary>
        /// <returns>Test Status.</returns>
        TestStatus CheckPrecondition();

        /// <summary>
        ///     Formats the returned value for the parameter.
        /// </summary>
        /// <returns>Test Status.</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        ///     Starts test on selected input.
        /// </summary>
        /// <param name="selectedInput">Turn ON or OFF the Intake Air Heater override.</param>
        TestState StartTest(OnOffInputArgument selectedInput);

        /// <summary>
        ///     Add the specified parameters to the monitor manager
        /// </summary>
        /// <remarks>
        ///     This method will add parameters when the test is in Supported Application Mode
        ///     and the Service Tool is Online. 
        /// </remarks>
        void AddParametersToMonitorManager();
        
        /// <summary>
        ///     Gets called when INSITE is Online
        /// </summary>
        void StartMonitoring();

        /// <summary>
        ///     Stops the test on selected input.
        /// </summary>
        /// <param name="selectedInput">Turn ON or OFF the Intake Air Heater override.</param>
        TestState StopTest(OnOffInputArgument selectedInput);

        /// <summary>
        ///     Store the value of the selected option
        /// </summary>
        void RadioButtonClicked(int selectedInput);

        /// <summary>
        ///     Retrieve the appropriate parameter display info based on its ID.
        /// </summary>
        /// <param name="parameterId">The parameter identifier string.</param>
        /// <returns>Parameter display info instance.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        ///     Properly handle reentrant calls to setup/teardown testing
        /// </summary>
        /// <returns>Current test state.</returns>
        TestState GetCurrentTestState();

        /// <summary>
        ///     List of supported monitor parameters in the test
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        ///     Returns the TokenId to display.
        /// </summary>
        /// <param name="tokenId">Token ID string.</param>
        string GetDisplayValue(string tokenId);

        /// <summary>
        ///     Test Status change event.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        ///     Test Error event.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        ///     Operation run time error.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        ///     Monitor Event when value sent from ECM.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        ///     Event occurs when test is stopped.
        /// </summary>
        event EventHandler TestStopped;
    }
}
