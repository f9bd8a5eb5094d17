namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    using System;
    // No part holds Torlalor.INSITE.CNL.Kernel, and declaring it would hide Torlalor.INSITE.Kernel from
    // the CNL parts: ParameterDisplayInfo is the test's own.
    // using Torlalor.INSITE.CNL.Kernel;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.SpecialFeatures;

    /// <summary>
    /// Enumeration for Ignition Coil State.
    /// </summary>
    public enum IgnitionCoilState
    {
        /// <summary>
        /// Indicates that coil is normal state.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Indicates that coil is tool override state.
        /// </summary>
        ToolOverride
    }

    /// <summary>
    /// Test status enum.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Test status is inactive.
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Test status is active.
        /// </summary>
        Active = 1,

        /// <summary>
        /// Test is unable to complete due to timer expired.
        /// </summary>
        TimerExpired = 6,

        /// <summary>
        /// Test is unable to complete because engine is running.
        /// </summary>
        EngineRunning = 31,

        /// <summary>
        /// Test is unable to complete due to I2CM Timeout.
        /// </summary>
        I2CMTimeout = 33,

        /// <summary>
        /// Test status is fuel shut-off-valve is ON.
        /// </summary>
        FuelShutOffValveOn = 32,

        /// <summary>
        /// Test status in unknown.
        /// </summary>
        Unknown = 255
    }

    /// <summary>
    /// Different Test State.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Indicates test is in initialized state.
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// Test is in precondition.
        /// </summary>
        Precondition,

        /// <summary>
        /// Test is running.
        /// </summary>
        Running,

        /// <summary>
        /// Test is stopped.
        /// </summary>
        Stopped,

        /// <summary>
        /// Test is failed.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Test is launched in invalid state.
        /// </summary>
        InvalidAppState = 65533,

        /// <summary>
        /// Test is in one of the invalid argument state.
        /// </summary>
        InvalidArg
    }

    /// <summary>
    /// Enumeration for internal error codes.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Indicates that parameter data is not able to read.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Indicates that Test Status enum is not able to read.
        /// </summary>
        FailedToReadTestStatusEnum,

        /// <summary>
        /// Indicates that Stop operation fail.
        /// </summary>
        StopOperationFailed = 15047
    }
    
    /// <summary>
    /// Enumeration type for Run Operation Event Error.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Indicates that Stating Operation is not completed.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Indicates that Reading Parameter is not completed.
        /// </summary>
        ReadOperationFailed
    }

    /// <summary>
    /// Enumeration for message IDs.
    /// </summary>
    enum MessageIDs
    {
        /// <summary>
        /// Set Title.
        /// </summary>
        Title = 1950,

        /// <summary>
        /// Set Subtitle.
        /// </summary>
        Subtitle = 1951,

        /// <summary>
        /// Set Instructions.
        /// </summary>
        Instructions = 1952,

        /// <summary>
        /// Set Status Header.
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// Set Ignition Coils Header.
        /// </summary>
        IgnitionCoilsHeader = 1960,

        /// <summary>
        /// Set Instruction Header.
        /// </summary>
        InstructionsHeader = 5,

        /// <summary>
        /// Set Show Button.
        /// </summary>
        ShowButton = 6,

        /// <summary>
        /// Set Select All Button.
        /// </summary>
        SelectAllText = 1909,

        /// <summary>
        /// Set Restore All Button.
        /// </summary>
        RestoreAllText = 1910,

        /// <summary>
        /// Set Active.
        /// </summary>
        Active = 1954,

        /// <summary>
        /// Set Inactive.
        /// </summary>
        Inactive = 1953,

        /// <summary>
        /// Set message box for Engine Running.
        /// </summary>
        EngineRunning = 1955,

        /// <summary>
        /// Set message box for I2CMTimeout.
        /// </summary>
        I2CMTimeout = 1957,

        /// <summary>
        /// Set message box for Timer Expired.
        /// </summary>
        TimerExpired = 1958,

        /// <summary>
        /// Set message box for Fuel Shutoff Valve ON.
        /// </summary>
        FuelShutOffValveOn = 1956,

        /// <summary>
        /// Set message box for Invalid Argument.
        /// </summary>
        InvalidArg = 1959,

        /// <summary>
        /// Set Not Applicable State.
        /// </summary>
        NA_Text = 1751,

        /// <summary>
        /// Set CSS Job ID.
        /// </summary>
        CSSJobId = 1746,

        /// <summary>
        /// Set Date.
        /// </summary>
        Date = 1747,

        /// <summary>
        /// Set Tool Version.
        /// </summary>
        ToolVersion = 1932,

        /// <summary>
        /// Set Tool Title.
        /// </summary>
        ToolTitle = 500,

        /// <summary>
        /// Set Time.
        /// </summary>
        Time = 1748
    }

    /// <summary>
    /// Provides user interface function for ignition coil override test.
    /// </summary>
    /// <seealso cref="ITestModel"/>
    public partial interface ITestModel
    {
        /// <summary>
        /// Check the connection between App and used device.
        /// </summary>
        /// <returns>True on successful connection.</returns>
        bool CheckConnection();

        /// <summary>
        /// Check the precondition before starting the test.
        /// </summary>
        /// <returns>Returns precondition status.</returns>
        TestState CheckPrecondition();

        /// <summary>
        /// Start the test to get ignition coil override.
        /// </summary>
        /// <param name="ignitionCoillist">An array for ignition coils.</param>
        /// <returns>Returns success on accessing all the interface and starting the test.</returns>
        TestState StartTest(uint[] ignitionCoillist);

        /// <summary>
        /// Stop the existing running test.
        /// </summary>
        /// <param name="ignitionCoilList">Ignition coil. Should be any one for EI outputs, EL Output, or EM outputs.</param>
        /// <returns>Stop the test.</returns>
        TestState StopTest(uint[] ignitionCoilList);

        /// <summary>
        /// Add description to the task.
        /// </summary>
        /// <param name="parameterId">paramiter id.</param>
        /// <returns>ParamiterDescription.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        /// <summary>
        /// Gets the display text for a token id as a plain string. GetParameterDisplayInfo returns
        /// structured display info for a parameter id instead. Both take string ids, while coil
        /// numbers elsewhere in this interface are uint values.
        /// </summary>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Check the test status.
        /// </summary>
        /// <returns>Test Status.</returns>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Event for Test Status Updated.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Event for Error Occured.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event to indicate any error occurred during operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Indicate that test is stopped momentarily. This is required to update
        /// IO status during the test to indicate IO state as Tool Controlled.
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Gets or sets the status of the Ignition Coil Override Test
        /// and updates the view based upon the status change.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets or sets current test state.
        /// </summary>
        TestState CurrentTestState { get; set; }
    }

    /// <summary>
    /// Provides user interface for ignition coil override test.
    /// </summary>
    /// <seealso cref="ITestView"/>
    public partial interface ITestView
    {
        /// <summary>
        /// Updates the Status Area.
        /// </summary>
        /// <param name="status">Status test.</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initialize User Interface.
        /// </summary>
        /// <param name="statusHeader">Status header text.</param>
        /// <param name="ignitionCoilHeader">Ignition Coil header text.</param>
        /// <param name="selectAllBtn">Select all button name.</param>
        /// <param name="restoreAllBtn">Restore all button name.</param>
        void InitializeUI(string statusHeader, string ignitionCoilHeader, string selectAllBtn, string restoreAllBtn);

        /// <summary>
        /// Sets the Subtitle.
        /// </summary>
        /// <param name="subTitle">Set subtitle for the test.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Builds the coil entries from a count, not from a list of coil numbers. The count is an
        /// int, but the coil lists read back through GetIgnitionCoilDetails and passed to the model
        /// are uint arrays. Any mapping from an entry's position to a coil number therefore sits in
        /// the view.
        /// </summary>
        void LoadIgnitionCoils(int numberOfCoil);

        /// <summary>
        /// Sets the state for Restore Button.
        /// </summary>
        /// <param name="state">Restore button state.</param>
        void SetRestoreButtonState(bool state);

        /// <summary>
        /// Sets the state for Select Button.
        /// </summary>
        /// <param name="state">Select button state.</param>
        void SetSelectButtonState(bool state);

        /// <summary>
        /// Takes a flag rather than always disabling, so one call can switch the controls either
        /// way. SetSelectButtonState and SetRestoreButtonState likewise take one bool each, for
        /// their single buttons.
        /// </summary>
        void DisableUI(bool state);

        /// <summary>
        /// Returns the coil selection as a uint array, the same type that ITestModel.StartTest and
        /// ITestModel.StopTest accept. This lets the presenter pass the result to the model without
        /// converting it. The array may be empty when no coil is selected, and the model methods
        /// receive it as is.
        /// </summary>
        uint[] GetIgnitionCoilDetails();

        /// <summary>
        /// Occurs when whether the closing test session is available.
        /// </summary>
        /// <seealso cref="FuncArgs" />
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Occurs when wheather the test execution session is active or stopped.
        /// </summary>
        /// <seealso cref="FuncArgs" />
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Occurs when Ignition Coil Override Test is started from the toggle button.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Occurs when test is Stopped.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Occurs when UI is loaded.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Occurs when UI is unloaded.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Occurs when Model is set.
        /// </summary>
        /// <seealso cref="SetModelArgs" />
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Occurs when UI Controls are initialized.
        /// </summary>
        /// <seealso cref="InitArgs" />
        event EventHandler<InitArgs> Initialize;
        
        /// <summary>
        /// Unlike OnStartTest and OnStopTest, which carry plain EventArgs, this event carries
        /// StartStatusArgs. Whatever decides whether starting is allowed travels in those arguments
        /// rather than in a separate call on the view.
        /// </summary>
        event EventHandler<StartStatusArgs> StartButtonEnable;
    }
}
