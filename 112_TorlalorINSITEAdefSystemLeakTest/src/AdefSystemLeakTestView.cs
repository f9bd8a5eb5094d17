using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Common.Enums;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The test's page: Start and Stop run the test logic's start and stop, the status area tells
    /// the test's progress, whether the ECM enables the test and the doser's state, and the
    /// monitor grid shows the test counts, the test status and the DEF pressure.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.ADEFSystemLeakTestView.1")]
    [Guid("DBDFCF4B-DDE4-434B-A84F-4ACD738224AC")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AdefSystemLeakTestView : ECMTestPage
    {
        private IAdefSystemLeakTestLogic logic;

        private bool testRunning;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public AdefSystemLeakTestView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The helper is the test logic; the page follows its events.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            logic = GetDocument<IAdefSystemLeakTestLogic>(pUnkHelper);
            logic.MonitorUpdated += Logic_MonitorUpdated;
            logic.TestStatusUpdated += Logic_TestStatusUpdated;
            logic.TestStatusUpdatedWhileTestRunning += Logic_TestStatusUpdated;
            logic.ErrorOccurred += Logic_ErrorOccurred;
        }

        /// <summary>
        /// Sets the page's texts and fills the monitor grid with the values read from the ECM.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            Text = lblTitle.Text = GetText("Title");
            lblInstructions.Text = GetText("Instructions");
            btnStart.Text = GetText("Start");
            btnStop.Text = GetText("Stop");
            gbxStatus.Text = GetText("Status");
            gbxMonitors.Text = GetText("Monitors");
            lblDoserState.Text = Jalrovio.Properties.Resources.ParameterDoserState;

            ShowParameter(AdefSystemLeakTestConstant.MonitorGridRowIndex, AdefSystemLeakTestToken.TestCounts);
            ShowParameter(AdefSystemLeakTestConstant.StatusRowIndex, AdefSystemLeakTestToken.TestStatus);
            ShowParameter(AdefSystemLeakTestConstant.PressureRowIndex, AdefSystemLeakTestToken.DefPressure);
            UpdateButtons();
        }

        protected override void UnLoad()
        {
            if (logic != null)
            {
                logic.MonitorUpdated -= Logic_MonitorUpdated;
                logic.TestStatusUpdated -= Logic_TestStatusUpdated;
                logic.TestStatusUpdatedWhileTestRunning -= Logic_TestStatusUpdated;
                logic.ErrorOccurred -= Logic_ErrorOccurred;
                logic = null;
            }
        }

        /// <summary>
        /// Starts the test; the status area tells whether it started.
        /// </summary>
        protected override void StartTest()
        {
            TestStatusValue status = logic.StartTest();
            testRunning = status == TestStatusValue.Started;
            switch (status)
            {
                case TestStatusValue.Started:
                    SetStatus(GetText("TestStarted"));
                    break;
                case TestStatusValue.NotStarted:
                    SetStatus(GetText("TestNotStarted"));
                    break;
                default:
                    SetStatus(GetText("TestUndefined"));
                    break;
            }
            UpdateButtons();
        }

        protected override void StopTest()
        {
            try
            {
                logic.StopTest();
                SetStatus(GetText("TestStopped"));
            }
            catch (Exception ex)
            {
                errorDisplay?.ShowError(ex);
            }
            testRunning = false;
            UpdateButtons();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            StartTest();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopTest();
        }

        /// <summary>
        /// A monitored value: the grid row of the token, the test's enable state or the doser's
        /// state; a final test status (1 passed, -1 failed) ends the test.
        /// </summary>
        private void Logic_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            switch (e.ParameterID)
            {
                case AdefSystemLeakTestToken.TestCounts:
                    ShowValue(AdefSystemLeakTestConstant.MonitorGridRowIndex, e.ParameterID);
                    break;
                case AdefSystemLeakTestToken.TestStatus:
                    ShowValue(AdefSystemLeakTestConstant.StatusRowIndex, e.ParameterID);
                    if (testRunning && (e.Value == "1" || e.Value == "-1"))
                    {
                        testRunning = false;
                        SetStatus(e.Value == "1" ? Jalrovio.Properties.Resources.TestCompletedPassed : Jalrovio.Properties.Resources.TestCompletedFailed);
                        UpdateButtons();
                    }
                    break;
                case AdefSystemLeakTestToken.DefPressure:
                    ShowValue(AdefSystemLeakTestConstant.PressureRowIndex, e.ParameterID);
                    break;
                case AdefSystemLeakTestToken.TestEnable:
                    lblTestEnable.Text = e.Value;
                    break;
                case AdefSystemLeakTestToken.DoserState:
                    lblDoserState.Text = Jalrovio.Properties.Resources.ParameterDoserState + ": " + DoserStateText(e.Value);
                    break;
            }
        }

        /// <summary>
        /// The test status reported: the status and counts rows are read again.
        /// </summary>
        private void Logic_TestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            ShowValue(AdefSystemLeakTestConstant.StatusRowIndex, AdefSystemLeakTestToken.TestStatus);
            ShowValue(AdefSystemLeakTestConstant.MonitorGridRowIndex, AdefSystemLeakTestToken.TestCounts);
            if (testRunning && e.Status == TestStatusValue.Underway)
            {
                SetStatus(GetText("TestUnderway"));
            }
        }

        private void Logic_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay?.ShowError(e.Error);
        }

        private void ShowParameter(int row, string token)
        {
            gridMonitor[row, AdefSystemLeakTestConstant.NameColumnIndex] = logic.GetParameterDisplayInfo(token).DisplayName;
            ShowValue(row, token);
        }

        /// <summary>
        /// Shows a token's display value ("value, units") in the value and units cells of its row.
        /// </summary>
        private void ShowValue(int row, string token)
        {
            string[] parts = logic.GetDisplayValue(token).Split(new[] { AdefSystemLeakTestConstant.Comma }, 2, StringSplitOptions.None);
            gridMonitor[row, AdefSystemLeakTestConstant.ValueColumnIndex] = parts[0].Trim();
            gridMonitor[row, AdefSystemLeakTestConstant.UnitsColumnIndex] = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        }

        private void SetStatus(string text)
        {
            rtbStatus.Text = text;
        }

        private void UpdateButtons()
        {
            btnStart.Enabled = !testRunning && logic.IsTestSupported();
            btnStop.Enabled = testRunning;
        }

        /// <summary>
        /// The text of a doser state the ECM reports; a number no state has, as it is.
        /// </summary>
        private static string DoserStateText(string value)
        {
            int number;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && Enum.IsDefined(typeof(DoserState), number))
            {
                return GetText("DoserState" + (DoserState)number);
            }
            return value;
        }

        private static string GetText(string name)
        {
            return Jalrovio.Properties.Resources.ResourceManager.GetString(name, Jalrovio.Properties.Resources.Culture);
        }
    }
}
