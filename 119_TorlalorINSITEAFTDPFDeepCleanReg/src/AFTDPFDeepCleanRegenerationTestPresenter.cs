namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    using Torlalor.INSITE.CNL.Common;
#if DEEPCLEAN_LEFT_OUT // the Rupd layer exists in no part
    using Torlalor.INSITE.CNL.Rupd;
#endif
    using System;
    using System.Threading;
    using System.Windows.Forms;

#if DEEPCLEAN_LEFT_OUT // an earlier copy of the presenter's contract: the built one is in IAFTDPFDeepCleanRegenerationTestPresenter.cs
    /// <summary>
    /// Presenter interface for AFT test.
    /// </summary>
    public interface IAFTDPFDeepCleanRegenerationTestPresenter
    {
        /// <summary>
        /// Initializes the TestPresenter.
        /// </summary>
        /// <param name="regKeyPath">Registry key for local settings.</param>
        /// <param name="errorDisplayValue">Value of the displayed error.</param>
        /// <param name="kernel">Kernel passed from the navigation.</param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Unload the model.
        /// </summary>
        void Unload();

        /// <summary>
        /// Starts the test.
        /// </summary>
        void StartTest();

        /// <summary>
        /// Stops the test.
        /// </summary>
        void StopTest();

        /// <summary>
        /// Sets the model for this presenter
        /// </summary>
        /// <param name="testModel">AFTDPFDeepCleanRegenerationTestModel this presenter will use</param>
        void SetModel(IAFTDPFDeepCleanRegenerationTestModel testModel);

        /// <summary>
        /// Load the user interface page.
        /// </summary>
        void LoadUIPage();
    }
#endif

    /// <summary>
    /// Aft dpf deep clean regeneration test presenter class.
    /// </summary>
    public class AFTDPFDeepCleanRegenerationTestPresenter : IAFTDPFDeepCleanRegenerationTestPresenter
    {
        #region Global variables and objects definitions

        /// <summary>The deep regeneration clean test view.</summary>
        private IAFTDPFDeepCleanRegenerationTestView testView = null;

        /// <summary>The deep regeneration clean test model.</summary>
        private IAFTDPFDeepCleanRegenerationTestModel testModel = null;

        /// <summary>The localized string provider.</summary>
        private CNL.Localization.ILocalizedStringProvider localizedStrings;

        /// <summary>The state change lock object.</summary>
        private object stateLock;

        /// <summary>The event publisher for error events.</summary>
        private CNL.Events.IEventPublisher events;

        /// <summary>The error display object.</summary>
        private CNL.Errors.IErrorDisplay errors;

        /// <summary>The simulator monitor stop.</summary>
        private bool stopSimulatorMonitor = false;

        /// <summary>The simulator thread.</summary>
        private Thread simulatorThread;

        #endregion

        #region constructor (s)/destructor

        /// <summary>
        /// Initializes a new instance of the AFTDPFDeepCleanRegenerationTestPresenter class.
        /// </summary>
        public AFTDPFDeepCleanRegenerationTestPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AFTDPFDeepCleanRegenerationTestPresenter class.
        /// </summary>
        /// <param name="testView">AFTDPFDeepCleanRegenerationTestView</param>
        public AFTDPFDeepCleanRegenerationTestPresenter(IAFTDPFDeepCleanRegenerationTestView testView)
        {
            // Only this constructor sets the view; after the parameterless one, LoadUIPage and
            // every model event handler would fail on a null view.
            this.testView = testView;

            // Wire up events from view
            this.testView.OnInit += this.Init;
            this.testView.SetModel += this.SetModel;
            this.testView.LoadUIPage += this.LoadUIPage;
            this.testView.OnStartTest += this.StartTest;
            this.testView.OnStopTest += this.StopTest;
            this.testView.Unload += this.Unload;
            this.testView.ExecuteCallbackForIsTestActive += this.IsTestActive;
            // The view asks whether leaving must be blocked: it is while the test runs.
            this.testView.ExecuteCallbackForCanExitTest += this.IsTestActive;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Simulator monitor thread method
        /// </summary>
        private void SimulatorMonitorThread()
        {
            try
            {
                while (this.stopSimulatorMonitor == false)
                {
                    Thread.Sleep(AFTDPFDeepCleanRegenerationTestConstants.MonitorUpdateRate);
                    if (this.stopSimulatorMonitor)
                    {
                        break;
                    }

                    // A lost connection ends the test here: nothing can reach the ECM any more.
                    if (!this.testModel.CheckConnection())
                    {
                        this.testModel.CurrentTestState = AFTDPFDeepCleanRegenerationTestState.Stopped;
                        this.UpdateStatus(AFTDPFDeepCleanRegenerationTestString.FailedToRead.ToString());
                        this.OnTestStopped(this, EventArgs.Empty);
                        break;
                    }

                    // The model reports the ECM's status, and the end of the test when the ECM ends it.
                    this.testModel.CheckTestStatus();
                }
            }
            finally
            {
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Sets the AFTDPFDeepCleanRegenerationTestModel this presenter will use
        /// </summary>
        /// <param name="testModel">AFTDPFDeepCleanRegenerationTestModel this presenter will use</param>
        public void SetModel(IAFTDPFDeepCleanRegenerationTestModel testModel)
        {
            // The cast needs the concrete AFTDPFDeepCleanRegenerationTestModel, so any other
            // implementation of the interface throws InvalidCastException here. Call this before
            // Init, which writes to the model.
            this.testModel = (AFTDPFDeepCleanRegenerationTestModel)testModel;
#if DEEPCLEAN_LEFT_OUT // an earlier model's events (application changed, operation complete) that the model's contract has not
            // All four handlers are removed together by AbortSilmulatorThread and by each terminal
            // handler, so any event added here must be removed in those places as well.
            this.testModel.ApplicationChanged += this.OnApplicationChanged;
            this.testModel.ErrorOccurred += this.OnErrorOccurred;
            this.testModel.OperationComplete += this.OnOperationComplete;
            this.testModel.TestStatusUpdated += this.OnTestStatusUpdated;
#else
            // The handlers are removed together by AbortSilmulatorThread, so any event added here
            // must be removed there as well.
            this.testModel.ErrorOccurred += this.OnErrorOccurred;
            this.testModel.ErrorOccurredInOperation += this.OnErrorOccurredInOperation;
            this.testModel.AFTDPFDeepCleanRegenerationTestStatusUpdated += this.OnTestStatusUpdated;
            this.testModel.TestStopped += this.OnTestStopped;
#endif
        }

        /// <summary>
        /// The presenter informs the view to display the Messages view.
        /// </summary>
        public void LoadUIPage()
        {
#if DEEPCLEAN_LEFT_OUT // the view has no LoadPage: the page is shown by the host
            this.testView.LoadPage();
#else
            // The page shows whether the ECM supports the test and the status it reports.
            if (this.testModel.IsTestSupported() == AFTDPFDeepCleanRegenerationTestSupport.NotSupported)
            {
                this.RecordNotSupported();
            }
            else
            {
                this.testModel.CheckPrecondition();
            }
#endif
        }

        /// <summary>
        /// The presenter initializes the model as needed, storing pertinent startup data.
        /// </summary>
        /// <param name="regKeyPath">Registry key for local settings.</param>
        /// <param name="errorDisplayValue">Value of the displayed error.</param>
        /// <param name="kernel">Kernel object passed in from the navigation.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
#if DEEPCLEAN_LEFT_OUT // written against a model that the presenter hands the registry path, kernel and event publisher and
            // initializes, a registry string provider and an error display over an event publisher, none of which any part has: the
            // model is the page's helper, which the host gives the kernel and initializes
            // The string provider is built from the same registry path that is handed to the model
            // and the error display, so all three read the same local settings.
            this.localizedStrings = CNL.Localization.LocalizedStringProvider.Instance.GetStringProvider(regKeyPath, CNL.Localization.ProviderType.Registry);
            this.testModel.RegistryKeyPath = regKeyPath;
            this.stateLock = new object();
            this.testModel.Kernel = kernel;
            // The object passed as the error display value must be an IEventPublisher, or this
            // cast throws InvalidCastException.
            this.events = (CNL.Events.IEventPublisher)errorDisplayValue;
            this.testModel.EventPublisher = this.events;
            this.errors = new CNL.Errors.ErrorDisplay(regKeyPath, this.events, kernel);
            // The thread is created but never started in the code shown, so the monitor loop only
            // runs if something else calls Start.
            this.simulatorThread = new Thread(this.SimulatorMonitorThread); // Create the simulator monitoring thread
            // Initialize runs last, after the kernel, registry path and event publisher are set on
            // the model.
            this.testModel.Initialize();
#else
            this.errors = errorDisplayValue as CNL.Errors.IErrorDisplay;
            this.localizedStrings = CNL.Factory.CNL_Factory.Singleton.CreateObject(CNL.Factory.ClassIDs.LocalizedStringProvider, new Version(1, 0)) as CNL.Localization.ILocalizedStringProvider;
            this.localizedStrings.StringTable = AFTDPFDeepCleanRegenerationTestResources.ResourceManager;
            this.stateLock = new object();
            this.simulatorThread = new Thread(this.SimulatorMonitorThread); // Create the simulator monitoring thread

            this.testView.SetTitle(this.GetText(AFTDPFDeepCleanRegenerationTestString.Title));
            this.testView.SetSubtitle(this.GetText(AFTDPFDeepCleanRegenerationTestString.Subtitle));
            this.testView.InitializeUI(this.GetText(AFTDPFDeepCleanRegenerationTestString.StatusHeader));
            this.testView.DisplayCautionMessage(
                this.GetText(AFTDPFDeepCleanRegenerationTestString.Instructions) + Environment.NewLine + this.GetText(AFTDPFDeepCleanRegenerationTestString.Caution),
                this.GetText(AFTDPFDeepCleanRegenerationTestString.InstructionsHeader));
#endif
        }

        /// <summary>
        /// The presenter asks the model to run the selected operation.
        /// </summary>
        public void StartTest()
        {
#if DEEPCLEAN_LEFT_OUT // written against an earlier model's test and operation states (GetTestState, NotRunning, OperationStates) that exist in no part
            // A second call while a test is running does not restart it. It only moves an
            // operation still in Setup to Waiting, and any other running state is ignored.
            if (this.testModel.GetTestState() == AFTDPFDeepCleanRegenerationTestState.NotRunning)
            {
                this.testModel.StartTest();
            }
            else if(this.testModel.GetTestOperationState() == OperationStates.Setup)
            {
                this.testModel.SetTestOperationState(OperationStates.Waiting);
            }
#else
            // A second call while the test is running does not restart it.
            if (this.IsTestActive())
            {
                return;
            }

            // A test the ECM does not support is not started, and no warning is asked.
            if (this.testModel.IsTestSupported() == AFTDPFDeepCleanRegenerationTestSupport.NotSupported)
            {
                this.RecordNotSupported();
                return;
            }

            if (this.testView.DisplayWarningMessage(this.GetText(AFTDPFDeepCleanRegenerationTestString.Warning), this.GetText(AFTDPFDeepCleanRegenerationTestString.PopUpTitle)) != DialogResult.OK)
            {
                return;
            }

            // While a condition of the ECM does not let the test run, it is refused; the status the
            // check reports says which.
            if (this.testModel.CheckPrecondition() != AFTDPFDeepCleanRegenerationTestState.Initialize)
            {
                return;
            }

            lock (this.stateLock)
            {
                if (this.testModel.StartTest() != AFTDPFDeepCleanRegenerationTestState.Running)
                {
                    return;
                }

                this.testView.EnableProgressBar();

                // The monitor of an earlier run ends within a period; each run has its own thread.
                if (this.simulatorThread.ThreadState != ThreadState.Unstarted)
                {
                    this.simulatorThread.Join();
                    this.simulatorThread = new Thread(this.SimulatorMonitorThread);
                }

                this.stopSimulatorMonitor = false;
                this.simulatorThread.IsBackground = true;
                this.simulatorThread.Start();
            }
#endif
        }

        /// <summary>
        /// Unload the model.
        /// </summary>
        public void Unload()
        {
#if DEEPCLEAN_LEFT_OUT // the model is the page's helper: the host unloads it
            this.testModel.Unload();
#else
            // A test still running is stopped on the ECM before the page goes.
            this.StopTest();
            this.AbortSilmulatorThread();
#endif
        }

        /// <summary>
        /// Stops the test.
        /// </summary>
        public void StopTest()
        {
            // The monitor loop sees the flag on its next check, at most MonitorUpdateRate (1000 ms)
            // later.
            this.stopSimulatorMonitor = true;

            // The running test is stopped on the ECM; the model reports the status it then has.
            if (this.IsTestActive())
            {
                this.testModel.StopTest();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the connected source is the simulator.
        /// </summary>
        public bool IsSimulatorConnection
        {
            get
            {
                // The model is the page's helper, which knows the test's connection.
                var helper = this.testModel as CNL.SpecialFeatures.ECMPropertyPageHelper;
                var connection = helper == null || helper.ECMServices == null ? null : helper.ECMServices.Connections.Get(helper.ConnectionId);
                return connection != null && connection.ConnectionType == Kernel.ECMServicesAPI.ConnectionType.Simulator;
            }
        }

        /// <summary>
        /// Aborts the silmulator thread.
        /// </summary>
        public void AbortSilmulatorThread()
        {
            // Handlers are removed before the abort so that no model event reaches a presenter
            // that is being torn down.
#if DEEPCLEAN_LEFT_OUT // the earlier model's events
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.OperationComplete -= this.OnOperationComplete;
            this.testModel.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.testModel.ApplicationChanged -= this.OnApplicationChanged;
#else
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.ErrorOccurredInOperation -= this.OnErrorOccurredInOperation;
            this.testModel.AFTDPFDeepCleanRegenerationTestStatusUpdated -= this.OnTestStatusUpdated;
            this.testModel.TestStopped -= this.OnTestStopped;
#endif
            this.stopSimulatorMonitor = true;
            // Only a thread that runs is aborted. Join waits at most 500 ms, so a slow thread may
            // still be alive afterwards.
            if (this.simulatorThread != null && this.simulatorThread.IsAlive)
            {
                this.simulatorThread.Abort();
                this.simulatorThread.Join(500);
            }
        }

        #endregion

        #region handle model events

        /// <summary>
        /// Handles Error event from the AFTDPFDeepCleanRegenerationTestModel
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
#if DEEPCLEAN_LEFT_OUT // written against the earlier errors, model states and view calls (RunComplete, ReleaseMainMenu,
            // DisplayMessage, MessageBoxInfo) that exist in no part
            // Every model event is unsubscribed on the first error, so later status updates or a
            // completion event from this run are not handled.
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.OperationComplete -= this.OnOperationComplete;
            this.testModel.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.testModel.ApplicationChanged -= this.OnApplicationChanged;

            // If the connection is not the simulator, call RunComplete
            if (this.IsSimulatorConnection == false)
            {
                this.testView.RunComplete();
            }

            // Only Abort leaves the monitor loop running; every other error, including an unmapped
            // one, stops it below.
            bool stopSimulator = true;
            string errorMessage;

            // Check for the operation error code and set the error text
            switch (e.Error)
            {
                case AFTDPFDeepCleanRegenerationTestError.InvalidTestState:
                    // These values are localization keys looked up through the string provider,
                    // not text that is shown to the user.
                    errorMessage = "16810307";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.InvalidTestType:
                    errorMessage = "16810308";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.InvalidApplicationState:
                    errorMessage = "16810309";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.DataConversionFailed:
                    errorMessage = "16810310";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.ConditionsNotAcceptable:
                    errorMessage = "16812086";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.DPFMismatch:
                    errorMessage = "16812093";
                    break;
                case AFTDPFDeepCleanRegenerationTestError.Abort:
                    errorMessage = "16813565";
                    stopSimulator = false;
                    break;
                default:
                    // None, NoECMSelected and Timeout have no key, so no message box is shown for
                    // them, but the menu is still released.
                    errorMessage = null;
                    break;
            }

            // The model is reset only when its state is already NotRunning, and a model still
            // running keeps its state.
            if (this.testModel.GetTestState() == AFTDPFDeepCleanRegenerationTestState.NotRunning)
            {
                this.testModel.Reset();
            }

            // The main menu is released before the message box is shown, so it is released whether
            // or not a message is shown.
            this.testView.ReleaseMainMenu();
            if (errorMessage != null)
            {
                var messageinfo = new CNL.Common.MessageBoxInfo(0, this.localizedStrings.GetString("16777345"), this.localizedStrings.GetString(errorMessage), InSiteMessageBoxButtons.OK, InSiteMessageBoxIcon.Critical);
                this.testView.DisplayMessage(
                (int)EventIDs.LocalizationChanged,
                (int)0,
                messageinfo);
            }

            if (stopSimulator)
            {
                // StopTest only sets the monitor stop flag and does not stop the model's test.
                this.StopTest();
            }
#else
            // A stop the ECM refused: the test may still run there, but the page no longer follows it.
            this.testView.DisableProgressBar();
            this.errors.ShowError(e.Error);
#endif
        }

#if DEEPCLEAN_LEFT_OUT // the earlier model's operation complete and application changed events, and the view's calls they make
        /// <summary>
        /// Handles Operation complete event from the AFTDPFDeepCleanRegenerationTestModel
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnOperationComplete(object sender, RunOperationEventArgs e)
        {
            // As with errors, completion detaches the presenter from the model, so it handles at
            // most one terminal event per subscription.
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.OperationComplete -= this.OnOperationComplete;
            this.testModel.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.testModel.ApplicationChanged -= this.OnApplicationChanged;

            // If the connection is not the simulator, call RunComplete
            if (this.IsSimulatorConnection == false)
            {
                this.testView.RunComplete();
            }

            var error = RunOperationEventError.None;
            string errorMessage = null;

            // Get the runtime error message
            if (null != e.Error)
            {
                error = e.Error;
                if (error == RunOperationEventError.NoJ1939)
                {
                    // NoJ1939 is the only error that gets a message key here. The switch below
                    // depends on this, because it passes errorMessage straight to GetString.
                    errorMessage = "16814398";
                }
            }

            // Reset the test state to not running.
            if (this.testModel.GetTestState() == AFTDPFDeepCleanRegenerationTestState.NotRunning)
            {
                this.testModel.Reset();
            }

            // Display the configuration screen based on return value from the runtime operation
            switch (error)
            {
                case RunOperationEventError.None:
                // InvalidApplicationState completes silently, with no message and without
                // releasing the main menu.
                case RunOperationEventError.InvalidApplicationState:
                    break;
          
                case RunOperationEventError.NoJ1939:
                    this.testView.ReleaseMainMenu();
                    var messageinfo = new CNL.Common.MessageBoxInfo(0, this.localizedStrings.GetString("16777345"), this.localizedStrings.GetString(errorMessage), InSiteMessageBoxButtons.OK, InSiteMessageBoxIcon.Hand);
                    this.testView.DisplayMessage(
                    (int)EventIDs.LocalizationChanged,
                    (int)0,
                    messageinfo);
                    break;
                default:                
                    // InvalidTestType, InvalidTestState, or any value added to the enum later,
                    // throws from inside the event handler. Add a case here for each new error the
                    // model can report.
                    throw new CNL.Exceptions.ProgrammerMistakeException("Operation complete event fired with an operation error argument that was not expected.");
            }
        }

        /// <summary>
        /// Handles application changed event from the TestModel
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnApplicationChanged(object sender, EventArgs e)
        {
            this.testModel.ErrorOccurred -= this.OnErrorOccurred;
            this.testModel.OperationComplete -= this.OnOperationComplete;
            this.testModel.TestStatusUpdated -= this.OnTestStatusUpdated;
            this.testModel.ApplicationChanged -= this.OnApplicationChanged;
            // The model is torn down and the whole application exits, not just this test screen.
            this.testModel.Deconstruct();
            Application.Exit();
        }
#endif

        /// <summary>
        /// Handles status updated event from the AFTDPFDeepCleanRegenerationTestModel
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
#if DEEPCLEAN_LEFT_OUT // the earlier statuses and the view's parameter display, that exist in no part
            string value;

            // Each status is shown as the localized string for its key, written into the status
            // parameter on the view.
            switch (e.Status)
            {
                case AFTDPFDeepCleanRegenerationTestStatus.ConditionsCheck: value = "16125409"; break;                
                case AFTDPFDeepCleanRegenerationTestStatus.PerformingDeepClean: value = "16125412"; break;
                case AFTDPFDeepCleanRegenerationTestStatus.WaitingDeepClean: value = "16125413"; break;
                case AFTDPFDeepCleanRegenerationTestStatus.TestCanceled: value = "16125408"; break;
                // None, or any unmapped status, looks up an empty key, so what is displayed
                // depends on the string provider's handling of an empty key.
                default: value = string.Empty; break;
            }

            this.testView.SetParameterValue(AFTDPFDeepCleanRegenerationTestTokens.AFTDPFDeepCleanRegenerationTestStatus, this.localizedStrings.GetString(value));
#else
            // Each status the ECM reports is added to the records.
            this.UpdateStatus(GetStatusText(e.Status));
#endif
        }

        /// <summary>
        /// Handles a failed start or read from the AFTDPFDeepCleanRegenerationTestModel
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            if (e.Error == RunOperationEventError.ReadOperationFailed)
            {
                this.UpdateStatus(AFTDPFDeepCleanRegenerationTestString.FailedToRead.ToString());
            }
            else
            {
                this.errors.ShowError(e.Error);
            }
        }

        /// <summary>
        /// Handles the end of the test, stopped by the user or ended by the ECM.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTestStopped(object sender, EventArgs e)
        {
            this.stopSimulatorMonitor = true;
            this.testView.DisableProgressBar();
        }

        #endregion

        #region texts

        /// <summary>
        /// Whether the test runs.
        /// </summary>
        private bool IsTestActive()
        {
            return null != this.testModel && this.testModel.CurrentTestState == AFTDPFDeepCleanRegenerationTestState.Running;
        }

        /// <summary>
        /// The text of a string of the test, from its resources.
        /// </summary>
        private string GetText(AFTDPFDeepCleanRegenerationTestString text)
        {
            return this.localizedStrings.GetLocalizedString(text.ToString());
        }

        /// <summary>
        /// Adds the text of the named string to the records, on a line of its own.
        /// </summary>
        private void UpdateStatus(string name)
        {
            this.testView.UpdateStatusArea(this.localizedStrings.GetLocalizedString(name) + Environment.NewLine);
        }

        /// <summary>
        /// Records that the ECM does not support the test; when the connection is lost, the failed
        /// read the model reported says why instead.
        /// </summary>
        private void RecordNotSupported()
        {
            if (this.testModel.CheckConnection())
            {
                this.UpdateStatus(AFTDPFDeepCleanRegenerationTestSupport.NotSupported.ToString());
            }
        }

        /// <summary>
        /// The name of a status's text: the strings follow the status names, but for two spelt
        /// otherwise; a status with no text of its own (a number the ECM gives that the test does
        /// not know) is Unknown.
        /// </summary>
        private static string GetStatusText(AFTDPFDeepCleanRegenerationTestStatus status)
        {
            switch (status)
            {
                case AFTDPFDeepCleanRegenerationTestStatus.EngineOperModeNotPermitted:
                    return AFTDPFDeepCleanRegenerationTestString.EngineOperModeNotSupported.ToString();
                case AFTDPFDeepCleanRegenerationTestStatus.ClutchOrServiceBreak:
                    return AFTDPFDeepCleanRegenerationTestString.ClutchOrServiceBrake.ToString();
                default:
                    return Enum.IsDefined(typeof(AFTDPFDeepCleanRegenerationTestString), status.ToString())
                        ? status.ToString()
                        : AFTDPFDeepCleanRegenerationTestStatus.Unknown.ToString();
            }
        }

        #endregion
    }
}
