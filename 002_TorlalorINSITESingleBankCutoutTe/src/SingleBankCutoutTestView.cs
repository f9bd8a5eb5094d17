using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// The single bank cutout test's page (the part holds only its logic): the bank to cut out,
    /// the test's max time, its status and the engine speed monitor. The shell starts and stops the
    /// test through the page's test operations; the logic's events are shown on the page's thread.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.SingleBankCutoutTestView.1")]
    [Guid("176B7E85-96E6-4CC2-B7B8-7107A49308FF")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class SingleBankCutoutTestView : ECMTestPage, IECMTestPageOperation2
    {
        private SingleBankCutoutTestLogic logic;

        private bool running;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public SingleBankCutoutTestView()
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

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's logic; the page follows its events.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            logic = GetDocument<SingleBankCutoutTestLogic>(pUnkHelper);
            logic.TestStatusUpdated += Logic_TestStatusUpdated;
            logic.ErrorOccurred += Logic_ErrorOccurred;
            logic.MonitorUpdated += Logic_MonitorUpdated;
            logic.TestStopped += Logic_TestStopped;
        }

        /// <summary>
        /// Sets the page's texts, the max time and the monitor's name and unit, starts the engine
        /// speed monitor and shows the status the ECM reports; a test the ECM does not support
        /// leaves the bank unselectable.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            Text = GetText("Title");
            lblTitle.Text = GetText("Title");
            lblInstructions.Text = GetText("Instructions");
            gbxSettings.Text = GetText("Settings");
            lblBank.Text = GetText("Bank");
            cboBank.Items.AddRange(new object[] { GetText(BankSelectedForCutout.Bank_A.ToString()), GetText(BankSelectedForCutout.Bank_B.ToString()) });
            cboBank.SelectedIndex = 0;
            gbxStatus.Text = GetText("StatusHeader");
            gbxMonitors.Text = GetText("MonitorsHeader");

            lblMaxTime.Text = string.Format(CultureInfo.CurrentCulture, GetText("MaxTime"), logic.GetMaxTime());
            ShowMonitorRow();
            logic.OnPageLoaded();

            SingleBankCutoutTestStatus status = logic.CheckPrecondition();
            ShowStatus(status);
            cboBank.Enabled = status != SingleBankCutoutTestStatus.NotSupported;
            if (logic.IsBankCutout())
            {
                AddStatus(GetText("BankCutout"));
            }
        }

        protected override void UnLoad()
        {
            if (logic != null)
            {
                logic.TestStatusUpdated -= Logic_TestStatusUpdated;
                logic.ErrorOccurred -= Logic_ErrorOccurred;
                logic.MonitorUpdated -= Logic_MonitorUpdated;
                logic.TestStopped -= Logic_TestStopped;
                logic = null;
            }
        }

        /// <summary>
        /// Start from the shell: the selected bank is cut out, when the precondition holds.
        /// </summary>
        protected override void StartTest()
        {
            logic.SetTargetBank(SelectedBank);
            if (logic.StartTest() == TestState.Running)
            {
                running = true;
                cboBank.Enabled = false;
            }
        }

        protected override void StopTest()
        {
            logic.StopTest();
        }

        #endregion

        #region IECMTestPageOperation2

        /// <summary>
        /// The page may always be left: the logic stops a running test when it is unloaded.
        /// </summary>
        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = true;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return running;
        }

        void IECMTestPageOperation2.StartTest()
        {
            StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            StopTest();
        }

        #endregion

        private BankSelectedForCutout SelectedBank
        {
            get { return cboBank.SelectedIndex == 1 ? BankSelectedForCutout.Bank_B : BankSelectedForCutout.Bank_A; }
        }

        private void Logic_TestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            OnPageThread(() => ShowStatus(e.Status));
        }

        private void Logic_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            OnPageThread(() => errorDisplay?.ShowError(e.Error));
        }

        private void Logic_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            OnPageThread(() => gridMonitors[SingleBankCutoutTestConstants.MonitorGridRowIndex, SingleBankCutoutTestConstants.ColumnIndexValue] = e.Value);
        }

        /// <summary>
        /// The running test ended: the bank may be chosen again; an end the ECM reported is
        /// followed by the note that the test has stopped.
        /// </summary>
        private void Logic_TestStopped(object sender, EventArgs e)
        {
            OnPageThread(() =>
            {
                running = false;
                cboBank.Enabled = true;
                if (!rtbStatus.Text.Equals(GetText("Status_TestStop")))
                {
                    AddStatus(GetText("TestEnded"));
                }
            });
        }

        private void ShowStatus(SingleBankCutoutTestStatus status)
        {
            rtbStatus.Text = string.Format(CultureInfo.CurrentCulture, GetText("Status_" + status), cboBank.Text);
        }

        private void AddStatus(string text)
        {
            rtbStatus.AppendText((rtbStatus.TextLength > 0 ? Environment.NewLine : string.Empty) + text);
        }

        /// <summary>
        /// The engine speed's name and unit, as the metadata gives them for the ECU.
        /// </summary>
        private void ShowMonitorRow()
        {
            int id = int.Parse(SingleBankCutoutTestTokens.EngineSpeed, CultureInfo.InvariantCulture);
            IECMServices kernel = (IECMServices)Kernel;
            int ecuType = kernel.Connections.Get(logic.ConnectionId).Systems[0].GetECU(logic.ModuleId).ECUType;
            IParameterDefinition definition = kernel.MetadataServices.ParameterDefinitions.GetParameterDefinition(ecuType, id);
            gridMonitors[SingleBankCutoutTestConstants.MonitorGridRowIndex, SingleBankCutoutTestConstants.ColumnIndexName] = kernel.MetadataServices.GetParameterDisplayNameInEnglish(id, ecuType);
            gridMonitors[SingleBankCutoutTestConstants.MonitorGridRowIndex, SingleBankCutoutTestConstants.ColumnIndexUnits] =
                definition == null ? string.Empty : kernel.MetadataServices.GetUnitShortNameInEnglish(definition.UnitId);
        }

        private void OnPageThread(MethodInvoker update)
        {
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(update);
                return;
            }
            update();
        }

        private static string GetText(string name)
        {
            return SingleBankCutoutTestResources.GetText(name);
        }
    }
}
