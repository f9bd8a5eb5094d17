using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Joins the page and the test's logic: fills the page's texts and monitor grid, starts and
    /// stops the test, passes the entered fuel level on and applies it, and shows the status,
    /// the messages, the monitors and the errors the model reports.
    /// </summary>
    public class FuelLevelOverrideTestPresenter : ITestPresenter
    {
        private static ResourceManager resources;
        private readonly ITestView view;
        private ITestModel model;
        private ILocalizedStringProvider strings;
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// The presenter of the page; it listens to the page's events.
        /// </summary>
        public FuelLevelOverrideTestPresenter(ITestView testView)
        {
            view = testView;
            view.SetModel += SetModel;
            view.Initialize += (regKeyPath, display, kernel) => Init(regKeyPath, display, kernel);
            view.LoadUIPage += LoadUIPage;
            view.UnloadUIPage += Unload;
            view.OnStartTest += StartTest;
            view.OnStopTest += StopTest;
            view.TestActiveRequested += IsTestActive;
            view.CanExitRequested += () => !IsTestActive();
        }

        public TestState CurrentTestState
        {
            get { return model == null ? TestState.Initialize : model.CurrentTestState; }
        }

        public void SetModel(ITestModel testModel)
        {
            model = testModel;
        }

        /// <summary>
        /// Keeps the error display, reads the texts from the test's resources and listens to the
        /// model (set before).
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            strings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            strings.StringTable = resources ?? (resources = new ResourceManager("Torlalor.INSITE.FuelLevelOverrideTest.TestResources", typeof(FuelLevelOverrideTestPresenter).Assembly));
            model.TestStatusUpdated += OnTestStatusUpdated;
            model.StatusMessageUpdated += OnStatusMessageUpdated;
            model.ErrorOccurred += OnErrorOccurred;
            model.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            model.MonitorUpdated += OnMonitorUpdated;
            model.ApplyButtonEnable += OnApplyButtonEnable;
        }

        /// <summary>
        /// Shows the texts, the monitor grid's names and units and the instructions; the fuel level
        /// is applied once the test runs.
        /// </summary>
        public void LoadUIPage()
        {
            view.SetTitle(Text(MessageIDs.Title));
            view.SetSubtitle(Text(MessageIDs.Subtitle));
            view.InitializeUI(Text(MessageIDs.ApplyButton), Text(MessageIDs.Inputs), Text(MessageIDs.Status), Text(MessageIDs.Monitor), Text(MessageIDs.FuelLevelOverride));
            view.WriteGridHeader(Text(MessageIDs.NameHeader), Text(MessageIDs.ValueHeader), Text(MessageIDs.UnitsHeader));
            List<string> monitors = model.SupportedMonitorParametersList;
            for (int index = 0; index < monitors.Count; index++)
            {
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(monitors[index]);
                view.PopulateMonitorGrid(TestConstants.RoWOfMonitorParamater1 + index, info.DisplayName, info.DisplayUnit);
            }

            view.UpdateStatusArea(Text(MessageIDs.Instructions));
            ChangeStartButtonState(false);
        }

        public void StartTest()
        {
            if (!IsTestActive())
            {
                model.StartTest();
            }
        }

        public void StopTest()
        {
            if (IsTestActive())
            {
                model.StopTest();
            }
        }

        public void ApplyNewValue()
        {
            model.SendOperationForNewValue();
        }

        /// <summary>
        /// The page's only button of its own, apply, which starts the override on the ECM.
        /// </summary>
        public void ChangeStartButtonState(bool isEnable)
        {
            view.UpdateApplyButtonState(isEnable);
        }

        public void SetUserInput(int numericUpDownValue)
        {
            model.SetUserInput = numericUpDownValue;
        }

        /// <summary>
        /// The page closes: the model is no longer listened to (a stop that fails now shows no error
        /// after the page), and a running test is stopped.
        /// </summary>
        public void Unload()
        {
            if (model == null)
            {
                return;
            }

            model.TestStatusUpdated -= OnTestStatusUpdated;
            model.StatusMessageUpdated -= OnStatusMessageUpdated;
            model.ErrorOccurred -= OnErrorOccurred;
            model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            model.MonitorUpdated -= OnMonitorUpdated;
            model.ApplyButtonEnable -= OnApplyButtonEnable;
            StopTest();
            model = null;
        }

        private bool IsTestActive()
        {
            return CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// The text of a message, by its number.
        /// </summary>
        private string Text(MessageIDs id)
        {
            return strings.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The override's status as the ECM reports it: active (MsgID3100), inactive (MsgID3101) or
        /// complete (MsgID3102).
        /// </summary>
        private void OnTestStatusUpdated(object sender, TestStatus status)
        {
            switch (status)
            {
                case TestStatus.Active:
                    view.UpdateStatusArea(Text(MessageIDs.MsgID3100));
                    break;
                case TestStatus.Inactive:
                    view.UpdateStatusArea(Text(MessageIDs.MsgID3101));
                    break;
                case TestStatus.Complete:
                    view.UpdateStatusArea(Text(MessageIDs.MsgID3102));
                    break;
            }
        }

        private void OnStatusMessageUpdated(object sender, MessageIDs message)
        {
            view.UpdateStatusArea(Text(message));
        }

        private void OnApplyButtonEnable(object sender, bool isEnable)
        {
            ChangeStartButtonState(isEnable);
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                view.UpdateMonitorGridParameterValue(TestConstants.RoWOfMonitorParamater1 + index, e.Value);
            }
        }

        /// <summary>
        /// A read or a stop that failed: its code goes to the error display.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay.ShowError(e.Error);
        }

        /// <summary>
        /// A fuel level the ECM did not take goes to the error display and the status area
        /// (MsgID3009); a monitor's read that failed to the status area (MsgID3111).
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            if (e.Error == RunOperationEventError.ReadOperationFailed)
            {
                view.UpdateStatusArea(Text(MessageIDs.MsgID3111));
                return;
            }

            errorDisplay.ShowError(e.Error);
            view.UpdateStatusArea(Text(MessageIDs.MsgID3009));
        }
    }
}
