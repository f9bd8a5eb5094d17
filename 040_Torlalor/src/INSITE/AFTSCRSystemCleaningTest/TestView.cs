namespace Torlalor.INSITE.AFTSCRSystemCleaningTest;

using C1.Win.C1FlexGrid;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;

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
    /// Made in SetHelper, with the helper as its model.
    /// </summary>
    private ITestPresenter presenter;

    private ITestModel model;

    private List<string> aftNames = new List<string>();

    private bool isTestRunning;

    private IErrorDisplay errorDisplayer;

    IContextSensitiveHelpProvider? helpProvider;

    /// <summary>
    /// Events the presenter subscribes to (SetHelper joins them).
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
    /// Empty until Init runs.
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

    public TestView()
    {
        InitializeComponent();
    }

    #region ECM Page Members

    /// <summary>
    /// Indicates whether or not the test can exit. If the test cannot exit,
    /// the user will not have the option to exit the test.
    /// </summary>
    /// <param name="vbCanExit">A return value that indicates whether or not the
    /// test can exit. True if the test can exit, otherwise false.</param>
    void ECMTESTAPILib.IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
    {
        // The page may be left while no test runs, unless a handler says otherwise.
        vbCanExit = CanExitRequested != null ? CanExitRequested() : !IsTestRunning;
    }

    /// <summary>
    /// Indicates whether or not the test is active.
    /// </summary>
    /// <returns>True if the test is active, otherwise false.</returns>
    bool ECMTESTAPILib.IECMTestPageOperation2.IsTestActive() => TestActiveRequested != null ? TestActiveRequested() : IsTestRunning;

    /// <summary>
    /// Starts the test. This method could be called by INSITE or by another test.
    /// </summary>
    void ECMTESTAPILib.IECMTestPageOperation2.StartTest()
    {
        StartTest();
    }

    /// <summary>
    /// Stops the test. This method could be called by INSITE or by another test.
    /// </summary>
    void ECMTESTAPILib.IECMTestPageOperation2.StopTest()
    {
        StopTest();
    }

    #endregion ECM Page Members

    #region Help Members

    /// <summary>
    /// Gets the help file unique identifier (GUID), the test's fixed package id.
    /// </summary>
    Guid IHelpInformation.GUID => new("5D0B6E3A-8F41-4C2E-A7D9-1E6C3B2F4A80");
    #endregion Help Members

    /// <summary>
    /// Once the page is shown, the first aftertreatment offered is chosen.
    /// </summary>
    private void TestView_Load(object o, EventArgs s)
    {
        if (aftComboBox.Items.Count > 0 && aftComboBox.SelectedIndex < 0)
        {
            aftComboBox.SelectedIndex = 0;
        }
    }

    #region ITestView Members
    /// <summary>
    /// The status areas are headed by the aftertreatment they show; the grids by theirs.
    /// </summary>
    public void InitializeUI(string statusHeader, string monitorsHeader, string aftertreatment1, string aftertreatment2)
    {
        statusGroupBox.Text = aftertreatment1 + " - " + statusHeader;
        aft2StatusGroupBox.Text = aftertreatment2 + " - " + statusHeader;
        monitorsGroupBox.Text = monitorsHeader;
        aft1GroupBox.Text = aftertreatment1;
        aft2GroupBox.Text = aftertreatment2;
        btnStart.Text = "Start";
        btnStop.Text = "Stop";
    }

    /// <summary>
    /// The names of the choices, in the order of TestConstants (aftertreatment 1, 2, both).
    /// </summary>
    public void SetComboBox(List<string> data)
    {
        aftNames = data;
        if (data.Count > TestConstants.Both)
        {
            aftSelectionLabel.Text = data[TestConstants.Aftertreatment1] + " / " + data[TestConstants.Aftertreatment2];
        }
    }

    public void PopulateMonitorGrid(int row, string displayName, string unit)
    {
        SetRow(monitorGrid, row, displayName, unit);
    }
    public void PopulateAFT1MonitorGrid(int row, string displayName, string unit)
    {
        SetRow(aft1Grid, row, displayName, unit);
    }
    public void PopulateAFT2MonitorGrid(int row, string displayName, string unit)
    {
        SetRow(aft2Grid, row, displayName, unit);
    }

    public void UpdateMonitorGridParameterValue(int row, string value)
    {
        SetCell(monitorGrid, row, TestConstants.ValueColumnIndex, value);
    }
    public void UpdateAFT1GridParameterValue(int row, string value)
    {
        SetCell(aft1Grid, row, TestConstants.ValueColumnIndex, value);
    }
    public void UpdateAFT2GridParameterValue(int row, string value)
    {
        SetCell(aft2Grid, row, TestConstants.ValueColumnIndex, value);
    }
    public void SetTitle(string title)
    {
        Text = title;
        titleLabel.Text = title;
    }
    public void SetSubtitle(string subTitle)
    {
        subtitleLabel.Text = subTitle;
    }
    /// <summary>
    /// isTestDisable defaults to false, so two-argument callers leave the test enabled.
    /// </summary>
    public void UpdateStatusArea(string status, bool isAft1Stopped, bool isTestDisable = false)
    {
        if (isAft1Stopped)
        {
            updateAft2Statusarea(status);
        }
        else
        {
            statusRichTextBox.Text = status;
        }
        UpdateStartRemainingTime();
        if (isTestDisable)
        {
            EnableStartButton(false);
        }
    }
    public void updateAft2Statusarea(string status)
    {
        aft2StatusRichTextBox.Text = status;
    }
    public void SetMonitorGridRowCount(int rowCount)
    {
        monitorGrid.Rows.Count = rowCount;
    }
    public void SetMonitorGridHeader(string parameter, string value, string units)
    {
        foreach (C1FlexGrid grid in new[] { monitorGrid, aft1Grid, aft2Grid })
        {
            SetRow(grid, 0, parameter, units);
            grid[0, TestConstants.ValueColumnIndex] = value;
        }
    }
    #endregion ITestView Members

    #region ECMTestPage Overrides
    /// <summary>
    /// The helper is the test's model: the presenter is made and joined to the page's events,
    /// and given the model.
    /// </summary>
    protected override void SetHelper(object pUnkHelper)
    {
        model = GetDocument<ITestModel>(pUnkHelper);
        presenter = new TestPresenter(this);
        SetModel += presenter.SetModel;
        Initialize += presenter.Init;
        LoadUIPage += presenter.LoadUIPage;
        UnloadUIPage += presenter.Unload;
        OnStartTest += presenter.StartTest;
        OnStopTest += presenter.StopTest;
        enableStartButton += presenter.enableStartButton;
        SetModel?.Invoke(model);
        helpProvider = Shell as IContextSensitiveHelpProvider;
    }

    protected override void DisplayHelp()
    {
        helpProvider?.ShowHelp(this);
    }

    /// <summary>
    /// The presenter gets the error display and the kernel with the test's connection, then
    /// loads the page.
    /// </summary>
    protected override void Init(string regKeyPath)
    {
        this.regKeyPath = regKeyPath;
        errorDisplayer = errorDisplay;
        ECMPropertyPageHelper helper = Helper as ECMPropertyPageHelper;
        Initialize?.Invoke(regKeyPath, errorDisplayer, new ApplicationKernel(Kernel as Torlalor.INSITE.Kernel.ECMServicesAPI.IECMServices, helper == null ? 0 : helper.ConnectionId));
        LoadUIPage?.Invoke();
    }

    protected override void StartTest()
    {
        OnStartTest?.Invoke();
    }

    protected override void StopTest()
    {
        OnStopTest?.Invoke();
    }
    #endregion ECMTestPage Overrides

    protected override void UnLoad()
    {
        UnloadUIPage?.Invoke();
        CloseWarningPopUpDialog();
    }
    /// <summary>
    /// A chosen aftertreatment lets the test start, unless one runs.
    /// </summary>
    private void OnLoadComboBox(object o, EventArgs s)
    {
        if (!IsTestRunning && aftComboBox.SelectedIndex >= 0)
        {
            enableStartButton?.Invoke(true);
        }
    }
    /// <summary>
    /// The chosen aftertreatment as TestConstants numbers it (1, 2 or both), whichever of them the
    /// box offers; -1 when none is chosen.
    /// </summary>
    public int GetSelectedIndexFromComboBox()
    {
        return aftComboBox.SelectedItem == null ? -1 : aftNames.IndexOf((string)aftComboBox.SelectedItem);
    }
    /// <summary>
    /// The argument is an enabled flag: true lets the aftertreatment be chosen (and, with one
    /// chosen, the test start).
    /// </summary>
    public void DisableComboBox(bool isEnabled)
    {
        aftComboBox.Enabled = isEnabled;
        OnLoadComboBox(aftComboBox, EventArgs.Empty);
    }
    public void SetPopUpDialog(string title, string warningMessage, string timeRemaingLabel, string timeRemaingTextValue)
    {
        CloseWarningPopUpDialog();
        _frmPopup = new Message3017Popup(title, warningMessage, timeRemaingLabel, timeRemaingTextValue);
        _frmPopup.Show(this);
    }
    public void EnableAft2Grid(bool value)
    {
        aft2GroupBox.Visible = value;
        aft2StatusGroupBox.Visible = value;
    }
    public void EnableAft1Grid(bool value)
    {
        aft1GroupBox.Visible = value;
    }
    public void CloseWarningPopUpDialog()
    {
        if (_frmPopup != null)
        {
            _frmPopup.Close();
            _frmPopup = null;
        }
    }

    /// <summary>
    /// Offers the aftertreatments the device supports: one of them, or either and both.
    /// </summary>
    public void setDropDown(SupportedAft aft)
    {
        currentAFT = aft;
        aftComboBox.Items.Clear();
        for (int index = 0; index < aftNames.Count; index++)
        {
            if ((aft == SupportedAft.both) || (aft == SupportedAft.Aft1 && index == TestConstants.Aftertreatment1) || (aft == SupportedAft.Aft2 && index == TestConstants.Aftertreatment2))
            {
                aftComboBox.Items.Add(aftNames[index]);
            }
        }
    }

    public void EnableStartButton(bool value)
    {
        btnStart.Enabled = value;
    }

    public bool StartBtnEnabled
    {
        get { return btnStart.Enabled; }
        set { btnStart.Enabled = value; }
    }

    public bool IsStopAFTVisible
    {
        get { return btnStop.Enabled; }
        set { btnStop.Enabled = value; }
    }

    public bool IsTestRunning
    {
        get { return isTestRunning; }
        set
        {
            isTestRunning = value;
            button = value ? ViewState.Running : ViewState.Stopped;
        }
    }

    public string StatusStripText
    {
        get { return statusStripLabel.Text; }
        set { statusStripLabel.Text = value; }
    }

    public void SetValue(string parameterId, string value)
    {
        SetValue(null, parameterId, value);
    }

    /// <summary>
    /// The row of a common monitor is in the monitor grid, that of an aftertreatment's monitor in
    /// the grid of the aftertreatment under test.
    /// </summary>
    public void SetValue(string displayName, string parameterId, string value)
    {
        int row = model.SupportedMonitorParametersList.IndexOf(parameterId) + 1;
        C1FlexGrid grid = monitorGrid;
        if (row == 0)
        {
            row = model.AFT1ParameterList.IndexOf(parameterId) + 1;
            grid = model.IsAFT1Stopped ? aft2Grid : aft1Grid;
        }
        if (row == 0)
        {
            return;
        }
        if (displayName != null)
        {
            SetCell(grid, row, TestConstants.NameColumnIndex, displayName);
        }
        SetCell(grid, row, TestConstants.ValueColumnIndex, value);
    }

    public void SetIntakeValue(bool isAft1Stopped, string parameterId, string value)
    {
        int row = model.AFT1ParameterList.IndexOf(parameterId) + 1;
        if (row == 0)
        {
            SetValue(parameterId, value);
        }
        else
        {
            SetCell(isAft1Stopped ? aft2Grid : aft1Grid, row, TestConstants.ValueColumnIndex, value);
        }
    }

    /// <summary>
    /// The time remaining (never below zero) in the status area and the warning.
    /// </summary>
    public void UpdateStartRemainingTime()
    {
        string remaining = TimeSpan.FromSeconds(Math.Max(0, model.StartRemainingTime)).ToString();
        timeRemainingLabel.Text = remaining;
        if (_frmPopup != null)
        {
            _frmPopup.TimeRemaining = remaining;
        }
    }

    public void ClearMonitorGrid()
    {
        foreach (C1FlexGrid grid in new[] { monitorGrid, aft1Grid, aft2Grid })
        {
            for (int row = 1; row < grid.Rows.Count; row++)
            {
                grid[row, TestConstants.ValueColumnIndex] = null;
            }
        }
    }

    public bool IsIntakeRequired { get; set; }

    public bool IsCummulativeHCRequired { get; set; }

    public bool IsElapsedTimeRequired { get; set; }

    public bool IsSCRRequired { get; set; }

    public bool IsTemperatureVisible { get; set; }

    public bool IsSCRParamUploaded { get; set; }

    public bool IsOutputPageUploaded { get; set; }

    private static void SetRow(C1FlexGrid grid, int row, string displayName, string unit)
    {
        SetCell(grid, row, TestConstants.NameColumnIndex, displayName);
        SetCell(grid, row, TestConstants.UnitsColumnIndex, unit);
    }

    private static void SetCell(C1FlexGrid grid, int row, int col, string value)
    {
        if (grid.Rows.Count <= row)
        {
            grid.Rows.Count = row + 1;
        }
        grid[row, col] = value;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
