/*
 * Implements the injector page as a COM-visible property page. It hands the host's calls
 * (SetHelper, Init, UnLoad) to a presenter built in the constructor, and the presenter fills the
 * controls through the view interface. Button clicks are re-raised as the view's own events.
 * Keystrokes in the grid and the utilization box are turned into Keys and checked with
 * presenter.ValidateCell. A finished grid edit is checked with ValidateInput, using the parameter
 * id stored for that cell's row and column in rowParameterIds, whose index 0 matches the grid's
 * heading row.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// Main view of the feature: the injectors' grid, the engine utilization and fault code type,
    /// the Apply and Send To ECM buttons and the status line. The presenter made here is handed
    /// the page's helper (the model) and drives the page; the values typed in are checked by it.
    /// </summary>
    [ProgId("Torlalor.FuelInjectorLifeResetView.1")]
    [Guid("06CDCC06-0240-4C45-9407-C87347944B94")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesView : ECMPropertyPage, IFeaturesView
    {
        private readonly IFeaturesPresenter presenter;

        /// <summary>
        /// The runtime and life remaining parameters of each injector row (the heading row has none).
        /// </summary>
        private readonly List<int[]> rowParameterIds = new List<int[]> { null };

        public event EventHandler ApplyButtonClick;

        public event EventHandler SendToECMButtonClick;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeaturesView()
        {
            InitializeComponent();
            // The controls are created first, so the presenter is handed a complete view.
            presenter = new FeaturesPresenter(this);
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The host's helper object is taken as the page's model and passed to the presenter.
            presenter.SetModel(GetDocument<IFeaturesModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            // errorDisplay and Kernel come from the base page and are passed on unchanged.
            presenter.Init(regKeyPath, errorDisplay, Kernel);
        }

        protected override void UnLoad()
        {
            presenter.Unload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IFeaturesView Members

        public string EngineUtilization
        {
            get { return txtEngineUtilization.Text; }
        }

        public string FaultCodeType
        {
            // With nothing selected the item is null, which Convert.ToString turns into an empty
            // string.
            get { return Convert.ToString(cboFaultCodeType.SelectedItem); }
        }

        public void SetTitle(string title, string instructions)
        {
            Text = title;
            lblTitle.Text = title;
            lblInstructions.Text = instructions;
        }

        public void SetButtonText(string applyButtonText, string sendToECMButtonText)
        {
            btnApply.Text = applyButtonText;
            btnSendToECM.Text = sendToECMButtonText;
        }

        public void SetInjectorGridHeadings(string[] headings)
        {
            // Headings fill row 0 in order, so headings[0] heads the fixed column 0.
            for (int col = 0; col < headings.Length; col++)
            {
                gridInjectors[0, col] = headings[col];
            }
        }

        public void AddInjectorRow(string injectorName, int runtimeParameterId, int lifeRemainingParameterId)
        {
            // The list and the grid grow together, so a row's index is its grid row: the first
            // injector makes the count 2 and lands in row 1.
            rowParameterIds.Add(new[] { runtimeParameterId, lifeRemainingParameterId });
            gridInjectors.Rows.Count = rowParameterIds.Count;
            gridInjectors[rowParameterIds.Count - 1, FeaturesConstants.InjectorColumn] = injectorName;
        }

        public void SetInjectorValues(int row, string runtime, string lifeRemaining)
        {
            gridInjectors[row, FeaturesConstants.RuntimeColumn] = runtime;
            gridInjectors[row, FeaturesConstants.LifeRemainingColumn] = lifeRemaining;
        }

        public void SetInjectorStatus(int row, string status)
        {
            gridInjectors[row, FeaturesConstants.StatusColumn] = status;
        }

        public string[] GetInjectorValues(int row)
        {
            // An empty cell reads as an empty string, not null.
            return new[] { Convert.ToString(gridInjectors[row, FeaturesConstants.RuntimeColumn]), Convert.ToString(gridInjectors[row, FeaturesConstants.LifeRemainingColumn]) };
        }

        public void SetSettingLabels(string engineUtilizationLabel, string faultCodeTypeLabel, IList<string> faultCodeTypes)
        {
            lblEngineUtilization.Text = engineUtilizationLabel;
            lblFaultCodeType.Text = faultCodeTypeLabel;
            cboFaultCodeType.Items.Clear();
            foreach (string faultCodeType in faultCodeTypes)
            {
                cboFaultCodeType.Items.Add(faultCodeType);
            }
        }

        public void SetSettings(string engineUtilization, string faultCodeType)
        {
            txtEngineUtilization.Text = engineUtilization;
            // A type that is not in the list gives IndexOf -1, which clears the selection.
            cboFaultCodeType.SelectedIndex = cboFaultCodeType.Items.IndexOf(faultCodeType);
        }

        public void ShowInvalidInput(object sender, int row, int col, string message)
        {
            // A cell still edited shows itself; a value checked later is pointed out.
            if (sender == null && row >= gridInjectors.Rows.Fixed)
            {
                // Row 0 is the heading row, so a null sender with row 0 means the engine
                // utilization value.
                gridInjectors.Select(row, col);
            }
            else if (sender == null)
            {
                txtEngineUtilization.Focus();
            }
            // The message is shown in every case, including when the sender is still editing.
            UpdateStatus(message);
        }

        public void UpdateStatus(string status)
        {
            lblStatus.Text = status;
        }

        #endregion

        #region Form Events

        private void FeaturesView_Load(object sender, EventArgs e)
        {
            // The page is filled only when it loads, not in the constructor.
            presenter.LoadUIPage();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // With no subscriber nothing happens; the view, not the button, is the sender.
            ApplyButtonClick?.Invoke(this, EventArgs.Empty);
        }

        private void btnSendToECM_Click(object sender, EventArgs e)
        {
            SendToECMButtonClick?.Invoke(this, EventArgs.Empty);
        }

        private void gridInjectors_KeyPressEdit(object sender, KeyPressEditEventArgs e)
        {
            // Setting Handled to true drops the character, so a key the presenter rejects never
            // reaches the cell.
            e.Handled = !presenter.ValidateCell(ToKey(e.KeyChar));
        }

        private void gridInjectors_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // The column minus RuntimeColumn picks the row's parameter: 0 for runtime, 1 for life
            // remaining. The status column is never edited, so it never reaches this index. A
            // false result cancels the edit. The sender is not null, so ShowInvalidInput only
            // updates the status line.
            e.Cancel = !presenter.ValidateInput(gridInjectors.Editor.Text, rowParameterIds[e.Row][e.Col - FeaturesConstants.RuntimeColumn], e.Row, e.Col, sender);
        }

        private void txtEngineUtilization_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The utilization box gets the same key check as the grid cells.
            e.Handled = !presenter.ValidateCell(ToKey(e.KeyChar));
        }

        /// <summary>
        /// The key a typed character stands for: a digit's or Backspace; none for any other.
        /// </summary>
        private static Keys ToKey(char keyChar)
        {
            if (keyChar >= '0' && keyChar <= '9')
            {
                // Keys.D0 to Keys.D9 run in sequence, so '7' gives Keys.D0 + 7, which is Keys.D7.
                return Keys.D0 + (keyChar - '0');
            }
            // Every other character maps to Keys.None, which is still handed to the presenter to
            // decide.
            return keyChar == '\b' ? Keys.Back : Keys.None;
        }

        #endregion
    }
}
