using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Events.Proxies;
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
        public AftertreatmentDPFRestrictionTestPresenter(IAftertreatmentDPFRestrictionTestView testView) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks whether the presenter is ready.
        /// </summary>
        /// <returns>True if the presenter is ready.</returns>
        private bool IsPresenterReady()
        {
            // Returns true with no checks, so any caller that waits for the presenter to be ready
            // always goes ahead.
            return true;
        }

        /// <summary>
        /// Sets the model instance.
        /// </summary>
        /// <param name="testModel">The presenter model.</param>
        public void SetModel(IAftertreatmentDPFRestrictionTestModel testModel) { }

        /// <summary>
        /// This method is called when the user interface page loads.
        /// </summary>
        public void LoadUIPage() { }

        /// <summary>
        /// This method is called when the test UI is displayed.
        /// </summary>
        public void ShownUIPage() { }

        /// <summary>
        /// This method is called when a filter condition is selected.
        /// </summary>
        /// <param name="cmbBoxFilterCondition">Reference to Combobox containing filter conditions.</param>
        public void FilterConditionSelected(ComboBox cmbBoxFilterCondition) { }

        /// <summary>
        /// Initializes the presenter.
        /// </summary>
        /// <param name="regKeyPath">The key to the section of the registry described by INSITE's SF file.</param>
        /// <param name="errorDisplayValue">A reference used to display any errors to the user (reference to MainFrame).</param>
        /// <param name="kernel">The local communication class that all the tests in INSITE use to communicate with the ECM.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel) { }

        /// <summary>
        /// Checks whether the test can be started.
        /// </summary>
        /// <returns>True if the test can be started.</returns>
        private bool CanStartTest()
        {
            // Returns true unconditionally, so a start guard built on this never blocks the test
            // from starting.
            return true;
        }

        /// <summary>
        /// Starts the Dpf Restriction test.
        /// </summary>
        public void StartTest() { }

        /// <summary>
        /// Stops the Dpf Restriction test cyclic monitoring if running.
        /// </summary>
        public void StopTest() { }

        /// <summary>
        /// Called when the DPF Restriction Test case unloads.
        /// </summary>
        public void Unload() { }

        /// <summary>
        /// CNL kernel uses this function to send error and event information.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="ErrorOccurredEventArgs" /> instance containing the event data.</param>
        private void Client_OnErrorOccurred(object o, ErrorOccurredEventArgs s) { }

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
        private void Instance_RunOperationCompleted(object o, RunOperationEventArgs s) { }

        /// <summary>
        /// Handles TestStatusUpdated event from the model.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="TestStatusUpdatedEventArgs"/> instance containing the event data.</param>
        private void Model_TestStatusUpdated(object o, TestStatusUpdatedEventArgs s) { }

        /// <summary>
        /// Handles MonitoringUpdated event from the model.
        /// </summary>
        /// <param name="o">The object containing the event.</param>
        /// <param name="s">The <see cref="MonitorUpdatedEventArgs"/> instance containing the event data.</param>
        private void Model_MonitoringUpdated(object o, MonitorUpdatedEventArgs s) { }

        /// <summary>
        /// Called when the [application is closed].
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_Closed(object o, System.EventArgs s) { }

        /// <summary>
        /// Handles the Click event of the btnMonitorStart control.
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_btnMonitorStart_Click(object o, System.EventArgs s) { }

        /// <summary>
        /// Handles the Click event of the btnStop control.
        /// </summary>
        /// <param name="o">The reference to the object that invoked the event.</param>
        /// <param name="s">The arguments from the event.</param>
        private void View_btnStop_Click(object o, System.EventArgs s) { }

        /// <summary>
        /// Function to update Enable/disable status of Start Monitor button.
        /// </summary>
        private void UpdateMonitorEnableState() { }

        /// <summary>
        /// Function to update Visible/Enable states for Stop button.
        /// </summary>
        private void UpdateStopState() { }

        /// <summary>
        /// Function to update Visible/Enable states for Clear Filter button.
        /// </summary>
        private void UpdateClearFilterState() { }

        /// <summary>
        /// Function to update Enable Condition Drop down Menu status.
        /// </summary>
        private void UpdateConditionSelectionState() { }

        /// <summary>
        /// Function to update the states of the test page controls.
        /// </summary>
        private void UpdateControlStates() { }

        /// <summary>
        /// Gets the external CSV file name.
        /// </summary>
        /// <returns>The external CSV file name.</returns>
        public string GetExternalCSVFileName()
        {
            // A caller that builds the CSV path from this name gets null here and has to check for
            // it before joining it to the project or DPFRT folder.
            return null;
        }

        /// <summary>
        /// Gets the current date and time string.
        /// </summary>
        /// <returns>A string variable with the current date and time.</returns>
        private string GetCurrentDateAndTime()
        {
            // Returns null rather than a formatted stamp, so any string built by appending this
            // result gets no date or time text.
            return null;
        }
        #endregion
    }
}
