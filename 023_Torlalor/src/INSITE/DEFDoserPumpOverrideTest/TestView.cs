using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.DEFDoserPumpOverrideTest;
using IErrorDisplay = Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// The test page of the DEF doser pump override test: title, caution, the dosing valves to
    /// choose, the test's status and the monitor grid (a row a TIS test). The host starts and stops
    /// the test; the page hands every host call and request to its controller through the view's
    /// events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.DEFDoserPumpOverrideTestView.1")]
    [Guid("0279D846-C17D-4EAB-B0DC-23E52072B4B1")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The controller joining this page and the model; it listens to the page's events.
        /// </summary>
        private ITestController controller;

        private ILocalizedStringProvider stringLocalizer;

        public event Func<bool> ExecuteCallbackForCanExitTest;

        public event Func<bool> ExecuteCallbackForIsTestActive;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action Unload;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event EventHandler CellChanged;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ECU data service of the page's helper.
        /// </summary>
        public object CNLParameters
        {
            get
            {
                ECMPropertyPageHelper helper = Helper as ECMPropertyPageHelper;
                return helper == null ? null : helper.Services;
            }
        }

        public ILocalizedStringProvider CNLStringLocalizer
        {
            get { return this.stringLocalizer; }
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; the controller made here gets it.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.stringLocalizer = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            this.stringLocalizer.StringTable = TestResources.ResourceManager;
            this.controller = new TestController(this);
            this.SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            this.OnInit?.Invoke(regKeyPath, new ErrorDisplay(errorDisplay), Kernel);
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            this.Unload?.Invoke();
            this.controller = null;
        }

        private void TestView_Load(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke();
        }

        /// <summary>
        /// A dosing valve was chosen or left: the controller hears of it once the check has changed.
        /// </summary>
        private void clbTests_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate { this.CellChanged?.Invoke(this, EventArgs.Empty); });
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = this.ExecuteCallbackForCanExitTest == null || this.ExecuteCallbackForCanExitTest();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return this.ExecuteCallbackForIsTestActive != null && this.ExecuteCallbackForIsTestActive();
        }

        void IECMTestPageOperation2.StartTest()
        {
            this.StartTest();
        }

        void IECMTestPageOperation2.StopTest()
        {
            this.StopTest();
        }

        #endregion

        #region ITestView

        public void SetCheckBoxState(bool checkBoxState)
        {
            this.clbTests.Enabled = checkBoxState;
        }

        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
        }

        /// <summary>
        /// The grid rows of the chosen dosing valves (the check list holds a row each, in order).
        /// </summary>
        public List<int> GetTisNameForSelectedTest()
        {
            var rows = new List<int>();
            foreach (int index in this.clbTests.CheckedIndices)
            {
                rows.Add(index + 1);
            }
            return rows;
        }

        public void SetTitle(string title)
        {
            this.Text = title;
            this.lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            this.lblSubtitle.Text = subTitle;
        }

        /// <summary>
        /// The caution stays on the page, under its header.
        /// </summary>
        public void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader)
        {
            this.gbxCaution.Text = cautionMessageHeader;
            this.rtbCaution.Text = cautionMessage;
        }

        /// <summary>
        /// Asks the user to confirm: OK or Cancel.
        /// </summary>
        public DialogResult DisplayWarningMessage(string startWarning, string warningHeader)
        {
            return MessageBox.Show(this, startWarning, warningHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// A text of the grid: a header (row 0) or a row's dosing valve (column 0), which the check
        /// list offers to choose.
        /// </summary>
        public void PopulateMonitorGrid(int row, int column, string displayName)
        {
            this.gridMonitors[row, column] = displayName;
            if (row > 0 && column == TestConstants.column0)
            {
                this.clbTests.Items[row - 1] = displayName;
            }
        }

        public void UpdateMonitorGridParameterValue(int row, int col, string value)
        {
            this.gridMonitors[row, col] = value;
        }

        /// <summary>
        /// The grid holds the header and the rows; the check list a dosing valve a row.
        /// </summary>
        public void UpdateGridRows(int rows)
        {
            this.gridMonitors.Rows.Count = rows + 1;
            while (this.clbTests.Items.Count < rows)
            {
                this.clbTests.Items.Add(string.Empty);
            }
            while (this.clbTests.Items.Count > rows)
            {
                this.clbTests.Items.RemoveAt(rows);
            }
        }

        /// <summary>
        /// The grid row of a dosing valve; -1 when the grid has none of that name.
        /// </summary>
        public int GetRowIdToUpdateMonitoredData(string tisDisplayName)
        {
            for (int row = 1; row < this.gridMonitors.Rows.Count; row++)
            {
                if (Convert.ToString(this.gridMonitors[row, TestConstants.column0]) == tisDisplayName)
                {
                    return row;
                }
            }
            return -1;
        }

        #endregion

        /// <summary>
        /// The host's error display, as the JALNOTEC error display the view's events carry.
        /// </summary>
        private sealed class ErrorDisplay : IErrorDisplay
        {
            private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;

            public ErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
            {
                this.display = display;
            }

            public void Show(string message, string title)
            {
                this.display.Show(message, title);
            }

            public void ShowError(object error)
            {
                this.display.ShowError(error);
            }

            public void Clear()
            {
                this.display.Clear();
            }
        }
    }
}
