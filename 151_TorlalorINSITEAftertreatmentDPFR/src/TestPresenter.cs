/*
 * Links the test view and test model through the application's event bus. Init resolves the
 * publisher, subscriber and error display on a pool thread and signals _servicesReady; LoadUIPage
 * and StartTest block on that signal before using them. SetModel must run before LoadUIPage,
 * CheckConnection or StartTest, because each of them reads _testModel. LoadUIPage subscribes the
 * handlers that turn model events into view updates. StartTest publishes a button-disable event,
 * then runs the model on a new thread that adds its own subscriptions and removes only one of them
 * when Run returns; Unload drops every subscription.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Helper;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures.Helpers;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using C1.Win.C1FlexGrid;
using FlexGridHelper = Torlalor.INSITE.CNL.CSSHelperComponent.FlexGridHelper;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
   public class TestPresenter : ITestPresenter
    {
        private List<Parameter_TestResults> dataTableCells = new List<Parameter_TestResults>();
        private ITestView _testView;
        private ITestModel _testModel;

        private ILocalizedStringProvider m_localizedStringProvider;
        /// <summary>
        /// Taken only in OnMonitorUpdated, so monitor refreshes arriving on different threads run
        /// their clear-then-populate steps one at a time.
        /// </summary>
        private object lockObject = new object();
        private IEventPublisher _eventPublisher;
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Last status received by OnTestStatusUpdated, from either the TestStatusUpdated or the
        /// UpdateTestStatus event.
        /// </summary>
        private TestStatus _testStatus;
        /// <summary>
        /// Replaced on every StartTest; the previous thread is neither joined nor stopped here.
        /// </summary>
        private Thread _samplerThread;
        private IEventSubscriber _eventSubscriber;
        /// <summary>
        /// Last value delivered by a TestPercentageUpdated event.
        /// </summary>
        private int _percentage;
        /// <summary>
        /// Starts unsignaled and is set once by Init's work item, with no reset. After that, every
        /// WaitOne returns at once. If the work item never reaches Set, LoadUIPage and StartTest
        /// block forever.
        /// </summary>
        private readonly ManualResetEvent _servicesReady = new ManualResetEvent(false);

        public TestPresenter()
        {
        }

        /// <summary>
        /// Only the view is supplied here; the model arrives later through SetModel.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            _testView = testView;
        }

        private bool IsProfessional()
        {
            return true;
        }

        /// <summary>
        /// Uses _testModel and _errorDisplay without waiting, so SetModel must have run and Init's
        /// work item must have finished. Returns false, after showing ERR2012, when the model
        /// reports a non-HPI engine.
        /// </summary>
        public bool CheckConnection()
        {
            // Check if ECM is HPI FPT.
            if (!_testModel.IsHpiEngine())
            {
                _errorDisplay.Show("ERR2012", AppErrorCategoryList.Instance.GetItembyKey(AppErrorCategoryList.TEST_ERROR), ErrorSeverity.Error);
                return false;
            }

            return true;
        }

        public bool IsFileParsed()
        {
            // The warning is shown with Yes/No buttons. Only No gives false; any other dialog
            // result returns true.
            DialogResult dialogResult = _errorDisplay.Show("W300004", AppErrorCategoryList.Instance.GetItembyKey(AppErrorCategoryList.TEST_ERROR), ErrorSeverity.Warning, ErrorDisplayType.YesNo);

            if (dialogResult == DialogResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The services are resolved on a pool thread and Init returns at once; LoadUIPage and
        /// StartTest wait until _eventPublisher, _errorDisplay and _eventSubscriber are set.
        /// </summary>
        public void Init(string regKeyPath, Object errorDisplayValue, Object kernel)
        {
            //This method is being called from various sources where a click event is being invoked, thus UI freezes as the connection between Event and Application is broken
            //So, initializing the services in a seperate thread to avoid that break.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                _eventPublisher = ApplicationRoot.Instance.ServiceLocator.Resolve<IEventPublisher>();
                _eventPublisher.VerifyArgument(nameof(_eventPublisher)).IsNotNull();

                _errorDisplay = ApplicationRoot.Instance.ServiceLocator.Resolve<IErrorDisplay>();
                _errorDisplay.VerifyArgument(nameof(_errorDisplay)).IsNotNull();

                _eventSubscriber = ApplicationRoot.Instance.ServiceLocator.Resolve<IEventSubscriber>();
                _eventSubscriber.VerifyArgument(nameof(_eventSubscriber)).IsNotNull();

                _servicesReady.Set();
            });
        }

        public void LoadUIPage()
        {
            _servicesReady.WaitOne();
            // The model is initialized before the view builds its logo and layout, and before any
            // events are subscribed.
            _testModel.Init();
            _testView.DisplayLogo();

            _testView.SetTestView();

            // The OnSetTestStarted subscription made here is how a test start reaches the view.
            // The payload events that follow each route to one view update.
            _eventSubscriber.Subscribe(EventIDs.SetTestStarted, OnSetTestStarted);
            _eventSubscriber.Subscribe(EventIDs.SetIdle, OnSetIdleMode);
            _eventSubscriber.Subscribe<ErrorOccurredEventArgs>(EventIDs.ErrorOccurred, OnErrorOccurred);
            _eventSubscriber.Subscribe<RunOperationEventArgs>(EventIDs.RunOperation, OnRunOperation);
            _eventSubscriber.Subscribe<StatusMessageDisplayEventArgs>(EventIDs.StatusMessageDisplayed, OnStatusMessageDisplayed);
            _eventSubscriber.Subscribe<ResponseCodeDisplayEventArgs>(EventIDs.ResponseCodeDisplayed, OnResponseCodeDisplayed);
            _eventSubscriber.Subscribe<TestStatusUpdatedEventArgs>(EventIDs.TestStatusUpdated, OnTestStatusUpdated);
            _eventSubscriber.Subscribe<TestResultGeneratedEventArgs>(EventIDs.TestResultGenerated, OnTestResultGenerated);
            _eventSubscriber.Subscribe<MonitorUpdatedEventArgs>(EventIDs.MonitorUpdated, OnMonitorUpdated);
            _eventSubscriber.Subscribe<TestPercentageUpdatedEventArgs>(EventIDs.TestPercentageUpdated, OnReceivedPercentage);
        }

        private void OnSetIdleMode(object o, System.EventArgs s)
        {
        }

        private void OnResetDialogResults(object o, System.EventArgs s)
        {
        }

        private void OnRunOperation(object o, RunOperationEventArgs s)
        {
        }

        public void StartTest()
        {
            _servicesReady.WaitOne();
            // Buttons are disabled by publishing an event rather than by calling the view.
            // OnToggleButtonState is subscribed later, on the sampler thread.
            ToggleButtonState(false);

            // Run executes on this dedicated thread, so StartTest returns to its caller without
            // waiting for the test.
            _samplerThread = new Thread(samplerThreadMethod);
            _samplerThread.Start();
        }

        public void samplerThreadMethod()
        {
            // These subscriptions are made on every run. Apart from UpdateTestStatus, they stay in
            // place until Unload.
            _eventSubscriber.Subscribe(EventIDs.ResetDialogResults, OnResetDialogResults);
            _eventSubscriber.Subscribe(EventIDs.OpenDialogFile, OnOpenDialogFile);
            _eventSubscriber.Subscribe(EventIDs.StopTest, OnStopTest);
            _eventSubscriber.Subscribe(EventIDs.PrintResults, OnPrintResults);
            _eventSubscriber.Subscribe<ToggleButtonStateEventArgs>(EventIDs.ToggleButtonState, OnToggleButtonState);
            // OnTestStatusUpdated is now bound to two events: TestStatusUpdated from LoadUIPage
            // and UpdateTestStatus here.
            _eventSubscriber.Subscribe<TestStatusUpdatedEventArgs>(EventIDs.UpdateTestStatus, OnTestStatusUpdated);

            // Cleared before each run, so the model starts without offline parsed data flagged as
            // available.
            _testModel.IsOfflineParsedDataAvailable = false;

            Thread.Sleep(100);

            // Blocks this thread until the model's run ends; the unsubscribe below happens only
            // after that.
            _testModel.Run();

            // Only this subscription is removed, so the next run's samplerThreadMethod can add it
            // again.
            _eventSubscriber.Unsubscribe(EventIDs.UpdateTestStatus, OnTestStatusUpdated);
        }

        public void StopTest()
        {
            _testModel.StopRun();
        }

        //the click event @ the stop button on clicked from UI
        public void stopButtonClicked()
        {
            // Does the same as StopTest: both only ask the model to stop its run.
            _testModel.StopRun();
        }

        public void ToggleButtonState(bool isEnable)
        {
            _eventPublisher.Publish(new ToggleButtonStateEventArgs(isEnable), EventIDs.ToggleButtonState);
        }

        public void OnPercentUpdate(int percentValue)
        {
            // OnReceivedPercentage, subscribed in LoadUIPage, receives this event and passes the
            // value to the view.
            _eventPublisher.Publish(new TestPercentageUpdatedEventArgs(percentValue), EventIDs.TestPercentageUpdated);
        }

        public void Unload()
        {
            // Removes the handlers from LoadUIPage and from every sampler run alike.
            _eventSubscriber.UnsubscribeAll();
        }

        public void SetModel(ITestModel testModel)
        {
            this._testModel = testModel;
        }

        private void OnErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            _errorDisplay.Show(s.ErrorId, AppErrorCategoryList.Instance.GetItembyKey(AppErrorCategoryList.TEST_ERROR), ErrorSeverity.Error);
        }

        private void OnStatusMessageDisplayed(object o, StatusMessageDisplayEventArgs s)
        {
            string textMessage = String.Format(s.Message);
            _testView.UpdateStatus(textMessage);
        }

        private void OnResponseCodeDisplayed(object o, Helper.ResponseCodeDisplayEventArgs s)
        {
            _testView.DisplayResponseCode(s.ResponseCode);
        }

        private void OnTestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            // Stores the status before the view refresh, so UpdateTestView sees the new value.
            _testStatus = s.TestStatus;
            UpdateTestView();
        }

        private void OnTestResultGenerated(object o, TestResultGeneratedEventArgs s)
        {
            // A generated result ends the run: the grid is filled first, then StopRun is
            // requested.
            PopulateTestResultsGrid(s.Result);
            StopTest();
        }

        public void PopulateMonitorGrid()
        {
            _testView.ClearMonitorGrid();
            _testView.PopulateMonitorGrid(_testModel.MonitorParameterInfo);
        }

        public void PopulateTestResultsGrid(Parameter_TestResults Parameter_TestResult)
        {
            // The grid is cleared before the single result's cell status is set, so it shows only
            // the latest result. The row-count check below ends the method either way.
            _testView.ClearTestResultsGrid();

            _testView.SetCellStatus(Parameter_TestResult);

            int rowCount = _testView.GetTestResultsGridRowCount();

            if (rowCount == 0)
            {
                return;
            } 
        }
        public void Print(C1FlexGrid testResultsGrid)
        {

            // The preferences path is built by plain string concatenation, so CommonDocumentsPath
            // and PRINT_PREFS_XML_DIR must supply their own separators.
            string newCommonDoc = LocalizedStrings.CommonDocumentsPath;
            string PrefXMLPath =
                newCommonDoc + FlexGridHelper.PRINT_PREFS_XML_DIR +
                @"\TestResultsPrintPrefs.xml";

            // Changes the grid passed in, so its first column stays hidden after printing.
            prepareOfflineGrid(testResultsGrid);

            FlexGridHelper.Helper.PrintGrid(testResultsGrid, PrefXMLPath);
        }


        public C1FlexGrid prepareOfflineGrid(C1FlexGrid TestResultsGrid)
        {
            // Hides column 0 of the caller's grid and expands the view's results grid; the same
            // instance is returned.
            TestResultsGrid.Cols[0].Visible = false;
                      
            _testView.SetTestResultsGridExpanded();           

            return TestResultsGrid;
        }

        private void OnSetTestStarted(object o, System.EventArgs s)
        {

            TestStarted();

        }

        private void TestStarted()
        {
            // Disables the buttons, shows status AST009 and resets progress to 0 for the new run.
            ToggleButtonState(false);

            _testView.UpdateStatus(LocalizedStrings.Get("AST009"));
            _testView.SetPercentComplete(0);
        }

        private void OnMonitorUpdated(object o, MonitorUpdatedEventArgs s)
        {
            lock (lockObject)
            {
                // The clear and refill inside PopulateMonitorGrid happen under the lock, so
                // concurrent updates cannot interleave them.
                PopulateMonitorGrid();
            }
        }

        private void OnReceivedPercentage(object o, TestPercentageUpdatedEventArgs s)
        {
            // The percentage is kept in the field and the same value goes to the view.
            _percentage = s.Percentage;
            int percentageValue = s.Percentage;

            _testView.SetPercentComplete(percentageValue);
        }

        private void OnOpenDialogFile(object o, System.EventArgs s)
        {
        }

        private void OnStopTest(object o, System.EventArgs s)
        {
        }

        private void OnPrintResults(object o, System.EventArgs s)
        {
        }

        private void OnToggleButtonState(object o, ToggleButtonStateEventArgs s)
        {
        }

        private void UpdateTestView()
        {
        }
    }
}
