using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.Kernel;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.CSSHelperComponent;
using C1.Win.C1FlexGrid;


namespace Torlalor.INSITE.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Each value is the id of a localized message, so the numbers must stay unique and match the
    /// resource table they are looked up in. The order of the members does not matter, only the
    /// values.
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// Title
        /// </summary>
        Title = 260,

        /// <summary>
        /// Sub title
        /// </summary>
        Subtitle = 261,

        /// <summary>
        /// Instructions
        /// </summary>
        Instructions = 262,

        /// <summary>
        /// Test not supported.
        /// </summary>
        TestNotSupported = 4,

        /// <summary>
        /// Heading text for the status area, passed to InitializeUI as statusHeader.
        /// </summary>
        StatusHeader = 269,

        /// <summary>
        /// Heading text for the monitor grid, passed to InitializeUI as monitorsHeader.
        /// </summary>
        MonitorsHeader = 272,

        InstructionsHeader = 270,

        /// <summary>
        /// Show/Hide button.
        /// </summary>
        ShowButton = 6,

        /// <summary>
        /// Grid column captions. These three go with the parameter, value and unit arguments of
        /// UpdateGridHeader.
        /// </summary>
        ParameterText = 273,
        ValueText = 274,
        UnitText = 275,

        /// <summary>
        /// The members numbered 3094 to 3098 are named by number only. Their ids 263 to 267 run in
        /// the same order, so a new entry here must not reuse an id in that range.
        /// </summary>
        MessageText3094 = 263,
        MessageText3095 = 264,
        MessageText3096 = 265,
        MessageText3097 = 266,
        MessageText3098 = 267,
        /// <summary>
        /// Message shown for TestState.InvalidArg.
        /// </summary>
        InvalidArg = 268,

        /// <summary>
        /// Heading for the area that holds the test mode options.
        /// </summary>
        InputsHeader = 271,

        /// <summary>
        /// The two test mode captions, intended as the ModesOptions list given to InitializeUI. The
        /// position of each caption in that list is the index that SetSelectedTestMode receives.
        /// </summary>
        TestMode1 = 276,

        TestMode2 = 277,

        /// <summary>
        /// Date, time, job id and tool fields, together with FileHeader, label the contents of the
        /// file named by GetExternalFileName. NA_Text fills a field that has no value.
        /// </summary>
        Date = 284,

        Time = 285,

        CSSJobID = 282,

        NA_Text = 283,
        FileHeader = 281,

        ToolVersion = 286,
        ToolTitle = 287,

        // Warning message callback
        WarningHeader = 31,
        /// <summary>
        /// Warning ids sit in the low range with WarningHeader. ReadOperationFailed here is a
        /// message id, which is separate from RunOperationEventError.ReadOperationFailed.
        /// </summary>
        WarningInvalidApplication = 35,
        ReadOperationFailed =36,
    }

    /// <summary>
    /// Interface for test view such as start button, stop button and test/Status messages Display in UI.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Callback for canExit.
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>
        /// Callback for calling Test active property.
        /// </summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// Method to handle the Start operation
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// Method to handle the Stop operation
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Method to handle the Load page 
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Method to handle the UnLoad page 
        /// </summary>
        event Action UnloadUIPage;

        /// <summary>
        ///  Method to setModel for view to access test model function 
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        ///  Callback for Initialize.
        /// </summary>
        event Action<string, IErrorDisplay, object> Initialize;

        /// <summary>
        /// Update Status area.
        /// </summary>
        /// <param name="status"></param>
        void UpdateStatusArea(String status);

        /// <summary>
        /// Initializes the UI with the headings and the test mode options.
        /// </summary>        
        /// <param name="statusHeader"></param>
        /// <param name="monitorsHeader"></param>
        /// <param name="ModesOptions"></param>
        void InitializeUI(String statusHeader, String monitorsHeader, List<string> ModesOptions);

        /// <summary>
        ///  Set Title
        /// </summary>
        /// <param name="title"></param>
        void SetTitle(string title);

        /// <summary>
        /// Set sub title
        /// </summary>
        /// <param name="subTitle"></param>
        void SetSubtitle(string subTitle);
        
        /// <summary>
        ///  Populates grid by setting display name of parameter and unit.
        /// </summary>
        /// <param name="row">Parameter row.</param>
        /// <param name="displayName">Parameter display name</param>
        /// <param name="unit">Unit.</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);
        
        /// <summary>
        ///  Populates grid by setting value of parameter.
        /// </summary>
        /// <param name="row">Parameter row.</param>
        /// <param name="value">Parameter value</param>
        void UpdateMonitorGridParameterValue(int row, string value);
        
        /// <summary>
        /// Sets the row count of monitor grid
        /// </summary>
        /// <param name="rowCount">Row count</param>
        void SetMonitorGridRowCount(int rowCount);
        
        /// <summary>
        ///  Updates grid header of parameter name along with value and corresponding unit.
        /// </summary>
        /// <param name="parameter">Parameter Name</param>
        /// <param name="value">Parameter value</param>
        /// <param name="unit">Unit.</param>
        void UpdateGridHeader(string parameter, string value, string unit);
    }

    /// <summary>
    ///  Interface for Test Presenter.
    /// </summary>
    public interface ITestPresenter
    {        
        /// <summary>
        /// Method to call start operation once the ETT load to UI.
        /// </summary>
        void StartTest();
        
        /// <summary>
        /// Method to call Stop operation once the ETT load to UI.
        /// </summary> 
        void StopTest();

        /// <summary>
        ///  Method that need to be called to initialize engine, test module, test model,test view, event handler once ETT is loaded.
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(String regKeyPath, Object errorDisplayValue, Object kernel);

        /// <summary>
        /// Method that need to be called to load UI page once ETT is loaded.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Set test model
        /// </summary>
        /// <param name="testModel"></param>
        void SetModel(ITestModel testModel);

        /// <summary>
        /// method that need to be called on UnLoad
        /// </summary>
        void Unload();
        
        /// <summary>
        /// Function to update selected test mode
        /// </summary>
        /// <param name="SelectedTestMode"></param>
        void GetTestMode(int SelectedTestMode);

        /// <summary>
        /// Function to enable start test button
        /// </summary>
        void EnableStartButton();

        /// <summary>
        /// Function to disable start test button
        /// </summary>
        void DisableStartButton();

    }
}
