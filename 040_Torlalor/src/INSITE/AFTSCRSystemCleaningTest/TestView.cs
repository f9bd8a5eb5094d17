namespace Torlalor.INSITE.AFTSCRSystemCleaningTest;

using C1.Win.C1FlexGrid;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;


/// <summary>
/// Implements the main view of the test page.
/// </summary>
[Guid("044EB50C-E6FA-48C2-B8E1-9917E6DE30A7")]
[ProgId("Torlalor.AFTSCRSystemCleaningTestView.1")]
[DesignerCategory("Form")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
public sealed partial class TestView : ECMTestPage, IHelpInformation, ECMTESTAPILib.IECMTestPageOperation2, ECMTESTAPILib.IECMTestPageOperation, ITestView
{
    /// <summary>
    /// Set neither in this file nor by any method shown here, so it stays null unless assigned
    /// elsewhere.
    /// </summary>
    private ITestPresenter presenter;

    private IErrorDisplay errorDisplayer;

    IContextSensitiveHelpProvider? helpProvider;

    /// <summary>
    /// Events the presenter subscribes to; the view methods shown here never raise them.
    /// </summary>
    public event Func<bool> CanExitRequested;
    public event Func<bool> TestActiveRequested;
    public event Action OnStartTest;
    public event Action OnStopTest;
    public event Action LoadUIPage;
    public event Action UnloadUIPage;
    public event Action<bool> enableStartButton;
    public event Action<ITestModel> SetModel;
    public event Action<string, IErrorDisplay, object> Initialize;

    Message3017Popup _frmPopup;
    /// <summary>
    /// Empty until Init runs; Init takes its own regKeyPath parameter and does not assign this
    /// field.
    /// </summary>
    string regKeyPath = "";
    ViewState button;
    private SupportedAft currentAFT;

    private IContainer components;
    private RichTextBox statusRichTextBox;
    private GroupBox statusGroupBox;
    private GroupBox monitorsGroupBox;
    private C1FlexGrid monitorGrid;
    private GroupBox aft2StatusGroupBox;
    private RichTextBox aft2StatusRichTextBox;
    private GroupBox aft1GroupBox;
    private C1FlexGrid aft1Grid;
    private GroupBox aft2GroupBox;
    private C1FlexGrid aft2Grid;
    private Label aftSelectionLabel;
    private ComboBox aftComboBox;

    #region ECM Page Members

    /// <summary>
    /// Indicates whether or not the test can exit. If the test cannot exit,
    /// the user will not have the option to exit the test.
    /// </summary>
    /// <param name="vbCanExit">A return value that indicates whether or not the
    /// test can exit. True if the test can exit, otherwise false.</param>
    void ECMTESTAPILib.IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
    {
        // The host reads this value to decide whether the user may exit; it is always true here,
        // so exiting is never blocked by this page.
        vbCanExit = true;
    }

    /// <summary>
    /// Indicates whether or not the test is active.
    /// </summary>
    /// <returns>True if the test is active, otherwise false.</returns>
    bool ECMTESTAPILib.IECMTestPageOperation2.IsTestActive() => true;

    /// <summary>
    /// Starts the test. This method could be called by INSITE or by another test.
    /// </summary>
    void ECMTESTAPILib.IECMTestPageOperation2.StartTest()
    {
    }

    /// <summary>
    /// Stops the test. This method could be called by INSITE or by another test.
    /// </summary>
    void ECMTESTAPILib.IECMTestPageOperation2.StopTest()
    {
    }

    #endregion ECM Page Members

    #region Help Members

    /// <summary>
    /// Gets the help file unique identifier (GUID).
    /// </summary>
    Guid IHelpInformation.GUID => new();
    #endregion Help Members

    /// <summary>
    /// Empty handler; loading the page performs no view setup here.
    /// </summary>
    private void TestView_Load(object o, EventArgs s)
    {
    }

    #region ITestView Members
    /// <summary>
    /// Empty; the header texts passed in are never applied to any control.
    /// </summary>
    public void InitializeUI(string statusHeader, string monitorsHeader, string aftertreatment1, string aftertreatment2)
    {
        
    }
    public void SetComboBox(List<string> data)
    {
       
    }

    public void PopulateMonitorGrid(int row, string displayName, string unit)
    {

    }
    public void PopulateAFT1MonitorGrid(int row, string displayName, string unit)
    {
      
    }
    public void PopulateAFT2MonitorGrid(int row, string displayName, string unit)
    {

    }

    public void UpdateMonitorGridParameterValue(int row, string value)
    {

    }
    public void UpdateAFT1GridParameterValue(int row, string value)
    {
       
    }
    public void UpdateAFT2GridParameterValue(int row, string value)
    {
       
    }
    public void SetTitle(string title)
    {
       
    }
    public void SetSubtitle(string subTitle)
    {
       
    }
    /// <summary>
    /// isTestDisable defaults to false, so two-argument callers leave the test enabled.
    /// </summary>
    public void UpdateStatusArea(string status, bool isAft1Stopped, bool isTestDisable = false)
    {
        
    }
    public void updateAft2Statusarea(string status)
    {
      
    }
    public void SetMonitorGridRowCount(int rowCount)
    {
       
    }
    public void SetMonitorGridHeader(string parameter, string value, string units)
    {
        
    }
    #endregion ITestView Members

    #region ECMTestPage Overrides
    protected override void SetHelper(object pUnkHelper)
    {

    }

    protected override void DisplayHelp()
    {

    }

    /// <summary>
    /// Empty; the registry key path passed by the host is ignored.
    /// </summary>
    protected override void Init(string regKeyPath)
    {
    }

    protected override void StartTest()
    {
        
    }

    protected override void StopTest()
    {
        
    }
    #endregion ECMTestPage Overrides

    protected override void UnLoad()
    {
        
    }
    private void OnLoadComboBox(object o, EventArgs s)
    {

    }
    public int GetSelectedIndexFromComboBox()
    {
        // Always returns 0, whatever the combo box holds, so callers always see the first entry as
        // selected.
        return 0;
    }
    /// <summary>
    /// Despite the name, the argument is an enabled flag; the body is empty, so the combo box state
    /// never changes.
    /// </summary>
    public void DisableComboBox(bool isEnabled)
    {
        
    }
    public void SetPopUpDialog(string title, string warningMessage, string timeRemaingLabel, string timeRemaingTextValue)
    {
       
    }
    public void EnableAft2Grid(bool value)
    {
       
    }
    public void EnableAft1Grid(bool value)
    {
     
    }
    public void CloseWarningPopUpDialog()
    {
        
    }

    public void setDropDown(SupportedAft aft)
    {
       
    }

    /// <summary>
    /// Nothing is released here and base.Dispose is not called, so the components container and the
    /// controls it holds are not disposed through this override.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
    }
}
