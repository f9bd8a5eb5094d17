using System;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Joins the override's view and model: it answers the view's events, lists the ECM's
    /// injectors, starts the override for the injectors selected and restores them, and shows
    /// the model's status and errors on the view.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        private readonly ITestView testView;
        private ITestModel testModel;
        private ILocalizedStringProvider stringProvider;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// The presenter of the view: it follows the view's events from now on.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            this.testView = testView;
            testView.SetModel += (sender, e) => SetModel(e.TestSetModel);
            testView.Initialize += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            testView.LoadUIPage += (sender, e) => LoadUIPage();
            testView.UnloadUIPage += (sender, e) => Unload();
            testView.OnStartTest += (sender, e) => StartTest();
            testView.OnStopTest += (sender, e) => StopTest();
            testView.StartButtonEnable += SetStartButtonState;
            testView.CanExitRequested += (sender, e) => e.RequestStatus = !IsRunning;
            testView.TestActiveRequested += (sender, e) => e.RequestStatus = IsRunning;
        }

        /// <summary>
        /// The number of injectors the ECM reports (0 when it cannot be read).
        /// </summary>
        public int NumOfInjectors { get; private set; }

        private bool IsRunning
        {
            get { return testModel != null && testModel.CurrentTestState == TestState.Running; }
        }

        public void SetModel(ITestModel testModel)
        {
            this.testModel = testModel;
            if (testModel != null)
            {
                testModel.TestStatusUpdated += OnTestStatusUpdated;
                testModel.ErrorOccurred += OnErrorOccurred;
                testModel.TestStopped += OnTestStopped;
            }
        }

        /// <summary>
        /// Keeps the error display and sets the page's texts.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            stringProvider = LocalizedStringProvider.FromResourceManager(TestConstants.ResourceBaseName, typeof(TestPresenter).Assembly);

            testView.SetTitle(GetString(MessageIDs.Title));
            testView.SetSubtitle(GetString(MessageIDs.Subtitle));
            testView.InitializeUI(GetString(MessageIDs.StatusHeader), GetString(MessageIDs.InjectorsHeader),
                GetString(MessageIDs.SelectButton), GetString(MessageIDs.RestoreButton));
        }

        /// <summary>
        /// Lists the injectors the ECM reports, none selected, and shows the test status.
        /// </summary>
        public void LoadUIPage()
        {
            if (testModel == null)
            {
                return;
            }
            int count;
            NumOfInjectors = int.TryParse(testModel.GetDisplayValue(TestTokens.NumberOfInjectors), NumberStyles.Integer, CultureInfo.InvariantCulture, out count) ? count : 0;
            testView.PopulateInjectors();
            testView.SetSelectButtonState(false);
            testView.SetRestoreButtonState(false);
            testView.UpdateStatusArea(GetStatusText(testModel.CheckTestStatus()));
        }

        /// <summary>
        /// Starts the override for the injectors selected; with none selected the instructions are
        /// shown and nothing is sent. While it runs the selection is locked and Restore offered.
        /// </summary>
        public void StartTest()
        {
            if (testModel == null || IsRunning)
            {
                return;
            }
            uint[] injectors = testView.GetInjectorDetails();
            if (!injectors.Contains((uint)InjectorState.ToolOverride))
            {
                testView.UpdateStatusArea(GetString(MessageIDs.Instructions));
                return;
            }
            if (testModel.StartTest(injectors) == TestState.Running)
            {
                testView.DisableUI(true);
                testView.SetSelectButtonState(false);
                testView.SetRestoreButtonState(true);
            }
        }

        /// <summary>
        /// Restores the injectors: the override stops.
        /// </summary>
        public void StopTest()
        {
            if (IsRunning)
            {
                testModel.StopTest(testView.GetInjectorDetails());
            }
        }

        /// <summary>
        /// A running override is stopped when the page closes.
        /// </summary>
        public void Unload()
        {
            if (testModel == null)
            {
                return;
            }
            StopTest();
            testModel.TestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.TestStopped -= OnTestStopped;
        }

        /// <summary>
        /// Select is offered while an injector is chosen and the override is not running.
        /// </summary>
        public void SetStartButtonState(object sender, StartStatusArgs state)
        {
            testView.SetSelectButtonState(state.StartButtonStatus && !IsRunning);
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            testView.UpdateStatusArea(GetStatusText(e.Status));
        }

        /// <summary>
        /// The override ended (restored, or aborted by the ECM): the selection is free again.
        /// </summary>
        private void OnTestStopped(object sender, EventArgs e)
        {
            testView.DisableUI(false);
            testView.SetRestoreButtonState(false);
            testView.SetSelectButtonState(testView.GetInjectorDetails().Contains((uint)InjectorState.ToolOverride));
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            if (errorDisplay != null)
            {
                errorDisplay.ShowError(e.Error);
            }
        }

        private string GetString(MessageIDs id)
        {
            return stringProvider.GetString(id);
        }

        /// <summary>
        /// The text of a status the ECM reports.
        /// </summary>
        private string GetStatusText(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Active:
                    return GetString(MessageIDs.Active);
                case TestStatus.ABORT_ENGINE:
                    return GetString(MessageIDs.TestStatus3);
                case TestStatus.ABORT_FUEL:
                    return GetString(MessageIDs.TestStatus4);
                case TestStatus.ABORT_I2CM:
                    return GetString(MessageIDs.TestStatus5);
                default:
                    return GetString(MessageIDs.Inactive);
            }
        }
    }
}
