using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HeaterControlTest
{
    /// <summary>
    /// The test's page: title, status area, input grid (heater and cabin heater, each On or Off)
    /// and monitor grid (name, value, unit); the shell starts and stops the test through the
    /// page's test operations. Its events go to the presenter it makes.
    /// </summary>
    [Guid("B3D84F2E-6A1C-4E97-8D05-7F2C9E1A6B48")]
    [ComVisible(true)]
    [ProgId("Torlalor.HeaterControlTestView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class TestView : ECMTestPage, IECMTestPageOperation2, ITestView
    {
        private readonly ITestPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public TestView()
        {
            this.InitializeComponent();
            this.presenter = new TestPresenter(this);
        }

        public event EventHandler<FuncArgs> CanExitRequested;

        public event EventHandler<FuncArgs> TestActiveRequested;

        public event EventHandler OnStartTest;

        public event EventHandler OnStopTest;

        public event EventHandler LoadUIPage;

        public event EventHandler UnloadUIPage;

        public event EventHandler<SetModelArgs> SetModel;

        public event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// The heater's mode chosen: -1 none, else the TestMode of the choice (0 On, 1 Off).
        /// </summary>
        public int SelectedHeaterTestMode
        {
            get { return this.cboHeater.SelectedIndex; }
        }

        /// <summary>
        /// The cabin heater's mode chosen: -1 none, else the TestMode of the choice (0 On, 1 Off).
        /// </summary>
        public int SelectedCabinTestMode
        {
            get { return this.cboCabinHeater.SelectedIndex; }
        }

        #region ECMTestPage

        /// <summary>
        /// The helper is the test's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            this.SetModel?.Invoke(this, new SetModelArgs(this.GetDocument<ITestModel>(pUnkHelper)));
        }

        protected override void Init(string regKeyPath)
        {
            this.Initialize?.Invoke(this, new InitArgs(regKeyPath, this.errorDisplay, this.Kernel));
        }

        protected override void UnLoad()
        {
            this.UnloadUIPage?.Invoke(this, EventArgs.Empty);
        }

        protected override void StartTest()
        {
            this.OnStartTest?.Invoke(this, EventArgs.Empty);
        }

        protected override void StopTest()
        {
            this.OnStopTest?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IECMTestPageOperation2

        void IECMTestPageOperation2.CanExitTest(out bool vbCanExit)
        {
            FuncArgs args = new FuncArgs { RequestStatus = true };
            this.CanExitRequested?.Invoke(this, args);
            vbCanExit = args.RequestStatus;
        }

        bool IECMTestPageOperation2.IsTestActive()
        {
            FuncArgs args = new FuncArgs();
            this.TestActiveRequested?.Invoke(this, args);
            return args.RequestStatus;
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

        /// <summary>
        /// Shows the status (the ECM's, or what went wrong).
        /// </summary>
        public void UpdateStatusArea(string status)
        {
            this.rtbStatus.Text = status;
        }

        /// <summary>
        /// The group headers, the input grid's headers (name, value) and the monitor grid's
        /// (name, value, unit).
        /// </summary>
        public void InitializeUI(string statusHeader, string monitorsHeader, string inputHeader, string nameHeader, string valueHeader, string unitHeader)
        {
            this.gbxStatus.Text = statusHeader;
            this.gbxMonitors.Text = monitorsHeader;
            this.gbxInputs.Text = inputHeader;
            this.lblInputName.Text = nameHeader;
            this.lblInputValue.Text = valueHeader;
            this.UpdateGridHeader(nameHeader, valueHeader, unitHeader);
        }

        public void UpdateGridHeader(string parameter, string value, string unit)
        {
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.NameColumnIndex] = parameter;
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.ValueColumnIndex] = value;
            this.gridMonitors[TestConstants.HeaderRow, TestConstants.UnitsColumnIndex] = unit;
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

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            this.gridMonitors[row, TestConstants.NameColumnIndex] = displayName;
            this.gridMonitors[row, TestConstants.UnitsColumnIndex] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            this.gridMonitors[row, TestConstants.ValueColumnIndex] = value;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            this.gridMonitors.Rows.Count = rowCount;
        }

        /// <summary>
        /// The name of an input's row: the heater's (row 0) or the cabin heater's (row 1).
        /// </summary>
        public void PopulateInputGrid(int row, string displayName)
        {
            (row == TestConstants.HeaterInputRow ? this.lblHeater : this.lblCabinHeater).Text = displayName;
        }

        /// <summary>
        /// The choices of both inputs, in the order of TestMode (On, Off); none is chosen.
        /// </summary>
        public void SetComboValues(string comboboxValue1, string comboboxValue2)
        {
            foreach (ComboBox combo in new[] { this.cboHeater, this.cboCabinHeater })
            {
                combo.Items.Clear();
                combo.Items.AddRange(new object[] { comboboxValue1, comboboxValue2 });
                combo.SelectedIndex = -1;
            }
        }

        #endregion

        private void TestView_Load(object sender, EventArgs e)
        {
            this.LoadUIPage?.Invoke(this, EventArgs.Empty);
        }
    }
}
