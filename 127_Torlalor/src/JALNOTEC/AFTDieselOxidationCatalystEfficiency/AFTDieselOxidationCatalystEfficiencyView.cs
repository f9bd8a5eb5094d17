using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.AFTDieselOxidationCatalystEfficiency;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    /// <summary>
    /// The AFT DOC efficiency history page: the ECM's part number and name, a status indicator and
    /// the history log grid (ECM run time, calculation value), filled by Read. Help shows a panel
    /// with the instructions, its own Read and Close. The presenter handles the page's events.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.AFTDieselOxidationCatalystEfficiencyView.1")]
    [Guid("99EEEA22-FBFD-45D5-AA8A-440CC0375246")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class AFTDieselOxidationCatalystEfficiencyView : CNL.SpecialFeatures.ECMPropertyPage, IAFTDieselOxidationCatalystEfficiencyView
    {
        #region Private Variables

        /// <summary>
        /// Joins this page and its model.
        /// </summary>
        private readonly IAFTDieselOxidationCatalystEfficiencyPresenter presenter;

        #endregion

        #region Constructors

        public AFTDieselOxidationCatalystEfficiencyView()
        {
            InitializeComponent();

            // The presenter handles this page's events from now on.
            presenter = new AFTDieselOxidationCatalystEfficiencyPresenter(this);
        }

        #endregion

        #region Events

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IAFTDieselOxidationCatalystEfficiencyModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event EventHandler ReadADOCDEfficiencyClick;

        public event EventHandler CloseHelpClick;

        public event EventHandler HelpReadADOCDEfficiencyClick;

        #endregion

        #region ECMPropertyPage Methods

        protected override void Init(string regKeyPath)
        {
            // The presenter takes a JALNOTEC error display; the host's INSITE one is none, so it
            // gets none (the page shows its errors on the status indicator).
            OnInit?.Invoke(regKeyPath, errorDisplay as Torlalor.JALNOTEC.CNL.Errors.IErrorDisplay, Kernel);
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model too.
            SetModel?.Invoke(GetDocument<IAFTDieselOxidationCatalystEfficiencyModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        #endregion

        #region IAFTDieselOxidationCatalystEfficiencyView Methods

        public AFTDOCDEfficiencyDataGridView AFTDOCDEfficiencyDataGridViewObj
        {
            get { return historyLogGrid; }
        }

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            subtitleLabel.Text = subTitle;
        }

        public void SetGroupBoxHeader(string historyLogHeader)
        {
            historyLogGroupBox.Text = historyLogHeader;
        }

        public void SetButtonText(string helpButtonText)
        {
            helpButton.Text = helpButtonText;
        }

        /// <summary>
        /// The occurrence is the row's header.
        /// </summary>
        public void UpdateLogOccurrence(int row, string displayOccurrence)
        {
            LogRow(row).HeaderCell.Value = displayOccurrence;
        }

        public void UpdateLogParamTime(int row, object displayTime)
        {
            LogRow(row).Cells[ecmRunTimeColumn.Index].Value = displayTime;
        }

        public void UpdateLogParamValue(int row, object calValue)
        {
            LogRow(row).Cells[calValueColumn.Index].Value = calValue;
        }

        public void DisplayECMPartNumberAndName(string partNumberAndName)
        {
            ecmPartNumberAndNameLabel.Text = partNumberAndName;
        }

        public void SetStatusIndicator(ControlPanelIndicatorType indicatorType)
        {
            statusIndicator.BackColor = Color.FromName(indicatorType.ToString());
        }

        public void WriteRows(string[] row)
        {
            historyLogGrid.Rows.Add(row);
        }

        public void Invalid()
        {
            historyLogGrid.Invalidate();
        }

        public void HideHelp()
        {
            helpPanel.Visible = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The grid's row of a log entry, added with those before it when the grid has fewer.
        /// </summary>
        private DataGridViewRow LogRow(int row)
        {
            while (historyLogGrid.Rows.Count <= row)
            {
                historyLogGrid.Rows.Add();
            }
            return historyLogGrid.Rows[row];
        }

        #endregion

        #region Event Handlers

        private void OnPanelLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void OnReadButtonClick(object sender, EventArgs e)
        {
            ReadADOCDEfficiencyClick?.Invoke(this, e);
        }

        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            helpPanel.Visible = true;
            helpPanel.BringToFront();
        }

        private void OnHelpReadButtonClick(object sender, EventArgs e)
        {
            HelpReadADOCDEfficiencyClick?.Invoke(this, e);
        }

        private void OnHelpCloseButtonClick(object sender, EventArgs e)
        {
            CloseHelpClick?.Invoke(this, e);
        }

        #endregion
    }
}
