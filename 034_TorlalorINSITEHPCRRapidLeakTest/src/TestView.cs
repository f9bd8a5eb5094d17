using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HPCRRapidLeakTest;

/// <summary>
/// The test's page: title, status area and monitor grid (name, value, units); the shell starts
/// and stops the test through the page's test operations. The page hands every shell call and
/// request to its presenter through the view's events.
/// </summary>
[Guid("2AC40924-232D-422F-9EEA-BB8DFA304503")]
[ComVisible(true)]
[ProgId("Torlalor.HPCRRapidLeakTestView.1")]
[ClassInterface(ClassInterfaceType.None)]
[System.ComponentModel.DesignerCategory("Form")]
public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
{
	/// <summary>
	/// The presenter joining this page and the model; it listens to the page's events.
	/// </summary>
	private readonly ITestPresenter presenter;

	/// <summary>
	/// Has to be public for COM register to work.
	/// </summary>
	public TestView()
	{
		InitializeComponent();
		presenter = new TestPresenter(this);
	}

	public event EventHandler<FuncArgs> CanExitRequested;

	public event EventHandler<FuncArgs> TestActiveRequested;

	public event EventHandler OnStartTest;

	public event EventHandler OnStopTest;

	public event EventHandler LoadUIPage;

	public event EventHandler UnloadUIPage;

	public event EventHandler<SetModelArgs> SetModel;

	public event EventHandler<InitArgs> Initialize;

	/// <summary>
	/// The helper is the test's model; it goes to the presenter.
	/// </summary>
	protected override void SetHelper(object pUnkHelper)
	{
		SetModel?.Invoke(this, new SetModelArgs(GetDocument<ITestModel>(pUnkHelper)));
	}

	protected override void Init(string regKeyPath)
	{
		Initialize?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
	}

	protected override void UnLoad()
	{
		UnloadUIPage?.Invoke(this, EventArgs.Empty);
	}

	protected override void StartTest()
	{
		OnStartTest?.Invoke(this, EventArgs.Empty);
	}

	protected override void StopTest()
	{
		OnStopTest?.Invoke(this, EventArgs.Empty);
	}

	void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
	{
		FuncArgs args = new FuncArgs { RequestStatus = true };
		CanExitRequested?.Invoke(this, args);
		vbCanExit = args.RequestStatus;
	}

	bool IECMTestPageOperation2.IsTestActive()
	{
		FuncArgs args = new FuncArgs();
		TestActiveRequested?.Invoke(this, args);
		return args.RequestStatus;
	}

	void IECMTestPageOperation2.StartTest()
	{
		StartTest();
	}

	void IECMTestPageOperation2.StopTest()
	{
		StopTest();
	}

	/// <summary>
	/// Shows the status; the model reports from its monitors' thread as well.
	/// </summary>
	public void UpdateStatusArea(string status)
	{
		if (InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
			return;
		}

		rtbStatus.Text = status;
	}

	public void InitializeUI(string statusHeader, string monitorsHeader)
	{
		gbxStatus.Text = statusHeader;
		gbxMonitors.Text = monitorsHeader;
	}

	public void SetTitle(string title)
	{
		Text = title;
		lblTitle.Text = title;
	}

	public void SetSubtitle(string subTitle)
	{
		lblSubtitle.Text = subTitle;
	}

	public void UpdateGridHeader(string parameter, string value, string unit)
	{
		gridMonitors[0, TestConstants.NameColumnIndex] = parameter;
		gridMonitors[0, TestConstants.ValueColumnIndex] = value;
		gridMonitors[0, TestConstants.UnitsColumnIndex] = unit;
	}

	public void SetMonitorGridRowCount(int rowCount)
	{
		gridMonitors.Rows.Count = TestConstants.RoWOfMonitorParamater1 + rowCount;
	}

	public void PopulateMonitorGrid(int row, string displayName, string unit)
	{
		gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
		gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
	}

	public void UpdateMonitorGridParameterValue(int row, string value)
	{
		if (InvokeRequired)
		{
			BeginInvoke((MethodInvoker)delegate { UpdateMonitorGridParameterValue(row, value); });
			return;
		}

		gridMonitors[row, TestConstants.ValueColumnIndex] = value;
	}

	private void TestView_Load(object sender, EventArgs e)
	{
		LoadUIPage?.Invoke(this, EventArgs.Empty);
	}
}
