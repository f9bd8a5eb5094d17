using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// The test page: instructions, a check box for each heater TIS (line heater relay, pump
    /// heater relay) to select it, the status area and the monitor grid with a row a TIS (its
    /// selection, timer, attempts, maximum retries and status). The host starts and stops the
    /// test; the page hands every host call and request to its controller through its events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.DEFDoserSystemHeaterTestView.1")]
    [Guid("3C3CF7DA-B43C-410C-8517-D6C2E718877B")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        /// <summary>
        /// The controller joining this page and the model; it listens to the page's events.
        /// </summary>
        private ITestController controller;

        /// <summary>
        /// The check box of each grid row's TIS.
        /// </summary>
        private readonly Dictionary<int, CheckBox> tisCheckBoxes = new Dictionary<int, CheckBox>();

        public event Func<bool> ExecuteCallbackForCanExitTest;

        public event Func<bool> ExecuteCallbackForIsTestActive;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action Unload;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            gbxInstructions.Text = DEFDoserSystemHeaterTestResources.GetText(TestString.InstructionsHeader);
            rtbInstructions.Text = DEFDoserSystemHeaterTestResources.GetText(TestString.Instructions);
            btnShow.Text = DEFDoserSystemHeaterTestResources.GetText(TestString.ShowButton);
        }

        #region Page

        /// <summary>
        /// The helper is the test's model; the controller made here gets it.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            controller = new TestController(this);
            SetModel?.Invoke(GetDocument<ITestModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        protected override void StartTest()
        {
            OnStartTest?.Invoke();
        }

        protected override void StopTest()
        {
            OnStopTest?.Invoke();
        }

        protected override void UnLoad()
        {
            Unload?.Invoke();
            controller = null;
        }

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            LoadUIPage?.Invoke();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            controller?.CheckTisIdForSelectedTest();
        }

        private void TisCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            controller?.CheckTisIdForSelectedTest();
        }

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            vbCanExit = ExecuteCallbackForCanExitTest == null || ExecuteCallbackForCanExitTest();
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            return ExecuteCallbackForIsTestActive != null && ExecuteCallbackForIsTestActive();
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

        #region ITestView

        public void UpdateStatusArea(string status)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(status); });
                return;
            }
            rtbStatus.Text = status;
        }

        public void InitializeUI(string statusHeader, string monitorsHeader)
        {
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
        }

        /// <summary>
        /// The grid rows of the TIS whose check boxes are checked.
        /// </summary>
        public List<int> GetTisNameForSelectedTest()
        {
            var rows = new List<int>();
            foreach (KeyValuePair<int, CheckBox> tis in tisCheckBoxes)
            {
                if (tis.Value.Checked)
                {
                    rows.Add(tis.Key);
                }
            }
            return rows;
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        /// <summary>
        /// Sets a cell; a TIS's name in its row's relay column also gets the TIS a check box,
        /// checked.
        /// </summary>
        public void PopulateMonitorGrid(int row, int column, string displayName)
        {
            if (row >= gridMonitors.Rows.Count)
            {
                gridMonitors.Rows.Count = row + 1;
            }
            gridMonitors[row, column] = displayName;

            if (row != TestConstants.HeaderRow && column == TestConstants.RelayColumn && !tisCheckBoxes.ContainsKey(row))
            {
                var checkBox = new CheckBox { Text = displayName, Checked = true, AutoSize = true };
                checkBox.CheckedChanged += TisCheckBox_CheckedChanged;
                tisCheckBoxes.Add(row, checkBox);
                pnlTests.Controls.Add(checkBox);
            }
        }

        public void UpdateMonitorGridParameterValue(int row, int col, string value)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateMonitorGridParameterValue(row, col, value); });
                return;
            }
            if (row > TestConstants.HeaderRow && row < gridMonitors.Rows.Count)
            {
                gridMonitors[row, col] = value;
            }
        }

        /// <summary>
        /// A row for each of the given number of TIS, under the header row.
        /// </summary>
        public void UpdateGridRows(int rows)
        {
            gridMonitors.Rows.Count = rows + 1;
        }

        /// <summary>
        /// The row of the TIS with this name; -1 when none has it.
        /// </summary>
        public int GetRowIdToUpdateMonitoredData(string tisDisplayName)
        {
            for (int row = 1; row < gridMonitors.Rows.Count; row++)
            {
                if (Convert.ToString(gridMonitors[row, TestConstants.RelayColumn], CultureInfo.CurrentCulture) == tisDisplayName)
                {
                    return row;
                }
            }
            return -1;
        }

        /// <summary>
        /// Whether the TIS can be selected and checked (not while the test runs).
        /// </summary>
        public void SetCheckBoxState(bool checkBoxState)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { SetCheckBoxState(checkBoxState); });
                return;
            }
            foreach (CheckBox checkBox in tisCheckBoxes.Values)
            {
                checkBox.Enabled = checkBoxState;
            }
            btnShow.Enabled = checkBoxState;
        }

        #endregion
    }
}
