using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;


namespace Torlalor.INSITE.CompressorBypassValveTest
{
    #region Delegates

    /// <summary>
    /// Enumeration for Operation Input Argument.
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start is 0 and Stop is 1 only by declaration order. Adding a member above Stop renumbers
        /// it.
        /// </summary>
        Start, // 0 - Start instruction
        Stop,  // 1 - Stop instruction
    }

    /// <summary>
    /// None is 0, the default of an unset TestError field, so an uninitialised error reads as no
    /// error.
    /// </summary>
    public enum TestError
    {
        None,                           // 0
        FailedToReadParameterData = 48000,
        /// <summary>
        /// This value is implicit, so it follows FailedToReadParameterData as 48001. Inserting a
        /// member between the two would renumber it.
        /// </summary>
        FailedToReadTestStatusEnum,     // 48001
        /// <summary>
        /// This value is explicit, so its place in the list does not affect it.
        /// </summary>
        StopOperationFailed = 15047,  // Operation has failed   
    }

    /// <summary>
    /// The numeric values matter because statuses are matched by number. Inactive and Active take 0
    /// and 1 implicitly from their position. Any member inserted above Passed without a value would
    /// shift them.
    /// </summary>
    public enum TestStatus
    {
        Inactive,               // 0 - Diagnostic is Not active
        Active,                 // 1 - Diagnostic is active
        Passed = 21,            // 21 - Diagnostic has finished and is passed
        Failed = 22,            // 22 - Diagnostic has finished and has failed
        /// <summary>
        /// The explicit value 6 is what ties this member to the status code. Members are not
        /// numbered by position here, so moving them changes nothing, but editing a value does.
        /// </summary>
        EngineSpeedDetected = 6,    // 6  - One or more of 4 engine speed conditions has not been met
        FaultConditionsDetected = 10,    // Add-on code 10 
        /// <summary>
        /// Unknown is 255, the top of a byte range. It stays apart from every other status code
        /// listed here.
        /// </summary>
        Unknown = 255           // 255 - Status of the Diagnostic is unknown.

    }

    /// <summary>
    /// Indicates the State of the test.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize is 0, so a TestState field that was never assigned reads as Initialize.
        /// </summary>
        Initialize,             // 0 - Test is starting and was not stopped.
        Precondition,           // 1 - Precondition (Check Special Instructions) is Running
        Running,                // 2 - Running is when the test is actually running and sending requests.
        Stopped,                // 3 - Stopped is when the test has finished Running.
        /// <summary>
        /// The explicit 4 only restates the implicit count. InvalidAppState and InvalidArgument
        /// follow as 5 and 6, and they shift if this value changes.
        /// </summary>
        OperationFailed = 4,    // Operation is failed          
        InvalidAppState,        // InvalidAppState state is when the application is in an invalid state
        InvalidArgument,        // InvalidArgument state is when an invalid argument is passed

    }

    /// <summary>
    /// Enumeration for run operation event error. 
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// These values are implicit, 0 and 1. Adding a member first would renumber both.
        /// </summary>
        StartOperationFailed,       // 0 - Failed to Execute Start Operation.
        ReadOperationFailed         // 1 - Failed to Execute Read Operation.
    }

    /// <summary>
    /// These values are message ids looked up at run time, not a sequence. Each member carries its
    /// own explicit value, so reordering or inserting members is harmless. Changing a number points
    /// the screen at different text.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 381,                                                  // 381
        Subtitle = 382,                                                  // 382
        Instructions = 383,                                               // 383 
        StatusHeader = 4,                                              // 4  
        MonitorsHeader = 213,                                            // 213
        InstructionsHeader = 5,                                              // 5  
        ShowButton = 6,                                                 // 6
        ParameterText = 208,                                               // 208               
        ValueText = 211,                                                 // 211
        UnitText = 212,                                                 // 212
        Active = 384,                                             // 384
        Inactive = 388,                                             // 388
        EngineSpeedDetected = 386,                                             // 386
        FaultConditionsDetected = 389,                                           // 389
        InvalidArgument = 391,                                           // 391
        WarningHeader = 31,                                               // 31
        /// <summary>
        /// StopTest shares the value 385 with TestInactive, so the two names are the same enum
        /// value. A switch cannot hold case labels for both, and Enum.GetName or ToString may
        /// return either name.
        /// </summary>
        StopTest = 385, // Test Stopped                               // 385 
        /// <summary>
        /// WarningInvalidApplication shares the value 388 with Inactive, so the two cannot be told
        /// apart at run time. A switch on MessageIDs cannot list both.
        /// </summary>
        WarningInvalidApplication = 388,                              // 388 
        ReadOperationFailed = 36,                                     // 36
        TestPassed = 387,                                           // 387 
        TestFailed = 390,                                           // 390
        TestInactive = 385,                                          // 385 
        BatteryConservationEnable = 392,                                // 392
        BatteryConservationDisable = 393,                                // 393



    }
    #endregion


    /// <summary>
    /// Describes the interface for sharing core business logic and data.
    /// </summary>
    public interface ITestModel
	{
		#region Methods
		/// <summary>
		/// Loads Monitors data from ECM, LangID and unit system to the model.
		/// </summary>
		void Load();

		/// <summary>
		/// To Verify the preconditions are met. If Yes calls the Operation to start the test.
		/// </summary>
		/// <returns> Returns start operation status one of Test States will be returned.</returns>
		TestState StartTest();

		/// <summary>
		/// To Verify the preconditions are met. If Yes calls the Operation to stop the test.
		/// </summary>
		/// <returns> If Operation is successful returns TestState.Stopped</returns>
		TestState StopTest();

        /// <summary>
        /// Gets the display information of a parameter.
        /// </summary>
        /// <param name="parameterId">Id of the parameter.</param>
        /// <returns>Display information of the parameter.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the display text for a token.
        /// </summary>
        /// <param name="tokenId">Id of the token.</param>
        /// <returns>Display text of the token.</returns>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Checks for the diagnostic status after the request for test.
        /// </summary>
        /// <returns>Returns the Diagnostic test status</returns>
        TestStatus CheckTestStatus();

		#endregion

		#region Events


        /// <summary>
        /// Event to send update message when monitor value(s) change(s).
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event to send an update when status of test changes and display the message in the view.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event to send error modal.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event emitted when operation error occurs.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event emitted when the diagnostic test is stopped by user or if it is ended.
        /// </summary>
        event EventHandler TestStopped;



        #endregion

        #region Properties

        /// <summary>
        /// List holding all the supported Monitor Parameters.
        /// </summary>
        List<String> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Tackes care the status of the active test.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Holds the current state of the active test.
        /// </summary>
        TestState CurrentTestState { get; set; }



        #endregion

        /// <summary>
        /// Checks the value of a special feature for battery conservation.
        /// </summary>
        /// <returns>true if the special feature is enabled, otherwise false.</returns>
        bool IsBatteryConservationEnabled();

    }// End of interface ITestModel

}
