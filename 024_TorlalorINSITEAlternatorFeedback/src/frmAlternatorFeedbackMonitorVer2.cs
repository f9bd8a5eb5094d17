using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    /// <summary>
    /// The feature's page: title, help, extract data and reset buttons, the counter choice, the
    /// status area and the monitor grid (name, value, unit). It holds the fault log of the
    /// alternator's readings that the model fills. Its events go to the presenter it makes.
    /// </summary>
    [Guid("FD4D0B19-386F-4E46-BF54-D37780C939A8")]
    [ComVisible(true)]
    [ProgId("Torlalor.AlternatorFeedbackMonitorVer2View.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class frmAlternatorFeedbackMonitorVer2 : ECMPropertyPage, IFeatureView
    {
        private const int NameColumn = 0;
        private const int ValueColumn = 1;
        private const int UnitColumn = 2;

        /// <summary>
        /// The alternator's readings as the ECM last gave them; each page starts a new one.
        /// </summary>
        public static FaultLog faultLog = new FaultLog();

        private IFeaturePresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public frmAlternatorFeedbackMonitorVer2()
        {
            InitializeComponent();
            faultLog = new FaultLog();
            presenter = new FeaturePresenter(this);
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IFeatureModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        #region ECMPropertyPage

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
            presenter = null;
        }

        #endregion

        #region IFeatureView

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string extractDataButtonText, string resetButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnExtractData.Text = extractDataButtonText;
            btnReset.Text = resetButtonText;
        }

        public void SetStatusTitle(string statusAreaTitle)
        {
            gbxStatus.Text = statusAreaTitle;
        }

        public void SetComboBoxTitle(string comboBoxTitle)
        {
            lblResetType.Text = comboBoxTitle;
        }

        public void SetComboBoxOptions(List<string> options)
        {
            cmbResetType.Items.Clear();
            if (options != null)
            {
                cmbResetType.Items.AddRange(options.ToArray());
            }
        }

        public void UpdateStatusArea(string statusText)
        {
            txtStatus.Text = statusText;
        }

        public void DisableUI()
        {
            btnExtractData.Enabled = false;
            btnReset.Enabled = false;
            cmbResetType.Enabled = false;
        }

        public void SetMonitorGridHeaders(string monitorGridHeader, string nameCol, string valueCol, string unitCol)
        {
            gbxMonitor.Text = monitorGridHeader;
            gridMonitor[0, NameColumn] = nameCol;
            gridMonitor[0, ValueColumn] = valueCol;
            gridMonitor[0, UnitColumn] = unitCol;
        }

        /// <summary>
        /// Rows of parameters under the header row.
        /// </summary>
        public void SetMonitorGridsRowCount(int rowCount)
        {
            gridMonitor.Rows.Count = rowCount + gridMonitor.Rows.Fixed;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            gridMonitor[row + gridMonitor.Rows.Fixed, NameColumn] = displayName;
            gridMonitor[row + gridMonitor.Rows.Fixed, UnitColumn] = unit;
        }

        public void UpdateMonitorGridData(int row, string value)
        {
            gridMonitor[row + gridMonitor.Rows.Fixed, ValueColumn] = value;
        }

        #endregion

        private void frmAlternatorFeedbackMonitorVer2_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        private void btnExtractData_Click(object sender, EventArgs e)
        {
            presenter?.SaveDataToFile();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            presenter?.StartResetOperation(Convert.ToString(cmbResetType.SelectedItem));
        }
    }
}
