/*
 * Shows a COM-hosted ECM test page for commanding the starter intake air heater off or on and
 * watching its monitored values. The constructor sets the localized labels, subscribes the page's
 * handlers for status, operation, monitor and error events, and then creates the presenter with
 * the page itself. Host calls (helper, init, start, stop, unload) and the form's load event are
 * passed straight to the presenter, which builds the grid rows, inputs and operations through the
 * ITestView methods. Radio button choices go to the presenter as On or Off values, and the events
 * it publishes come back through the subscribed handlers to update the labels, the input box and
 * the grid.
 */
using System;
using System.Runtime.InteropServices;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using MessageIDs = Torlalor.INSITE.StarterIntakeAirHeaterOverrideTest.MessageIDs;

namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// The test page of the starter intake air heater override test: the heater command (off,
    /// on), the test's status and the monitor grid (smart-starter test timer, intake air heater
    /// relay state). The host starts and stops the test; the page hands its calls and the choice
    /// of the command to its presenter and shows what the presenter publishes.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.StarterIntakeAirHeaterOverrideTestView.1")]
    [Guid("C4F492F4-BE53-4138-AD2C-52FC28B6CBB9")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, ITestView
    {
        private const string ResourceBaseName = "Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest.TestResources";

        /// <summary>
        /// Strings come from the TestResources resource set in this assembly, and every visible
        /// text on the page is looked up here by message ID.
        /// </summary>
        private readonly ILocalizedStringProvider strings = LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(TestView).Assembly);
        private readonly EventPublisher events = new EventPublisher();
        private readonly MonitorGrid monitorGrid;
        private readonly ITestPresenter presenter;

        public TestView()
        {
            InitializeComponent();
            // The wrapper needs the designer-created grid, so it can only be built after
            // InitializeComponent.
            monitorGrid = new MonitorGrid(dgvMonitors);
            Text = lblTitle.Text = strings.GetString(MessageIDs.Title);
            lblSubtitle.Text = strings.GetString(MessageIDs.Subtitle);
            gbxStatus.Text = strings.GetString(MessageIDs.StatusHeader);
            gbxMonitors.Text = strings.GetString(MessageIDs.MonitorsHeader);
            // The status reads Inactive until the first status update arrives.
            lblStatus.Text = strings.GetString(MessageIDs.Inactive);
            // All four handlers are subscribed before the presenter exists, and UnLoad removes
            // them together through UnsubscribeAll.
            events.Subscribe<TestStatusUpdatedEventArgs>(typeof(TestStatusUpdatedEventArgs), OnTestStatusUpdated);
            events.Subscribe<RunOperationEventArgs>(typeof(RunOperationEventArgs), OnRunOperation);
            events.Subscribe<MonitorUpdatedEventArgs>(typeof(MonitorUpdatedEventArgs), OnMonitorUpdated);
            events.Subscribe<ErrorOccurredEventArgs>(typeof(ErrorOccurredEventArgs), OnErrorOccurred);
            presenter = new TestPresenter(this);
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            presenter.SetModel(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // Along with the registry key path, the presenter receives the base page's error
            // display and Kernel.
            presenter.Init(regKeyPath, errorDisplay, Kernel);
        }

        protected override void StartTest()
        {
            presenter.StartTest();
        }

        protected override void StopTest()
        {
            presenter.StopTest();
        }

        protected override void UnLoad()
        {
            // The presenter is unloaded before the handlers are removed. Once UnsubscribeAll has
            // run, no status, monitor or error event changes the page.
            presenter.UnloadUIPage();
            events.UnsubscribeAll();
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            presenter.LoadUIPage();
        }

        #endregion

        #region ITestView

        public MonitorGrid MonitoredParameters
        {
            get { return monitorGrid; }
        }

        /// <summary>
        /// This returns the same MonitorGrid instance as MonitoredParameters.
        /// </summary>
        public MonitorGrid DataGridView
        {
            get { return monitorGrid; }
        }

        public void AddGridRows(int rowCount)
        {
            // Adds rowCount empty rows, then writes the localized Name column header and, in the
            // name column, the value label at MonitorGridRowIndex and the units label in the row
            // below it. After the add, the grid must hold at least MonitorGridRowIndex + 2 rows,
            // or the cell indexer throws.
            dgvMonitors.Rows.Add(rowCount);
            dgvMonitors.Columns[TestConstants.NameColumnIndex].HeaderText = strings.GetString(MessageIDs.MonitorHeaderName);
            dgvMonitors[TestConstants.NameColumnIndex, TestConstants.MonitorGridRowIndex].Value = strings.GetString(MessageIDs.MonitorHeaderValue);
            dgvMonitors[TestConstants.NameColumnIndex, TestConstants.MonitorGridRowIndex + 1].Value = strings.GetString(MessageIDs.MonitorHeaderUnits);
        }

        public void AddInputs()
        {
            gbxInput.Text = strings.GetString(MessageIDs.IntakeAirHeaterState);
            rbOff.Text = strings.GetString(MessageIDs.RadioButtonOff);
            rbOn.Text = strings.GetString(MessageIDs.RadioButtonOn);
        }

        public void AddOperations()
        {
            // Both buttons share OnInputChosen, which tells them apart by sender.
            rbOff.CheckedChanged += OnInputChosen;
            rbOn.CheckedChanged += OnInputChosen;
        }

        #endregion

        /// <summary>
        /// The command chosen (the button that became checked): 0 off, 1 on.
        /// </summary>
        private void OnInputChosen(object sender, EventArgs e)
        {
            // A change of choice raises CheckedChanged on both buttons. Going from Off to On,
            // rbOff reports unchecked and is skipped, while rbOn reports checked and sends On, so
            // the presenter gets one call per change.
            if (((System.Windows.Forms.RadioButton)sender).Checked)
            {
                presenter.RadioButtonClicked(sender == rbOn ? (int)OnOffInputArgument.On : (int)OnOffInputArgument.Off);
            }
        }

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            lblStatus.Text = strings.GetString(StatusMessage(e.Status));
            // The input box follows the presenter's EnableInput flag, so a command can be chosen
            // only in the states the presenter enables.
            gbxInput.Enabled = e.EnableInput;
        }

        /// <summary>
        /// What an operation's error says; an empty one clears it.
        /// </summary>
        private void OnRunOperation(object sender, RunOperationEventArgs e)
        {
            lblMessage.Text = e.Error.Description;
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int column;
            // Parameter IDs with no column in MonitorGrid.Columns are ignored. A known ID updates
            // the value row at its column.
            if (MonitorGrid.Columns.TryGetValue(e.ParameterId, out column))
            {
                monitorGrid[TestConstants.MonitorGridRowIndex, column] = e.Value;
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // When the page has no error display, the error is not shown anywhere.
            if (errorDisplay != null)
            {
                errorDisplay.ShowError(e.Error);
            }
        }

        private static MessageIDs StatusMessage(TestStatus status)
        {
            // Several statuses share one message. Active and TestRunning show Active; Inactive,
            // TestNotStarted and Stopped show Inactive; EnableZeroMode and
            // CommandStatusNotSupported show TestNotSupported. Any status not listed falls to
            // ReadOperationFailed.
            switch (status)
            {
                case TestStatus.Active:
                case TestStatus.TestRunning:
                    return MessageIDs.Active;
                case TestStatus.Inactive:
                case TestStatus.TestNotStarted:
                case TestStatus.Stopped:
                    return MessageIDs.Inactive;
                case TestStatus.TestLimitReached:
                    return MessageIDs.TestLimitReached;
                case TestStatus.ActiveFaults:
                    return MessageIDs.ActiveFaults;
                case TestStatus.TestTimerComplete:
                    return MessageIDs.TestTimerCompleted;
                case TestStatus.EngineSpeedDetected:
                    return MessageIDs.EngineSpeedDetected;
                case TestStatus.EnableZeroMode:
                case TestStatus.CommandStatusNotSupported:
                    return MessageIDs.TestNotSupported;
                default:
                    return MessageIDs.ReadOperationFailed;
            }
        }
    }
}
