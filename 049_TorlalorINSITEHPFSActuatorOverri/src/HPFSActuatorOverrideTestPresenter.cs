using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// Joins the page and the model: the page's start, stop, Apply and Show go to the model; the
    /// status, monitor values and errors the model reports go to the page as the test's texts, and
    /// the ECM's failures to the error display as well. The model reports on its own threads too:
    /// what it reports is handled on the page's thread.
    /// </summary>
    public class HPFSActuatorOverrideTestPresenter : IHPFSActuatorOverrideTestPresenter
    {
        private readonly IHPFSActuatorOverrideTestView testView;
        private IHPFSActuatorOverrideTestModel testModel;
        private IErrorDisplay errors;

        /// <summary>
        /// The last status shown: a stop adds to it.
        /// </summary>
        private string statusText = string.Empty;

        private bool unloaded;

        public HPFSActuatorOverrideTestPresenter(IHPFSActuatorOverrideTestView testView)
        {
            this.testView = testView;
            this.testView.OnInit += Init;
            this.testView.SetModel += SetModel;
            this.testView.LoadUIPage += LoadUIPage;
            this.testView.OnStartTest += StartTest;
            this.testView.OnStopTest += StopTest;
            this.testView.OnApply += Apply;
            this.testView.OnShowPrecondition += ShowPrecondition;
            this.testView.OnUnload += Unload;
        }

        public void SetModel(IHPFSActuatorOverrideTestModel testModel)
        {
            this.testModel = testModel;
            this.testModel.HPFSActuatorOverrideTestStatusUpdated += OnTestStatusUpdated;
            this.testModel.ErrorOccurred += OnErrorOccurred;
            this.testModel.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            this.testModel.MonitorUpdated += OnMonitorUpdated;
            this.testModel.TestStopped += OnTestStopped;
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errors = errorDisplayValue as IErrorDisplay;
            testView.SetTitle(GetText("Title"));
            testView.SetSubtitle(GetText("Subtitle"));
            testView.SetInstructions(GetText("InstructionsHeader"), GetText("Instructions"), GetText("ShowButton"));
            testView.InitializeUI(GetText("StatusHeader"), GetText("PowerModeHeader"), GetText("MonitorsHeader"), GetText("ApplyButton"));
            testView.SetPowerModes(PowerModes);
        }

        /// <summary>
        /// The monitor grid gets a row a monitored parameter (its name, value and unit), which
        /// then follows the ECM; the precondition is checked.
        /// </summary>
        public void LoadUIPage()
        {
            List<string> tokens = testModel.SupportedMonitorParametersList;
            for (int row = 0; row < tokens.Count; row++)
            {
                ParameterDisplayInfo info = testModel.GetParameterDisplayInfo(tokens[row]);
                testView.PopulateMonitorGrid(row + 1, info.DisplayName, info.DisplayUnit);
                testView.UpdateMonitorGridParameterValue(row + 1, testModel.GetDisplayValue(tokens[row]));
            }
            testModel.SetMonitorParameters();
            testModel.CheckPrecondition();
        }

        public void StartTest()
        {
            testModel.StartTest();
        }

        public void StopTest()
        {
            testModel.StopTest();
        }

        /// <summary>
        /// The chosen power mode goes to the model; before the override runs, the page says which
        /// mode Start will use.
        /// </summary>
        public void Apply(int selectedInputOption)
        {
            testModel.Apply(selectedInputOption);
            if (selectedInputOption >= 0 && selectedInputOption < PowerModes.Length && testModel.CurrentTestState != HPFSActuatorOverrideTestState.Running)
            {
                ShowStatus(string.Format(CultureInfo.CurrentCulture, GetText("PowerModeChosen"), PowerModes[selectedInputOption]));
            }
        }

        public void ShowPrecondition()
        {
            testModel.CheckPrecondition();
        }

        /// <summary>
        /// The page goes: the model's reports no longer reach it.
        /// </summary>
        public void Unload()
        {
            unloaded = true;
            if (testModel == null)
            {
                return;
            }
            testModel.HPFSActuatorOverrideTestStatusUpdated -= OnTestStatusUpdated;
            testModel.ErrorOccurred -= OnErrorOccurred;
            testModel.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            testModel.MonitorUpdated -= OnMonitorUpdated;
            testModel.TestStopped -= OnTestStopped;
        }

        private static string[] PowerModes
        {
            get { return new[] { GetText("PowerModeLow"), GetText("PowerModeMedium"), GetText("PowerModeHigh") }; }
        }

        private static string GetText(string name)
        {
            return HPFSActuatorOverrideTestResources.ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        private static string GetStatusText(HPFSActuatorOverrideTestStatus status)
        {
            if (!status.TestEnabled)
            {
                return GetText("NotEnabled");
            }
            switch (status.OverrideStatus)
            {
                case HPFSActuatorOverrideTestConstants.StatusInactive:
                    return GetText("StatusInactive");
                case HPFSActuatorOverrideTestConstants.StatusActive:
                    return GetText("StatusActive");
                case HPFSActuatorOverrideTestConstants.StatusEngineSpeedHigh:
                    return GetText("StatusEngineSpeedHigh");
                default:
                    return GetText("StatusUnknown");
            }
        }

        private void ShowStatus(string text)
        {
            statusText = text;
            testView.UpdateStatusArea(text);
        }

        /// <summary>
        /// Runs the action on the page's thread when it comes to it, in the order the model
        /// reported, unless the page has gone by then.
        /// </summary>
        private void OnPageThread(Action action)
        {
            Control page = testView as Control;
            if (page == null || !page.IsHandleCreated)
            {
                action();
                return;
            }
            page.BeginInvoke((MethodInvoker)delegate
            {
                if (!unloaded)
                {
                    action();
                }
            });
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            OnPageThread(() => ShowStatus(GetStatusText(e.Status)));
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            OnPageThread(() => testView.UpdateStatusArea(statusText + "\n" + GetText("Stopped")));
        }

        /// <summary>
        /// The row of the monitored parameter follows its value.
        /// </summary>
        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int row = testModel.SupportedMonitorParametersList.IndexOf(e.TokenId);
            if (row >= 0)
            {
                OnPageThread(() => testView.UpdateMonitorGridParameterValue(row + 1, e.Value));
            }
        }

        /// <summary>
        /// The status says what went wrong; a value the ECM did not give is shown by the error
        /// display too.
        /// </summary>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            OnPageThread(() =>
            {
                ShowStatus(GetText(e.Error.ToString()));
                if (e.Error != HPFSActuatorOverrideTestError.PowerModeNotSelected && errors != null)
                {
                    errors.ShowError(e.Error);
                }
            });
        }

        /// <summary>
        /// An operation the ECM did not take: said in the status and shown by the error display.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            OnPageThread(() =>
            {
                ShowStatus(GetText(e.Error.ToString()));
                if (errors != null)
                {
                    errors.ShowError(e.Error);
                }
            });
        }
    }
}
