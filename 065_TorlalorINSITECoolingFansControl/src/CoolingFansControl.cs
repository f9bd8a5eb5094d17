using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    #region Message ID
    /// <summary>
    /// Defines the message IDs for messages used by this pluggable protocol.
    /// </summary>
    /// <remarks>
    /// The various Message Series objects defined for this pluggable, contains message IDs for the messages it uses.  The pluggable protocol
    /// must define a message with each of the following message IDs.
    /// </remarks>
    enum MessageIDs
    {
        /// <summary>
        /// The Title of the protocol (main header at top of the display area).
        /// </summary>
        Title = 1861,

        /// <summary>
        /// Sub header of the protocol (under the Title).
        /// </summary>
        Subtitle = 1862,

        /// <summary>
        /// Contains the long display name for the protocol.
        /// </summary>
        Instructions = 1863,

        /// <summary>
        /// Header for the status area.
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// Header above the start/stop buttons.
        /// </summary>
        InstructionsHeader = 5,

        /// <summary>
        /// Text on the single button that exists on the view.
        /// </summary>
        ShowButton = 6,

        /// <summary>
        /// Name Text for input line
        /// </summary>
        NameText = 210,

        /// <summary>
        /// Value text for input line
        /// </summary>
        ValueText = 211,

        /// <summary>
        /// Active defines command output state
        /// </summary>
        Active = 1864,

        /// <summary>
        /// Inactive defines command output state
        /// </summary>
        Inactive = 1865,

        /// <summary>
        /// Low voltage prohibited
        /// </summary>
        LowVoltageProhibited = 1866,

        /// <summary>
        /// Low voltage aborted
        /// </summary>
        LowVoltageAborted = 1867,

        /// <summary>
        /// Invalid argument provided
        /// </summary>
        InvalidArg = 1868,

        /// <summary>
        /// combo box value 1
        /// </summary>
        ComboVal1 = 1852,

        /// <summary>
        /// combo box value 2
        /// </summary>
        ComboVal2 = 1853,

        /// <summary>
        /// Inputs label
        /// </summary>
        Inputs = 1869
    }
    #endregion

    #region Test exception codes
    /// <summary>
    /// Exception codes that may show up in a NetErrorException thrown from this protocol.  Provides explanatory message with the exception.
    /// </summary>
    /// <remarks>
    /// Each pluggable protocol should have a similar set of codes unique to it.  Pass the value of the code in question as the error code parameter.
    /// The definitions of the error codes are in the file <c>CoolingFansControlEcmResources.resx</c>.  These
    /// values must be unique and well documented.  An explanatory message must be in the resource file.
    /// </remarks>
    public enum TestError
    {
        /// <summary>
        /// Default constructor initialization value.
        /// Code = 0
        /// </summary>
        None = 0,

        /// <summary>
        /// <code>FailedToReadParameterData</code> is thrown by the test model when the model class cannot read parameter data from the
        /// ECU. This is a call to the ECM Services API to get ECU parameter value.
        /// Code = 48000
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// <code>FailedToReadTestStatusEnum</code> is thrown by the test model when the parameter has an enumeration parameter and the
        /// the model class is unable to get the text display for the enumeration value.
        /// Code = 48001
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// <code>StopOperationFailed</code> is thrown by the test model when the model class is unable to start the test because a
        /// <c>StopTest()</c> is called.
        /// Code = 15047
        /// </summary>
        StopOperationFailed = 15047
    }
    #endregion

    #region Operation input argument enum
    /// <summary>
    /// Indicates what type of operation is being called from the presenter to the model.
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// The operation to start a test.
        /// </summary>
        Start,

        /// <summary>
        /// The operation to stop a test.
        /// </summary>
        Stop
    }
    #endregion

    #region Run operation event arguments Error Enum
    /// <summary>
    /// Specifies Error type for <c>RunOperationEventArgs</c>.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Specifies error raised during Start Operation.
        /// </summary>
        StartOperationFailed,

        /// <summary>
        /// Specifies error raised during Read Operation.
        /// </summary>
        ReadOperationFailed
    }
    #endregion

    #region TestState
    /// <summary>
    /// Defines the state that the test is in.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initializing.
        /// </summary>
        Initialize,

        /// <summary>
        /// The communication is started and the protocol is in preconditions.
        /// </summary>
        Precondition,

        /// <summary>
        /// The precondition has passed and the protocol is in test run.
        /// </summary>
        Running,

        /// <summary>
        /// The test is stopping because of user interaction or a precondition has failed.
        /// </summary>
        Stopped,

        /// <summary>
        /// The test has been stopped due to an error from an operation.
        /// </summary>
        OperationFailed,

        /// <summary>
        /// The test has been stopped because of an invalid app state (not ready to run).
        /// </summary>
        InvalidAppState,

        /// <summary>
        /// The test was stopped because an invalid argument was handed to the test start
        /// </summary>
        InvalidArgState
    }
    #endregion

    #region TestMode
    /// <summary>
    /// Defines the test mode that was selected.
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// No test selected.
        /// </summary>
        NoTestSelected = -1,

        /// <summary>
        /// The test mode ON was selected.
        /// </summary>
        OnSelected = 0,

        /// <summary>
        /// The test mode OFF was selected.
        /// </summary>
        OffSelected = 1
    }
    #endregion

    #region Test Status enum
    /// <summary>
    /// Monitor status for tests. Values come from the ECM.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// The test is inactive or not selected
        /// </summary>
        INACTIVE = 0,

        /// <summary>
        /// The test is active or selected
        /// </summary>
        ACTIVE = 1,

        /// <summary>
        /// The test has been prohibited due to low supply power (battery voltage).
        /// </summary>
        LOW_VOLTAGE_SUPPLY_POWER_LOW_PROHIBITED = 9,

        ///<summary>
        /// The test has been aborted due to low supply power (battery voltage dropped during testing)
        ///</summary>
        LOW_VOLTAGE_SUPPLY_POWER_LOW_ABORTED = 10
    }
    #endregion

    #region Interface - ITestModel
    /// <summary>
    /// Defines a contract (in the form of an interface) that a Model class must conform to.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Starts the test. Called by the Test Presenter when the operator indicates the test can start.
        /// </summary>
        /// <returns> The state of the test. </returns>
        TestState StartTest(List<TestMode> testModes);
        
        /// <summary>
        /// Stops the test.
        /// </summary>
        /// <returns> The state of the test. </returns>
        TestState StopTest();

        /// <summary>
        /// Retrieves parameter display information for a device parameter from the ECM.
        /// </summary>
        /// <param name="parameterId"> The ID of the parameter to retrieve. </param>
        /// <returns> The device parameter's display information. </returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// The TestStatus property indicates if a test is active, inactive, or in error.
        /// </summary>
        TestStatus TestStatus{ get; set; }

        /// <summary>
        /// Check the Current Test Status.
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// The CurrentTestState property is used to set the Model's test state.
        /// </summary>
        TestState CurrentTestState { get; set; }

        #region Events
        /// <summary>
        /// The event updates the view for the Test Checkbox.
        /// This event gets fired when the test status is updated.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// This event gets fired when an error occurs in this protocol.
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// This event is fired when an error occurs during a service operation or a DecService or ECM error.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Event to notify presenter that the monitor values have been updated.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// This event is fired when the test has been stopped
        /// </summary>
        event EventHandler TestStopped;

        #endregion Events

    }
    #endregion
    
    #region Interface ITestPresenter
    /// <summary>
    /// Defines the methods this protocol's Presenter class must implement.
    /// </summary>
    public interface ITestPresenter
    {
        /// <summary>
        /// Starts the test
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test
        /// </summary>
        void StopTest();

        /// <summary>
        /// Called when an instance of this pluggable protocol has been created.  Since a pluggable protocol does not have a constructor
        /// this method offers the opportunity to do initialization.
        /// </summary>
        /// <param name="regKeyPath"> Root path in the registry for reading and writing values. </param>
        /// <param name="errorDisplayValue"> Indicates where a communications error should be displayed. </param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Method called when the protocol needs to be put in a state to interact with the application.
        /// </summary>
        /// <exception cref="NetErrorException">
        /// When an exception occurs performing a somewhat expected operation (displaying a page) that is a result of configuration, we show a
        /// localized messages indicating that the test cannot be run due to a configuration error.
        /// </exception>
        void LoadUIPage();

        /// <summary>
        /// Sets the model to be used by this view.
        /// </summary>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// Called when the pluggable protocol view is navigating away from this protocol.  If the protocol has unsaved data, this is
        /// a final chance for the protocol to save it.
        /// </summary>
        void Unload();

        /// <summary>
        /// Sets the enabled state of the test start button.
        /// </summary>
        void SetStartButtonState(object sender, StartStatusArgs state);
    }
    #endregion

    #region Interface ITestView
    /// <summary>
    /// Defines the methods and events a Test view class (ie, Windows Forms based UI) must have.
    /// </summary>
    /// <remarks>
    /// This interface is designed so the View does not need to reference a model explicitly.
    /// </remarks>
    public interface ITestView
    {
        /// <summary>
        /// Called by presenter to update the status string
        /// </summary>
        void UpdateStatusArea(string status);
        /// <summary>
        /// Receives header text that has already been resolved, so the view needs no resource
        /// lookup and no reference to a model. All four parameters are strings, so passing them in
        /// the wrong order still compiles and only shows up as mislabelled headers on screen.
        /// </summary>
        void InitializeUI(string statusHeader, string inputHeader, string nameHeader, string valueHeader);
        /// <summary>
        /// Adds or fills one input row. The row is addressed by an index chosen by the caller, and
        /// the view gets only the display name, not a parameter ID, so any link between a row and
        /// the value it controls stays outside the view.
        /// </summary>
        void PopulateInputGrid(int row, string displayName);
        /// <summary>
        /// Supplies the two choices offered in the selection boxes. SelectedSet1Value and
        /// SelectedSet2Value report the operator's choice as a TestMode, where OnSelected is 0,
        /// OffSelected is 1 and NoTestSelected is -1. Whatever order these strings are given in
        /// must match how the view turns a selection back into a TestMode, or the operator's choice
        /// is reversed.
        /// </summary>
        void SetComboValues(string comboboxValue1, string comboboxValue2);
        /// <summary>
        /// Takes the display text for the main header, not a MessageIDs value.
        /// </summary>
        void SetTitle(string title);
        /// <summary>
        /// Takes the display text for the header shown under the title, not a MessageIDs value.
        /// </summary>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Selected combo value1.
        /// </summary>
        TestMode SelectedSet1Value { get; }
        /// <summary>
        /// Selected combo value2.
        /// </summary>
        TestMode SelectedSet2Value { get; }

        /// <summary>
        /// Event to notify the presenter to check if it's in a valid exit state.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Event to notify the presenter to check the test state to determine whether or not it's active.
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Event raised the by the view to tell the pluggable protocol that it can start itself.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event raised the by the view to tell the pluggable protocol that it can stop itself.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Event raised on the first view show event.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Event raised when the given view switches to another tab(view).
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Event raised to set a model in the presenter.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event raised to initialize the pluggable in the presenter.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Event raised to enable the test start button.
        /// </summary>
        event EventHandler<StartStatusArgs> StartButtonEnable;

    }
    #endregion
}
