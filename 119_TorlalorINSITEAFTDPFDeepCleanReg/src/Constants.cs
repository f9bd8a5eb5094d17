namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    using System;

#if DEEPCLEAN_LEFT_OUT // an earlier version of the test's enumerations, used only by the presenter's members left out
    // with it; the model's contract raises the ones built in AFTDPFDeepCleanRegenerationTestEnums.cs.
    #region enumerations

    //================================================================
    // Enumerations
    //================================================================

    /// <summary>
    /// Error indicating the reason RunOperation failed
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>No error.</summary>
        None,
        /// <summary>Attempted to run an invalid test type.</summary>
        InvalidTestType,
        /// <summary>Attempted to run test when a test instance was already running.</summary>
        InvalidApplicationState,
        /// <summary>Attempted to run operation when test was disabled.</summary>
        InvalidTestState,
        /// <summary>No J1939 data from ECM.</summary>
        NoJ1939,
    }
    #endregion

#endif
    /// <summary>
    /// Event Arguments for RunComplete Event
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the RunOperationEventArgs class.
        /// </summary>
        /// <param name="error">The RunOperationEventError.</param>
        public RunOperationEventArgs(RunOperationEventError error)
            : base()
        {
            // The setter is public, so a handler can change the error after the event is raised.
            this.Error = error;
        }

        /// <summary>
        /// Gets and sets the error.
        /// </summary>
        public RunOperationEventError Error
        {
            get;
            set;
        }
    }

#if DEEPCLEAN_LEFT_OUT // as above: the built copies are in AFTDPFDeepCleanRegenerationTestEnums.cs.
    #region enumerations

    //================================================================
    // Enumerations
    //================================================================

    /// <summary>
    /// Error occurred during test execution.
    /// </summary>
    public enum AFTDPFDeepCleanRegenerationTestError
    {
        /// <summary>No Error, used as a startup value.</summary>
        None,
        /// <summary>No ECM availbale to run test on.</summary>
        NoECMSelected,
        /// <summary>Invalid test state during test execution.</summary> 
        InvalidTestState,
        /// <summary>Invalid test type during test setup.</summary>
        InvalidTestType,
        /// <summary>Invalid Application state, cannot change test state.</summary>
        InvalidApplicationState,
        /// <summary>Application failed to converted ECM data.</summary>
        DataConversionFailed,
        /// <summary>One or more of the conditions for the test are not acceptable.</summary>
        ConditionsNotAcceptable,
        /// <summary>Diesel particulate filter mismatch, cannot proceed.</summary>
        DPFMismatch,
        /// <summary>Aborted simulator application.</summary>
        Abort,
        /// <summary>Timeout waiting for simulation to complete.</summary>
        Timeout,
    }
    #endregion

    /// <summary>
    /// Test status values
    /// </summary>
    public enum AFTDPFDeepCleanRegenerationTestStatus
    {
        /// <summary>No Error, used as a startup value.</summary>
        None,
        /// <summary>Checking conditions.</summary>
        ConditionsCheck,
        /// <summary>Deep clean regeneration is occuring.</summary>
        PerformingDeepClean,
        /// <summary>Deep clean regeneration is waiting to end.</summary>
        WaitingDeepClean,
        /// <summary>Test has been aborted.</summary>
        TestCanceled,
    }

#endif
    /// <summary>
    /// Event args for ErrorOccurred event
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ErrorOccurredEventArgs class.
        /// </summary>
        /// <param name="error">The AFTDPFDeepCleanRegenerationTestError.</param>
        public ErrorOccurredEventArgs(AFTDPFDeepCleanRegenerationTestError error)
            : base()
        {
            this.Error = error;
        }

        /// <summary>
        /// Gets and sets the error.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestError Error
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Event args for DisplayUpdated Event.
    /// </summary>
    public class DisplayUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the DisplayUpdatedEventArgs class.
        /// </summary>
        /// <param name="parameterId">The parameter ID.</param>
        /// <param name="value">The value.</param>
        public DisplayUpdatedEventArgs(string parameterId, string value)
            : base()
        {
            this.Value = value;
            this.ParameterId = parameterId;
        }

        /// <summary>
        /// Gets and sets the value.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the ParameterId.
        /// </summary>
        public string ParameterId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Arguments for status updated event
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TestStatusUpdatedEventArgs class
        /// </summary>
        /// <param name="status">The status of the test.</param>
        public TestStatusUpdatedEventArgs(AFTDPFDeepCleanRegenerationTestStatus status)
            : base()
        {
            this.Status = status;
        }

        /// <summary>
        /// Gets and sets the status
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestStatus Status
        {
            get;
            set;
        }
    }

    /// <summary>
    /// AFT TEST constants
    /// </summary>
    internal static class AFTDPFDeepCleanRegenerationTestConstants
    {
        /// <summary>Monitor polling rate.</summary>
        public const int MonitorPollingRate = 0;

        /// <summary>Monitor update rate.</summary>
        public const int MonitorUpdateRate = 1000;
        
        /// <summary>Test enable token.</summary>
        public const int TestIsEnabled = 1;

        /// <summary>Operation return value.</summary>
        public const int OperationSuccess = 0;

        /// <summary>Application state that prevents changing the test state.</summary>
        public const int InvalidApplicationState = 0xFFFD;
        
        /// <summary>Rupd address for the operation.</summary>
        public const int OperationID = 117;
    }

    /// <summary>
    /// AFT tokens
    /// </summary>
    internal static class AFTDPFDeepCleanRegenerationTestTokens
    {
        /// <summary>The test enable</summary>
        public const string AFTDPFDeepCleanRegenerationTestEnable = "16825933";
        /// <summary>The test status</summary>
        public const string AFTDPFDeepCleanRegenerationTestStatus = "16825934";
        /// <summary>The test state</summary>
        public const int TestStateToken = 0x1002A45;
    }
}
