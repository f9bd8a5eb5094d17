using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// A list of message IDs intended for use with the Messages class.
    /// </summary>
    /// <remarks>
    /// This is a partial list of message IDs; the App has to add IDs to this
    /// list in order to retrieve messages keyed on a particular ID.
    /// </remarks>
    ///
    internal enum MessageIDs
    {
        Title = 641,
        Subtitle = 642,
        Instructions = 643,
        /// <summary>
        /// TestNotSupported and StatusHeader (the next member) share the value 4. Enum.GetName and
        /// ToString on 4 may return either name, and a switch with both as case labels will not
        /// compile because the labels duplicate. Compare by value, not by name, when looking up
        /// messages.
        /// </summary>
        TestNotSupported = 4,

        //Headers
        StatusHeader = 4, // Reuse MID - Occurred
        MonitorsHeader = 421,
        InstructionsHeader = 5,

        ShowButton = 6,

        //Monitor Parameters
        ParameterText = 210, // Reuse MID - Out-of-Range DTCs
        /// <summary>
        /// An id shared with another message, so its text is not specific to this column header.
        /// </summary>
        ValueText = 211, //  Reuse MID - Last Clear
        UnitText = 212,

        //Display Messages

        Active = 644,
        Inactive = 645,
        EngineSpeedDetected = 646,
        TestOperationInitiated = 647,
        /// <summary>
        /// The ids run from 644 to 654 but not in declaration order. Each id must stay paired with
        /// its status name, not with its position in the list.
        /// </summary>
        NOxSensorHeaterFailure = 650,
        NOxSensorFMIFailure = 652,
        NOxSensorNoCommunication = 648,
        NOxSensorOutOfRange = 649,
        NOxSensorAccuracyFailure = 654,
        NOxSensorStabilityFailure = 651,
        NOxSensorTestPass = 653,
        /// <summary>
        /// An id shared with another message, so changing its text here also changes it wherever
        /// that id is used.
        /// </summary>
        WarningHeader = 31,   //Reuse MID  Warning                                                    
        StopTest = 34,   //Reuse MID  Stop the test and start a new test

        //Operation MIDs
        CSSJobId = 1746,
        Date = 1747,
        Time = 1748,
        NA_Text = 1751,

        //Operation Controls MIDs
        Data1 = 615,
        Data2 = 616,
        TableName = 617,

        //Error Messages
        WarningInvalidApplication = 35,
        ReadOperationFailed = 36,

        CalibrationIssue = 315,

        PrecautionMsg = 655,

        ToolVersion = 1932,

        //Application Resources
        ToolTitle = 500,
    };

    /// <summary>
    /// This enumeration TestState is used for important states during NOxSensor operational process
    /// They are based on error notifications from Server
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize is 0, so it is default(TestState). A model whose CurrentTestState was never
        /// assigned reports Initialize.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState
    }

    /// <summary>
    /// StartOperationFailed is 0 and therefore the default value. An uninitialized
    /// RunOperationEventError reads as a start failure, not as "no error".
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Operation Failed - Start Operation
        /// </summary>
        StartOperationFailed,
        /// <summary>
        /// Operation Failed - Read Operation
        /// </summary>
        ReadOperationFailed
    };

    /// <summary>
    /// Error Code is based on Interop error
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Zero makes None the default(TestError), so an unset error field reads as no error.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        /// <summary>
        /// No explicit value, so this member is 48001, one above the member before it. Inserting a
        /// member between the two, or renumbering FailedToReadParameterData, silently changes this
        /// code.
        /// </summary>
        FailedToReadTestStatusEnum,
        /// <summary>
        /// An explicit value that is not part of the 48000 run. Keep it as is so it still matches
        /// the numeric code it is compared with.
        /// </summary>
        StopOperationFailed = 15047
    };

    /// <summary>
    /// This enumeration TestStatus is used to depict the NOxSensor Test status
    /// Meanings for the NOxSensor Test status are as follows
    /// 1 = Active
    /// 0 = Inactive
    /// 3 = Engine Speed Detected
    /// 99 = Test Operation Initiated
    /// 5 = NOx Sensor Heater FAIL
    /// 8 = NOx Sensor FMI FAIL
    /// 2 = NOx Sensor No Communication
    /// 4 = NOx Sensor Out-of-Range
    /// 7 = NOx Sensor Accuracy FAIL
    /// 6 = NOx Sensor Stability FAIL
    /// 9 = NOx Sensor Test PASS
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// The numbers follow the raw status codes, not declaration order. Do not sort the members
        /// or let the compiler assign values, because each literal must stay equal to its code.
        /// </summary>
        Active = 1,

        /// <summary>
        /// Inactive is 0, so default(TestStatus) reads as Inactive, not Unknown.
        /// </summary>
        Inactive = 0,

        EngineSpeedDetected = 3,

        /// <summary>
        /// 99 breaks the 0 to 9 run. Range checks such as "value &lt;= 9" would wrongly reject it.
        /// </summary>
        TestOperationInitiated = 99,

        NOxSensorHeaterFailure = 5,

        NOxSensorFMIFailure = 8,

        NOxSensorNoCommunication = 2,

        NOxSensorOutOfRange = 4,

        NOxSensorAccuracyFailure = 7,

        NOxSensorStabilityFailure = 6,

        NOxSensorTestPass = 9,

        /// <summary>
        /// Unknown is not among the codes listed in the summary above. Casting any other integer to
        /// TestStatus still succeeds and gives a value that is not defined in this enum, and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        Unknown = 255
    }

    /// <summary>
    /// Arguments Enum for 'OperationInput' Array parameter in Run Start and Stop Operation
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// These values are used as indexes into the 'OperationInput' array. Renumbering them
        /// shifts which slot the start and stop arguments land in.
        /// </summary>
        Start = 0,
        Stop = 1
    }

    /// <summary>
    /// Represents the view interface for  the NOx Sensor Test component.
    /// This interface is used for states transition, as well as various user forms actions.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Occurs when [test active requested].
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Occurs when user request Start test.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Occurs when the user request Stop.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Occurs when the user navigates to the page. 
        /// The presenter needs to handle this event to carry out initialization tasks.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Occurs when unloading UI Page.
        /// The presenter needs to handle this event to carry out De-initialization tasks before unloading UI Page.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Wrapper event to pass the model when updated to presenter.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Occurs during initialization which contains the Kernel, Registry, and Errors objects for UI updates.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        ///<summary>
        /// Use this method for updating the status area when a status label and status
        /// has to be displayed. 
        ///</summary>
        ///<param name="status">
        /// status which has to be updated in the view area
        ///</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// This method initializes the view items for the given status header and monitors header. 
        /// </summary>
        /// <param name="statusHeader">status header to be displayed in the status panel</param>
        /// <param name="monitorsHeader">monitors header to be displayed in the monitors panel</param> 
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Updates the page title
        /// </summary>
        /// <param name="title">Title to be updated</param>
        void SetTitle(string title);

        /// <summary>
        /// Updates the subtitle
        /// </summary>
        /// <param name="subTitle">subtitle to be updated</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Populates the monitors panel grid with the monitors to be displayed
        /// </summary>
        /// <param name="row">row number</param>
        /// <param name="displayName">parameter name to be displayed</param>
        /// <param name="unit">unit of parameter to be displayed</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates the monitor parameter value grid panel with parameter values
        /// </summary>
        /// <param name="row">row number</param>
        /// <param name="value">parameter value to be displayed</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Method for updating the information message frame with a info message when the page is loaded
        /// </summary>
        /// <param name="InformationMsgContent">Information message to be displayed</param>
        /// <param name="InformationMsgTitle">Information message title to be displayed</param>
        /// <returns>DialogResult</returns>
        DialogResult DisplayInformationMessage(string InformationMsgContent, string InformationMsgTitle);

        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);

        /// <summary>
        /// This event is used to check whether the page can be exited. 
        /// The view initiates this event whenever a page transfer or an 
        /// application closure is about to happen.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Occurs when the user asks to save the result summary to a file of his choice.
        /// </summary>
        event EventHandler<System.EventArgs> SaveClicked;

        /// <summary>
        /// Occurs when the user (or the host) asks to print the result summary.
        /// </summary>
        event EventHandler<System.EventArgs> PrintClicked;

        /// <summary>
        /// Occurs when the user (or the host) asks for a print preview of the result summary.
        /// </summary>
        event EventHandler<System.EventArgs> PrintPreviewClicked;

        /// <summary>
        /// Sets the number of rows of the results grid (its header row included).
        /// </summary>
        void SetResultsGridRowCount(int rowCount);

        /// <summary>
        /// Shows a result of the test in the results grid.
        /// </summary>
        void PopulateResultsGrid(int row, string displayName, string value, string unit);

        /// <summary>
        /// Asks the user where to save the result summary, suggesting the given file name.
        /// </summary>
        /// <returns>The chosen path; null or empty when the user cancelled.</returns>
        string SaveReportPath(string fileName);

        /// <summary>
        /// Saves the result summary, its header, results and test record, to the chosen file.
        /// </summary>
        void ReportOnSave(string filePath, StringBuilder header, StringBuilder installVerification, StringBuilder testRecord);

        /// <summary>
        /// Writes the automatic result summary report to the given file.
        /// </summary>
        void SaveAutoReport(string filePath, StringBuilder report);

        /// <summary>
        /// Shows the result summary in a print preview, from which it can be printed.
        /// </summary>
        void PrintPreviewReport(StringBuilder header, StringBuilder installVerification, StringBuilder testRecord);
    }

    /// <summary>
    /// Represents the model interface for NOx Sensor Test component.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Gets the list of supported output parameters.
        /// </summary>
        List<string> SupportedOutputParametersList { get; }

        /// <summary>
        /// Gets or sets current TestState.
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Gets or sets super set results for all monitors
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// InternalReadLogArray method reads out array value
        /// </summary>
        /// <param name="parameterID">paramameter ID in string format</param>
        IArray InternalReadLogArray(string parameterID);

        /// <summary>
        /// This method checks the connection
        /// </summary>
        bool CheckConnection();
        
        /// <summary>
        /// This event is raised when status is updated
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// This event is raised when an error occurs while checking the connection
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// This event is raised when an error occurs while running an operation
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        
        /// <summary>
        /// This event is raised when parameter are updated with value
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// This event is raised when test is stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// This method gets Parameter ID.
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Get parameters to be shown on Test monitor
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// This method Sets output parameters.
        /// </summary>
        void SetOutputParameters();
       
        /// <summary>
        /// This method invokes start command.
        /// </summary>
        TestState StartTest();
        
        /// <summary>
        /// This method invokes stop command.
        /// </summary>
        TestState StopTest();
       
        /// <summary>
        /// This method Adds parameters to monitor.
        /// </summary>
        void AddParametersToMonitor();
       
        /// <summary>
        /// This method Gets displayed value.
        /// </summary>
        /// <param name="tokenId">Token Id</param>
        string GetDisplayValue(string tokenId);
       
        /// <summary>
        /// This method Checks test status.
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Process TIS call
        /// </summary>
        /// <param name="TISId">TIS Id</param>
        bool IsTISEnabled(int TISId);

        /// <summary>
        /// Gets the details of the engine the test runs on, read from the ECM, for the result
        /// summary report.
        /// </summary>
        StidevInformation StidevInformationValues { get; }
    }

    // ITestPresenter, the presenter's contract, is built once: in ITestPresenter.cs (the same members,
    // beside the arguments of the view's events); its repeat that stood here is removed.
}
