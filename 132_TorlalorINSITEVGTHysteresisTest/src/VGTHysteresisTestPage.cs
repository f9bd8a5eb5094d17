using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.MessageLogger;

using Torlalor.INSITE.VGTHysteresisTest.Helper;

using ECMSERVICESAPILib;
using ECMTESTAPILib;

namespace Torlalor.INSITE.VGTHysteresisTest
{
#region Object Dictionary Declarations

public static class VGTHysteresisTestTokens
{
	/// <summary>
	/// Parameter ids kept as decimal strings, while StartStop and runVGTHysteresisTest below are
	/// integers; keep each in the form its caller expects.
	/// </summary>
	public const string VGTHysteresisTestEnable = "16824378";
	public const string VGTHysteresisTestStatus = "16824380";
    public const Int32  StartStop               = 16788037;
    public const Int32  runVGTHysteresisTest    = 75;
}

#endregion

#region Constant Declarations

public static class VGTHysteresisTestConstants
{
	/// <summary>
	/// Polling rate 0 with an update rate of 1000, so monitored values are reported about once per
	/// second.
	/// </summary>
	public const Int32 MonitorPollingRate = 0;
	public const Int32 MonitorUpdateRate = 1000;
	/// <summary>
	/// Value read back from the enable parameter that means the test may run; any other value
	/// counts as not enabled.
	/// </summary>
	public const Int32 TestIsEnabled = 1;
	public const Int32 OperationSuccess = 0;
	/// <summary>
	/// 0xFFFD is 65533, the code returned when an operation is asked for in a state that does not
	/// allow it.
	/// </summary>
	public const Int32 InvalidApplicationState = 0xFFFD;
}

#endregion

#region Class Definition

/// <summary>
/// This class is the ECMTestPage class for the VGTHysteresisTest Test Page. All
/// interactions and updates of the VGTHysteresisTest Test Page from the System will
/// be stored here.
/// </summary>
[ComVisible(true)]
[Guid("7ECD3F8B-B6E8-4978-BF36-5BF87D61ACBB")]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("Torlalor.VGTHysteresisTestPage")]
[System.ComponentModel.DesignerCategory("Form")]
public sealed partial class VGTHysteresisTestPage : ECMTestPage, IHelpInformation, IECMTestPageOperation2, IECMTestPageOperation
{
	private VGTHysteresisTestLogic _Logic;
	private ILocalizedStringProvider _StringProvider;
	private IErrorDisplay _pIErrorDisplay;
	private IEventPublisher _pIEventPublisher;
	private TestState _testStatus;
	private bool _isTestEnabled;
	private IContextSensitiveHelpProvider m_pIHelpHelper;

	#region IHelpInformation Members

	/// <summary>
	/// GUID for this test page
	/// </summary>
	Guid IHelpInformation.GUID
	{
		// Returns a new, all-zero Guid on every call, not the Guid in the class attribute.
		get { return new System.Guid(); }
	}

	#endregion

	#region Delegates
	#endregion

	#region Designer Events
	#endregion

	#region Class Constructors

	/// <summary>
	/// Default Constructor
	/// </summary>
    public VGTHysteresisTestPage()
        : base()
	{
        // This call is required by the Windows Form Designer.
		InitializeComponent();
	}

	#endregion

	#region Interface Methods

	#region IECMTestPageOperation2

	/// <summary>
    /// CanExitTest
    /// </summary>
    void IECMTestPageOperation2.CanExitTest(out Boolean vbCanExit)
    {
        // Exit is always allowed, whatever state the test is in.
        vbCanExit = true;
    }

    /// <summary>
    /// IsTestActive
    /// </summary>
    Boolean IECMTestPageOperation2.IsTestActive()
    {
        return _testStatus == TestState.TEST_STATE_RUNNING;
    }

    /// <summary>
    /// StartTest
    /// </summary>
    void IECMTestPageOperation2.StartTest()
    {
        StartTest();
    }

    /// <summary>
    /// StopTest
    /// </summary>
    void IECMTestPageOperation2.StopTest()
    {
        StopTest();
    }

	#endregion

	#endregion

    #region IHelpInformation Members

    /// <summary>
    /// SetHelper
    /// </summary>
    /// <param name="pUnkHelper"></param>
    protected override void SetHelper(Object pUnkHelper)
    {
        this.m_pIUnknownHelper = pUnkHelper;

        // Every helper interface is cast from the same host object; a failing cast throws
        // InvalidCastException, so the host object must implement all of them.
        this.m_pIHelpHelper = (IContextSensitiveHelpProvider)m_pIUnknownHelper;
        this.m_pILocalizedStringProvider = (ILocalizedStringProvider)m_pIUnknownHelper;

		this.m_pIErrorMessageHelper = (IErrorDisplay)m_pIUnknownHelper;
		this.m_pIRadarBusHelper = (IRadarBus)m_pIUnknownHelper;
		this.m_pIComponentInformation = (IComponentInformation)m_pIUnknownHelper;
		this.m_pIDataRecorder = (IDataRecorder)m_pIUnknownHelper;
		this.m_pIEcmInformation = (IEcmInformation)m_pIUnknownHelper;
		this.m_pIEventPublisher = (IEventPublisher)m_pIUnknownHelper;
		this.m_pIMessageLogger = (IMessageLogger)m_pIUnknownHelper;
		this.m_pIProtocolSpecificInformation = (IProtocolSpecificInformation)m_pIUnknownHelper;
		this.m_pIErrorManager = (IErrorManager)m_pIUnknownHelper;
		this.m_pIMonitorManager = (IMonitorManager)m_pIUnknownHelper;
    }

    /// <summary>
    /// DisplayHelp
    /// </summary>
    /// <remarks>Only required if displaying contextual help for the page.</remarks>
    protected override void DisplayHelp()
    {
        // The help provider is only set by SetHelper; before that call no help is shown.
        if (m_pIHelpHelper != null)
        {
            ((IHelpInformation)this).SetTopicID(m_pIHelpHelper.TopicId);
            ((IHelpInformation)this).DisplayContextHelp();
        }
    }
    #endregion

    #region ECMTestPage Methods

	/// <summary>
	/// Init
	/// </summary>
	/// <param name="regKeyPath"></param>
	protected override void Init(String regKeyPath)
	{
        // The base Init runs first because _pageControls, used just below, has to be ready before
        // the logic and services are taken from it.
        base.Init(regKeyPath);

	    this.CenterToParent();			

		// The logic is created before any of its events are subscribed, so every handler below
		// attaches to this instance.
		_Logic = new VGTHysteresisTestLogic(this, _pageControls);

		_StringProvider = _pageControls.Get<ILocalizedStringProvider>();
		_pIErrorDisplay = _pageControls.Get<IErrorDisplay>();
		_pIEventPublisher = _pageControls.Get<IEventPublisher>();

		// The page starts stopped and not enabled until the logic reports otherwise.
		_isTestEnabled = false;
		_testStatus = TestState.TEST_STATE_STOPPED;

		_Logic.LogicFailed += HandleLogicFailure;

        // Closing the form is sent through OnSystemRequestExit so the host is told the page is
        // exiting.
        this.FormClosing += ClosePageEvent;
        _Logic.ErrorOccurred += HandleErrorOccurredEvent;
        _Logic.TestStatusUpdated += HandleStatusUpdatedEvent;
        _pIEventPublisher.Subscribe(this, EventIDs.EngineStopped, new EventHandler<TestEventArgs>((o, e) => HandleECMEventRaised(e)));
        _Logic.CheckTestEnabled();
	}

	/// <summary>
	/// UnLoad
	/// </summary>
	protected override void UnLoad()
	{
        _pIEventPublisher.Unsubscribe(this, EventIDs.EngineStopped);
        base.UnLoad();
	}

	#region Event Handlers

    #region ECM Events

	/// <summary>
	/// Button Click Event Handler
	/// </summary>
	/// <param name="o"></param>
	/// <param name="s"></param>
    private void btn_Disable(object o, EventArgs s)
	{
	    _Logic.DisableTest();			
	}

    /// <summary>
    /// Start the Logic for starting and stopping.
    /// </summary>
    private void DoStartandStop()
    {
        _Logic.DisablePageOnFailedTest();					
    }

    /// <summary>
    /// update Testname.
    /// </summary>
    private void VinSettings()
    {
        _Logic.Gettestname(); 						
    }

    private void HandleECMEventRaised(TestEventArgs sub)
    {

        // The engine-stopped event may come from another thread, so the page is disabled on the UI
        // thread.
        InvokeIfNecessary(() =>
        {
            switch (sub.EventID)
            {
                // Only engine-stopped is handled; all other event ids are ignored.
                case EventIDs.EngineStopped:
                    {
                        _Logic.DisablePageOnFailedTest();							
                    }
                    break;

            }
        });
    }

	/// <summary>
    /// Event for page closure handling.
	/// </summary>
	private void ClosePageEvent(object obj, EventArgs args)
	{
        // From another thread the exit is queued with BeginInvoke, so the closing thread does not
        // wait on the UI thread.
        if (this.InvokeRequired)    // We're in another thread, forward it on.
        {
            this.BeginInvoke(new MethodInvoker(OnSystemRequestExit));
        }
        else
        {
            this.InvokeIfNecessary(OnSystemRequestExit);
        }
	}

    #endregion

    #region Test Events
    /// <summary>
    /// Error occurred event from Logic.
    /// </summary>
    /// <param name="o"></param>
    /// <param name="s"></param>
    private void HandleErrorOccurredEvent(object o, ErrorOccurredEventArgs s)
    {
        InvokeIfNecessary(() =>
        {
            _tb_status.Text = _StringProvider.GetString(s.Error.ToString());
            _pIErrorDisplay.ShowError(s.Error);
        });
    }

    /// <summary>
    /// Handle Test Status Updates
    /// </summary>
    /// <param name="o"></param>
    /// <param name="s"></param>
    private void HandleStatusUpdatedEvent(object o, TestStatusUpdatedEventArgs s)
    {
        InvokeIfNecessary(() =>
        {
            _testStatus = s.Status == VGTHysteresisTestStatus.Active ? TestState.TEST_STATE_RUNNING : TestState.TEST_STATE_STOPPED;
            _tb_status.Text = _StringProvider.GetString(s.Status.ToString());
        });
    }

	/// <summary>
	/// All events for updating the UI from logic will call this method.
	/// </summary>
	private void HandleLogicUpdated(object o, EventArgs s)
	{
        // Marks the page data as changed so the UI is refreshed.
        DataInvalidated();		
	}

    /// <summary>
    /// Handle logic failure.
    /// </summary>
    /// <param name="o"></param>
    private void HandleLogicFailure(bool o)
    {
        InvokeIfNecessary(() =>
        {
            _isTestEnabled = !o;
            if (o)
            {
                _tb_status.Text = _StringProvider.GetString("TestNotEnabled");
            }
        });
    }
    #endregion

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
	protected override void Dispose(Boolean disposing)
    {
        base.Dispose(disposing);
    }

    #endregion
    #region Helper Methods

    /// <summary>
    /// StartTest
    /// </summary>
    protected override void StartTest()
    {
        if (!_isTestEnabled)
        {
            _tb_status.Text = _StringProvider.GetString("TestNotEnabled");
            return;
        }
        if (_testStatus != TestState.TEST_STATE_RUNNING && _Logic.StartTest())
        {
            _testStatus = TestState.TEST_STATE_RUNNING;
        }
    }

    /// <summary>
    /// StopTest
    /// </summary>
    protected override void StopTest()
    {
        if (_Logic.StopTest())
        {
            _testStatus = TestState.TEST_STATE_STOPPED;
        }
    }
    #endregion
	#endregion
}
#endregion
}
