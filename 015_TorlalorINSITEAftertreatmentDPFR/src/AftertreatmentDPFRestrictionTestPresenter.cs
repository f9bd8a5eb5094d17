using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Events.Proxies;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using System.Linq;
using System.CodeDom;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Presenter layer for Aftertreatment DPF Restriction.
    /// </summary>
    /// <remarks>
    /// This class handles all of the test case logic for the Aftertreatment DPF Restriction Test.
    /// </remarks>
    /// <seealso cref="Torlalor.INSITE.AftertreatmentDPFRestrictionTest.IAftertreatmentDPFRestrictionTestPresenter" />
    public class AftertreatmentDPFRestrictionTestPresenter : IAftertreatmentDPFRestrictionTestPresenter
    {
        #region Class Data Members

        /// <summary>
        /// The test case view.
        /// Encapsulates all of the information required to display the user interface.
        /// </summary>
        private IAftertreatmentDPFRestrictionTestView testView;

        /// <summary>
        /// Presenter Model.
        /// Abstracts all of the business logic and functionality of the test case for use by the Presenter.
        /// </summary>
        private IAftertreatmentDPFRestrictionTestModel model;

        /// <summary>The provider used to retrieve strings from CNL</summary>
        private ILocalizedStringProvider localizedStringProvider;

        /// <summary>
        /// Object holding the Datalink connection, security and kernel for RP1210 communication.
        /// </summary>
        private object kernel;

        /// <summary>
        /// A reference to the event publisher.
        /// </summary>
        private IEventPublisher eventPublisher;

        /// <summary>
        /// A reference to the error display object.
        /// </summary>
        private IErrorDisplay errorDisplay;

        /// <summary>
        /// The connection lost event proxy.
        /// </summary>
        private IConnectionLostEventsProxy connectionLostProxy;

        /// <summary>
        /// The event subscriber.
        /// </summary>
        private IEventSubscriber eventListener;

        /// <summary>
        /// The index map dictionary, maps of index string name to index number (row index number in the grid).
        /// </summary>
        private Dictionary<string, int> indexMap = null;

        /// <summary>
        /// A flag to represent if a filter condition has been selected. Will remain true after selecting a filter condition.
        /// </summary>
        private bool isAConditionSelected = false;

        /// <summary>
        /// Stores the path of Project Folder.
        /// </summary>
        private string projectFolder = null;

        /// <summary>
        /// Stores the path of DPF Restriction data folder.
        /// </summary>
        private string DPFRT_folder = null;
        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AftertreatmentDPFRestrictionTestPresenter"/> class.
        /// </summary>
        public AftertreatmentDPFRestrictionTestPresenter() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AftertreatmentDPFRestrictionTestPresenter"/> class.
        /// </summary>
        /// <param name="testView">A reference to the test case view.</param>
        public AftertreatmentDPFRestrictionTestPresenter(IAftertreatmentDPFRestrictionTestView testView)
        {
            this.testView = testView;

            // Wire up the view's events.
            this.testView.SetModel += this.SetModel;
            this.testView.OnInit += this.Init;
            this.testView.LoadUIPage += this.LoadUIPage;
            this.testView.OnStartTest += this.StartTest;
            this.testView.OnStopTest += this.StopTest;
            this.testView.Unload += this.Unload;
            this.testView.ExecuteCallbackForIsTestActive += this.IsTestActive;
            this.testView.ExecuteCallbackForCanExitTest += this.CanExitTest;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks whether the presenter is ready.
        /// </summary>
        /// <returns>True if the presenter is ready.</returns>
        private bool IsPresenterReady()
        {
            // Ready once it has its model and the page's texts.
            return this.model != null && this.localizedStringProvider != null;
        }

        /// <summary>
        /// Sets the model instance.
        /// </summary>
        /// <param name="testModel">The presenter model.</param>
        public void SetModel(IAftertreatmentDPFRestrictionTestModel testModel)
        {
            this.model = testModel;
        }

        /// <summary>
        /// This method is called when the user interface page loads.
        /// </summary>
        public void LoadUIPage()
        {
            if (!this.IsPresenterReady())
            {
                return;
            }

            try
            {
                // A row for each monitored parameter, once.
                this.indexMap = new Dictionary<string, int>();
                foreach (string parameter in this.model.SupportedMonitorParametersList)
                {
                    if (!this.indexMap.ContainsKey(parameter))
                    {
                        this.indexMap.Add(parameter, this.indexMap.Count + 1);
                    }
                }

                this.testView.SetMonitorGridRowCount(this.indexMap.Count + 1);
                foreach (KeyValuePair<string, int> row in this.indexMap)
                {
                    ParameterDisplayInfo displayInfo = this.model.GetParameterDisplayInfo(row.Key);
                    this.testView.PopulateMonitorGrid(row.Value, displayInfo.DisplayName, displayInfo.DisplayUnits);
                }

                this.UpdateControlStates();
            }
            catch (Exception ex)
            {
                this.errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// This method is called when the test UI is displayed.
        /// </summary>
        public void ShownUIPage()
        {
            // The grid follows the ECM while the page is shown.
            if (this.IsPresenterReady())
            {
                this.model.SetMonitorParameters();
            }
        }

        /// <summary>
        /// This method is called when a filter condition is selected.
        /// </summary>
        /// <param name="cmbBoxFilterCondition">Reference to Combobox containing filter conditions.</param>
        public void FilterConditionSelected(ComboBox cmbBoxFilterCondition)
        {
            if (cmbBoxFilterCondition.SelectedIndex < 0 || !this.IsPresenterReady())
            {
                return;
            }

            // After cleaning the filter is clean; before it, the ECM takes its own condition.
            this.isAConditionSelected = true;
            this.model.SetFilterCondition(cmbBoxFilterCondition.SelectedIndex == (int)AftertreatmentDPFRestrictionTestFilterCondition.AfterCleaning
                ? StringConstants.Clean : StringConstants.Default);
            AftertreatmentDPFRestrictionTestOutputFileData fileData = this.model.GetExternalFileData();
            fileData.FilterConditionDispName = this.GetString(AftertreatmentDPFRestrictionTestString.headerFilterCondition);
            fileData.FilterConditionValue = cmbBoxFilterCondition.Text;
            this.UpdateControlStates();
        }

        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        /// <param name="regKeyPath">The key to the section of the registry described by INSITE's SF file.</param>
        /// <param name="errorDisplayValue">A reference used to display any errors to the user (reference to MainFrame).</param>
        /// <param name="kernel">The local communication class that all the tests in INSITE use to communicate with the ECM.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            try
            {
                this.errorDisplay = errorDisplayValue as IErrorDisplay;
                this.kernel = kernel;
                this.localizedStringProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
                this.localizedStringProvider.StringTable = Resources.ResourceManager;

                // The test's log goes to the DPFRT folder of the user's INSITE folder.
                string libraries = null;
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AftertreatmentDPFRestrictionTestConstants.UserRegPath))
                {
                    libraries = key == null ? null : key.GetValue(AftertreatmentDPFRestrictionTestConstants.RegkeyPath) as string;
                }
                this.projectFolder = string.IsNullOrEmpty(libraries) ? AftertreatmentDPFRestrictionTestConstants.DefaultPath
                    : libraries.TrimEnd(AftertreatmentDPFRestrictionTestConstants.DoubleSlash[0]) + AftertreatmentDPFRestrictionTestConstants.DoubleSlash;
                this.DPFRT_folder = this.projectFolder + AftertreatmentDPFRestrictionTestConstants.DPFRT_FolderName;

                this.model.ErrorOccurred += this.Client_OnErrorOccurred;
                this.model.ErrorOccurredInOperation += this.Instance_RunOperationCompleted;
                this.model.AftertreatmentDPFRestrictionTestStatusUpdated += this.Model_TestStatusUpdated;
                this.model.MonitorUpdated += this.Model_MonitoringUpdated;
                this.model.TestStopped += this.Model_TestStopped;

                this.testView.SetTitle(this.GetString(AftertreatmentDPFRestrictionTestString.Title));
                this.testView.SetSubtitle(this.GetString(AftertreatmentDPFRestrictionTestString.Subtitle));
                this.testView.InitializeUI(this.GetString(AftertreatmentDPFRestrictionTestString.StatusHeader),
                    this.GetString(AftertreatmentDPFRestrictionTestString.MonitorsHeader),
                    this.GetString(AftertreatmentDPFRestrictionTestString.MonitorHeaderCol1),
                    this.GetString(AftertreatmentDPFRestrictionTestString.MonitorHeaderCol2),
                    this.GetString(AftertreatmentDPFRestrictionTestString.MonitorHeaderCol3),
                    this.GetString(AftertreatmentDPFRestrictionTestString.DieselParticulateFilterHeader),
                    this.GetString(AftertreatmentDPFRestrictionTestString.DPFBeforeCleaning),
                    this.GetString(AftertreatmentDPFRestrictionTestString.DPFAfterCleaning));
                this.testView.UpdateStatusArea(this.GetString(AftertreatmentDPFRestrictionTestString.Instructions));
            }
            catch (Exception ex)
            {
                this.errorDisplay?.ShowError(ex);
            }
        }

        /// <summary>
        /// Checks whether the test can be started.
        /// </summary>
        /// <returns>True if the test can be started.</returns>
        private bool CanStartTest()
        {
            // A filter condition is chosen and no test runs.
            return this.IsPresenterReady() && this.isAConditionSelected && !this.IsTestActive();
        }

        /// <summary>
        /// Starts the Dpf Restriction test.
        /// </summary>
        public void StartTest()
        {
            if (!this.CanStartTest())
            {
                // Without a filter condition the instructions say what to do.
                if (this.IsPresenterReady() && !this.isAConditionSelected)
                {
                    this.testView.UpdateStatusArea(this.GetString(AftertreatmentDPFRestrictionTestString.Instructions));
                }
                return;
            }

            if (this.testView.DisplayWarningMessage(this.GetString(AftertreatmentDPFRestrictionTestString.WarningMessage),
                this.GetString(AftertreatmentDPFRestrictionTestString.Title)) != DialogResult.OK)
            {
                return;
            }

            try
            {
                this.model.GetExternalFileData().FilePath = this.DPFRT_folder + AftertreatmentDPFRestrictionTestConstants.DoubleSlash + this.GetExternalCSVFileName();
                this.model.StartTest();
            }
            catch (Exception ex)
            {
                this.errorDisplay?.ShowError(ex);
            }
            this.UpdateControlStates();
        }

        /// <summary>
        /// Stops the Dpf Restriction test cyclic monitoring if running.
        /// </summary>
        public void StopTest()
        {
            if (this.IsTestActive())
            {
                try
                {
                    this.model.StopTest();
                }
                catch (Exception ex)
                {
                    this.errorDisplay?.ShowError(ex);
                }
            }
            if (this.IsPresenterReady())
            {
                this.UpdateControlStates();
            }
        }

        /// <summary>
        /// Called when the DPF Restriction Test case unloads.
        /// </summary>
        public void Unload()
        {
            this.StopTest();
            if (this.model != null)
            {
                this.model.AbortSilmulatorThread();
                this.model.ErrorOccurred -= this.Client_OnErrorOccurred;
                this.model.ErrorOccurredInOperation -= this.Instance_RunOperationCompleted;
                this.model.AftertreatmentDPFRestrictionTestStatusUpdated -= this.Model_TestStatusUpdated;
                this.model.MonitorUpdated -= this.Model_MonitoringUpdated;
                this.model.TestStopped -= this.Model_TestStopped;
            }
            this.model = null;
        }

        /// <summary>
        /// The host asks whether the test runs before it leaves the page.
        /// </summary>
        private bool IsTestActive()
        {
            return this.model != null && this.model.GetCurrentTestState() == AftertreatmentDPFRestrictionTestState.Running;
        }

        private bool CanExitTest()
        {
            return !this.IsTestActive();
        }

        /// <summary>
        /// CNL kernel uses this function to send error and event information.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="ErrorOccurredEventArgs" /> instance containing the event data.</param>
        private void Client_OnErrorOccurred(object o, ErrorOccurredEventArgs s)
        {
            this.errorDisplay?.ShowError(s.Error);
        }

        /// <summary>
        /// Sets the button visibility and disable/enable status based on the run operation event error.
        /// </summary>
        /// <remarks>
        /// This function will be called on successful/failed completion of both Cyclic Update
        /// and OneShot Monitor operations. It will update the states of buttons and combobox
        /// on DPF Restriction UI test case accordingly.
        /// </remarks>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="RunOperationEventArgs"/> instance containing the event data.</param>
        private void Instance_RunOperationCompleted(object o, RunOperationEventArgs s)
        {
            this.errorDisplay?.ShowError(s.Error);
            this.UpdateControlStates();
        }

        /// <summary>
        /// Handles TestStatusUpdated event from the model.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="TestStatusUpdatedEventArgs"/> instance containing the event data.</param>
        private void Model_TestStatusUpdated(object o, TestStatusUpdatedEventArgs s)
        {
            this.testView.UpdateStatusArea(this.GetString(Resources.StatusText(s.Status)));
        }

        /// <summary>
        /// The test has ended (stopped, or ended by the ECM): the filter condition can be chosen again.
        /// </summary>
        private void Model_TestStopped(object o, System.EventArgs s)
        {
            this.UpdateControlStates();
        }

        /// <summary>
        /// Handles MonitoringUpdated event from the model.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="MonitorUpdatedEventArgs"/> instance containing the event data.</param>
        private void Model_MonitoringUpdated(object o, MonitorUpdatedEventArgs s)
        {
            int row;
            if (this.indexMap != null && this.indexMap.TryGetValue(s.ParameterId, out row))
            {
                this.testView.UpdateMonitorGridParameterValue(row, s.Value);
            }
        }

        /// <summary>
        /// Called when the [application is closed].
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_Closed(object o, System.EventArgs s)
        {
            this.Unload();
        }

        /// <summary>
        /// Handles the Click event of the btnMonitorStart control.
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_btnMonitorStart_Click(object o, System.EventArgs s)
        {
            this.StartTest();
        }

        /// <summary>
        /// Handles the Click event of the btnStop control.
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_btnStop_Click(object o, System.EventArgs s)
        {
            this.StopTest();
        }

        /// <summary>
        /// Function to update Enable/disable status of Start Monitor button.
        /// </summary>
        private void UpdateMonitorEnableState()
        {
            // The page's start is the host's: the progress bar shows the test running.
            if (this.IsTestActive())
            {
                this.testView.EnableProgressBar();
            }
            else
            {
                this.testView.DisableProgressBar();
            }
        }

        /// <summary>
        /// Function to update Visible/Enable states for Stop button.
        /// </summary>
        private void UpdateStopState()
        {
            // The page has no Stop button: the host's bar stops the test.
        }

        /// <summary>
        /// Function to update Visible/Enable states for Clear Filter button.
        /// </summary>
        private void UpdateClearFilterState()
        {
            // The page has no Clear Filter button: a chosen filter condition stays chosen.
        }

        /// <summary>
        /// Function to update Enable Condition Drop down Menu status.
        /// </summary>
        private void UpdateConditionSelectionState()
        {
            if (this.IsTestActive())
            {
                this.testView.DisableFilterCondition();
            }
            else
            {
                this.testView.EnableFilterCondition();
            }
        }

        /// <summary>
        /// Function to update the states of the test page controls.
        /// </summary>
        private void UpdateControlStates()
        {
            this.UpdateMonitorEnableState();
            this.UpdateStopState();
            this.UpdateClearFilterState();
            this.UpdateConditionSelectionState();
        }

        /// <summary>
        /// Gets the external CSV file name.
        /// </summary>
        /// <returns>The external CSV file name.</returns>
        public string GetExternalCSVFileName()
        {
            return string.Format(CultureInfo.InvariantCulture, this.model.GetExternalFileData().FileNameFormat, this.GetCurrentDateAndTime());
        }

        /// <summary>
        /// Gets the current date and time string.
        /// </summary>
        /// <returns>A string variable with the current date and time.</returns>
        private string GetCurrentDateAndTime()
        {
            return DateTime.Now.ToString(AftertreatmentDPFRestrictionTestConstants.DateTimeFormat, CultureInfo.InvariantCulture);
        }

        private string GetString(AftertreatmentDPFRestrictionTestString text)
        {
            return this.localizedStringProvider.GetLocalizedString(text.ToString());
        }
        #endregion
    }
}
