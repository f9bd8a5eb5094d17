using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// The test page: instructions, a check box for each TIS (aftertreatment and dosing valve) to
    /// select it, the status area and the monitor grid with a row a TIS. The host starts and stops
    /// the test; the page hands every host call and request to its controller through its events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.AFTDEFSystemLeakTestView.1")]
    [Guid("4769ABC0-F809-4F77-9C57-09B5AB04C438")]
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

        /// <summary>
        /// The time remaining counts down only while the doser is primed.
        /// </summary>
        private bool primed;

        public event Func<bool> ExecuteCallbackForCanExitTest;

        public event Func<bool> ExecuteCallbackForIsTestActive;

        public event Action OnStartTest;

        public event Action OnStopTest;

        public event Action LoadUIPage;

        public event Action Unload;

        public event Action<ITestModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action<bool> DisplayStartButtonEnable;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            InitializeComponent();
            gbxInstructions.Text = AFTDEFSystemLeakTestResources.GetText(TestString.InstructionsHeader);
            rtbInstructions.Text = AFTDEFSystemLeakTestResources.GetText(TestString.Instructions);
            btnShow.Text = AFTDEFSystemLeakTestResources.GetText(TestString.ShowButton);
        }

        public bool PrimerdState
        {
            set { primed = value; }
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
            countdown.Stop();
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
            bool anySelected = false;
            foreach (CheckBox checkBox in tisCheckBoxes.Values)
            {
                anySelected |= checkBox.Checked;
            }
            DisplayStartButtonEnable?.Invoke(anySelected);
        }

        /// <summary>
        /// Counts the time remaining of each row down; when one runs out, the controller ends the
        /// test.
        /// </summary>
        private void countdown_Tick(object sender, EventArgs e)
        {
            if (!primed)
            {
                return;
            }

            bool reachedZero = false;
            for (int row = 1; row < gridMonitors.Rows.Count; row++)
            {
                int remaining;
                if (int.TryParse(Convert.ToString(gridMonitors[row, TestConstants.TimerColumn], CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out remaining) && remaining > 0)
                {
                    remaining--;
                    gridMonitors[row, TestConstants.TimerColumn] = remaining.ToString(CultureInfo.InvariantCulture);
                    reachedZero |= remaining == 0;
                }
            }

            if (reachedZero)
            {
                countdown.Stop();
                controller?.TimerReachedToZero();
            }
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
        /// Sets a cell; a TIS's name in its row's test column also gets the TIS a check box,
        /// checked.
        /// </summary>
        public void PopulateMonitorGrid(int row, int column, string displayName)
        {
            if (row >= gridMonitors.Rows.Count)
            {
                gridMonitors.Rows.Count = row + 1;
            }
            gridMonitors[row, column] = displayName;

            if (row != TestConstants.HeaderRow && column == TestConstants.TestColumn && !tisCheckBoxes.ContainsKey(row))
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
                if (Convert.ToString(gridMonitors[row, TestConstants.TestColumn], CultureInfo.CurrentCulture) == tisDisplayName)
                {
                    return row;
                }
            }
            return -1;
        }

        /// <summary>
        /// Whether the TIS can be selected and their preconditions shown (not while the test runs).
        /// </summary>
        public void SetCheckBoxState(bool checkBoxState)
        {
            foreach (CheckBox checkBox in tisCheckBoxes.Values)
            {
                checkBox.Enabled = checkBoxState;
            }
            btnShow.Enabled = checkBoxState;
        }

        public void Timing()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)Timing);
                return;
            }
            countdown.Start();
        }

        public void StopTimer()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)StopTimer);
                return;
            }
            countdown.Stop();
        }

        #endregion
    }
}
