using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// This is the business logic of the template.
    /// </summary>
    /// <remarks>
    /// This class supports the Presenter-First design pattern that essentially
    /// splits the logic from the view. This article describes the Presenter-First implementation and the advantages of this framework:
    /// http://www.codeproject.com/KB/architecture/PresenterFirstIntro1.aspx
    /// </remarks>
    public class TestPresenter : ITestPresenter
    {
        #region Fields

        private Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider _localizationProvider = null;
        private object _kernel;
        private Torlalor.INSITE.CNL.Events.IEventPublisher _eventPublisher;
        private Torlalor.INSITE.CNL.Errors.IErrorDisplay _errorDisplay;

        private TestStatus _testStatus;

        private ITestView _view;
        private ITestModel _model;

        #endregion Fields

        #region Constructor

        public TestPresenter()
        {
        }

        public TestPresenter(ITestView testView)
        {
            _view = testView;
        }

        #endregion Constructor

        #region Private Methods

        private bool RegisterForStatusUpdates()
        {
            bool returnValue = false;

            // Step 1: Check that the event publisher is available
            if (_eventPublisher != null)
            {
                // Step 2: Subscribe for TestStateUpdated Events
                returnValue = _eventPublisher.SubscribeEvent(EventIDs.STE_TEST_STATE, "Received Test State");
            }

            return returnValue;
        }

        #endregion Private Methods

        #region ITemplatePresenter

        /// <summary>
        /// Must run before LoadUIPage and Init, since later steps dereference _model. Each call
        /// adds another set of handlers, so calling it twice makes every model event fire its
        /// handler twice.
        /// </summary>
        public void SetModel(ITestModel testModel)
        {
            // Keep an internal reference
            _model = testModel;

            // Subscribe to model events
            _model.ErrorOccurred += OnErrorOccurred;
            _model.TestStatusUpdated += OnTestStatusUpdated;
            _model.RunOperationCompleted += OnRunOperationCompleted;
            _model.RegisterForStatusUpdated += OnRegisterForStatusUpdated;
            _model.ReadSettingsCompleted += OnReadSettingsCompleted;
            _model.ReadEcmDataCompleted += OnReadEcmDataCompleted;
        }

        /// <summary>
        /// Needs the view from the one-argument constructor; with the parameterless constructor
        /// _view is null and this throws.
        /// </summary>
        public void LoadUIPage()
        {
            // Subscribe to view events
            _view.SetModel += OnSetView;
            _view.InitView += OnInitView;
            _view.StartTest += OnStartTest;
            _view.StopTest += OnStopTest;
            _view.ReadSettings += OnReadSettings;
            _view.ViewUnLoaded += OnViewUnloaded;

            // A missing localization provider is logged but not fatal; the model still receives
            // the null provider in OnInitView.
            _localizationProvider = (Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider)Kernel.GetService(typeof(Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider)); if (_localizationProvider == null)
            {
                Message(MessageType.Error, EventIDs.General, "Component could not be fully initialized since required service Torlalor.INSITE.CNL.Localization is not available.");
            }

            // Create the user control that contains the information to be injected
            _view.LoadPages();

            // Register test page as a trace listener
            // This would allow us to subscribe to MessageLog event message.
            // This would also allow us to dump messages into a file stream if needed.
            if (_model as IMessageLogger != null)
            {
                ((IMessageLogger)_model).RegisterListener();
            }
        }

        // Initialize the logger and read from registry to populate parameters of View
        // Should only be called once
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The cast throws InvalidCastException if errorDisplayValue is not an IErrorDisplay; a
            // null value passes through as null.
            InitArgs ia = new InitArgs(regKeyPath, (Torlalor.INSITE.CNL.Errors.IErrorDisplay)errorDisplayValue, kernel);

            // Calls the handler directly rather than through the view event, so initialization
            // happens even if the view never raises InitView.
            OnInitView(this, ia);
        }

        // Subscribes events and starts STE if not already initialized
        private bool InitializeModel()
        {
            // Returning true here skips subscribing again, so a second call after the ECM data has
            // been read adds no duplicate STE subscription.
            if (_model.IsEcmDataRead())
            {
                //do not initialize if this step has already passed
                return true;
            }

            // If there is no event publisher or the subscription fails, the model is never
            // initialized and false is returned.
            if (RegisterForStatusUpdates())
            {
                // Step 3: Run Test Equipment View
                TestEquipmentArgs args = new TestEquipmentArgs(TestEquipmentType.STE, InitializationType.Normal);

                _model.Initialize(args);
                return true;
            }
            return false;
        }

        public void StartTest()
        {
            //Start Test
            _testStatus = TestStatus.InProgress;

            // trigger internal events into the logger
            Message(MessageType.General, EventIDs.STD_TEST_START, _testStatus.ToString());
        }

        private string GetTestStatus(TestStatus ts)
        {
            return ts.ToString();
        }

        // Terminate the test
        public void StopTest()
        {
            // Test has completed - by user
            _testStatus = TestStatus.Completed;
            // The model is told first so the status shown afterwards reflects a completed test,
            // whatever the model's own status becomes.
            _model.CompleteTest();

            _view.SetTestStatus(GetTestStatus(_testStatus));

            // trigger internal events into the logger
            Message(MessageType.General, EventIDs.STD_TEST_START, _testStatus.ToString());
        }

        // This is when we receive TestStatusUpdated Event
        private void ProcessTestState()
        {
            // A status event that arrives before SetModel is ignored rather than throwing.
            if (_model != null)
            {
                // Retrieve current test status
                TestStatus testStatus = _model.GetTestStatus();

                // Update the view with the latest status
                _view.SetTestStatus(GetTestStatus(testStatus));

                // Only terminal states notify the kernel; Pending and InProgress update the view
                // alone.
                switch (testStatus)
                {
                    case TestStatus.Aborted:
                    case TestStatus.Failed:
                    case TestStatus.Completed:
                        // Inform Kernel that test has completed
                        _eventPublisher.PublishEvent((int)EventIDs.STE_TEST_COMPLETE, "");

                        break;
                }
            }
        }

        /// <summary>
        /// logType and eventId are not used; every message goes out under STE_SET_MODE with an "11,
        /// " prefix. Before OnInitView sets the publisher, messages are dropped without any error.
        /// </summary>
        private void Message(MessageType logType, EventIDs eventId, string message)
        {
            const int modeEventId = (int)EventIDs.STE_SET_MODE;

            // Log this message into the register trace listener.
            if (_eventPublisher != null)
            {
                _eventPublisher.PublishEvent(modeEventId, "11, " + message);
            }
        }

        public string GetExternalFileName()
        {
            // The view is already an ITestView, so this cast always succeeds when _view is set.
            return ((ITestView)_view).GetExternalFileName();
        }

        // Called when view is unloaded
        public void Unload()
        {
            // Inform model that currernt page is unloaded
            _model.ViewUnloaded();
        }

        #endregion ITemplatePresenter

        #region Model Event Handlers

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs args)
        {
            // Pass through event to the view.
            _view.ErrorOccurred(args);

            // trigger internal events into the logger
            Message(MessageType.Error, EventIDs.General, "Controller Error - '" + args.Error.Description + "'");
        }

        private void OnRunOperationCompleted(object sender, RunOperationEventArgs args)
        {
            // Any result other than NoError counts as Aborted, so failures are never shown as
            // Failed here.
            _testStatus = TestStatus.Aborted;
            if (args.Error == RunOperationEventError.NoError)
            {
                _testStatus = TestStatus.Completed;
            }
            _view.SetTestStatus(GetTestStatus(_testStatus));

            // The text is status, a hyphen and the error name, for example "Completed-NoError".
            Message(MessageType.Error, EventIDs.STD_OPERATION_END, _testStatus.ToString() + "-" + args.Error);
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs args)
        {
            // Update the View with the new test status
            _testStatus = args.Status;
            _view.SetTestStatus(GetTestStatus(_testStatus));
            Message(MessageType.Error, EventIDs.STE_TEST_STATE, GetTestStatus(_testStatus));
        }

        /// <summary>
        /// Callback for STE initialization successful. This might reset the service components as well.
        /// </summary>
        private void OnRegisterForStatusUpdated(object sender, EventArgs args)
        {
            Message(MessageType.General, EventIDs.None, "Initialized");

            bool isModeSupported = false;
            // Passes false, so the mode is always set up as unsupported on this path.
            _model.SetupTest(isModeSupported);
        }

        private void OnReadSettingsCompleted(object sender, FuncArgs args)
        {
            string errorMessage = "";

            // Either way the message comes from the model. On failure each parameter is shown as a
            // "Settings=SettingsValue" line before the message itself.
            if (args.RequestStatus)
            {
                errorMessage = _model.GetErrorMessage;

                _view.SetParameters(_model.GetParameters);

                // Sending NoErrors clears whatever the view is still showing from earlier.
                _view.ErrorOccurred(ErrorConstants.NoErrors); // Clear any errors that we have not captured
            }
            else
            {
                errorMessage = _model.GetErrorMessage;

                foreach (ParameterDisplayInfo p in _model.GetParameters)
                {
                    _view.ErrorOccurred(new TestError(ErrorCode.GeneralInformation, p.Settings + "=" + p.SettingsValue));
                }

                _view.ErrorOccurred(new TestError(ErrorCode.GeneralInformation, errorMessage));
            }
        }

        private void OnReadEcmDataCompleted(object sender, FuncArgs args)
        {
            string errorMessage = "";

            if (args.RequestStatus)
            {
                errorMessage = _model.GetErrorMessage;

                _view.SetEcmData(_model.GetEcmData);

                _view.ErrorOccurred(ErrorConstants.NoErrors); // Clear any errors that we have not captured
            }
            else
            {
                errorMessage = _model.GetErrorMessage;
                // Failed ECM reads are reported as InvalidOperationMode, not as general
                // information.
                _view.ErrorOccurred(new TestError(ErrorCode.InvalidOperationMode, errorMessage));
            }
        }

        #endregion Model Event Handlers

        #region View Event Handlers

        private void OnSetView(object sender, SetModelArgs args)
        {
            // GIS integration.
            // Once pages or components are attached to a container, it is no longer accesible from the main view.
            // So need to goto the page to enable/disable the menu
        }

        private void OnInitView(object sender, InitArgs args)
        {
            // Observe the step when View call Init on Presenter
            Message(MessageType.General, EventIDs.None, "OnInitView");

            // Calls Kernel.GetService before _kernel is assigned from args below, so this step
            // depends on what Kernel returns at this point, not on the kernel passed in.
            _eventPublisher = (CNL.Events.IEventPublisher)Kernel.GetService(
                    typeof(Torlalor.INSITE.CNL.Events.IEventPublisher));

            _errorDisplay = args.ErrorDisplay;
            _kernel = args.Kernel;

            _testStatus = TestStatus.Pending;

            _view.SetTestStatus(GetTestStatus(_testStatus));

            // Must come after the publisher and error display are set, since they are handed to
            // the model here.
            _model.Init(_localizationProvider, _errorDisplay, _eventPublisher);

            // setup step flags
            bool isRead = false;
            bool isFlash = false;
            bool isMonitor = false;
            bool isApplyToHD = false;
            bool isSilentMode = false;
            bool isSaveConfiguration = false;
            bool isVerifyResult = false;
            bool isSingleFile = false;
            bool isLoadConfiguration = false;
            bool isSaveToHMI = false;
            bool isApplyToECM = false;

            // All step flags are false, so every step is set up as disabled. The returned support
            // flag is not used.
            bool isModeSupported = _model.SetupTest(isRead, isFlash, isMonitor, isApplyToHD, isSilentMode, isSaveConfiguration, isVerifyResult, isSingleFile, isLoadConfiguration, isSaveToHMI, isApplyToECM);

            _view.SetTestMode();
        }

        private void OnStartTest(object sender, EventArgs args)
        {
            // Launch the TemplateDialog - which initiates the test
            _view.Execute();
        }

        private void OnStopTest(object sender, EventArgs args)
        {
            StopTest();
        }

        private void OnReadSettings(object sender, EventArgs args)
        {
            _model.ReadSettings();
        }

        private void OnViewUnloaded(object sender, EventArgs args)
        {
            // Inform model that view is unloaded
            _model.ViewUnloaded();

            // Unregister test page as a trace listener
            if (_model is IMessageLogger)
            {
                ((IMessageLogger)_model).UnRegisterListener();
            }
        }

        #endregion View Event Handlers

    }
}
