/*
 * The host drives this feature page in order: Init raises OnInit, SetHelper raises SetModel, and
 * the form's Load calls the presenter's LoadUIPage. That last call reads the model and texts the
 * first two supplied, so both must have run before the page loads. The presenter fills two
 * two-column grids through the view's methods, and each write goes through SetCell, which grows
 * the grid to the row it needs. UnLoad raises OnUnload; the presenter then unsubscribes and calls
 * UIUnload, which drops the page's reference to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    /// <summary>
    /// The feature's page: title, help, the monitor grid and the calibration list grid (name,
    /// value). Its events go to the presenter it makes.
    /// </summary>
    [Guid("2F6A0C41-7B3E-4D59-9E18-067A0C7E0002")]
    [ComVisible(true)]
    [ProgId("Torlalor.TurbochargerActuatorCompatibilityView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, ITurbochargerActuatorCompatibilityView
    {
        /// <summary>
        /// Column indices of both grids, which the designer gives two columns each.
        /// </summary>
        private const int NameColumn = 0;
        private const int ValueColumn = 1;

        /// <summary>
        /// Not readonly, because UIUnload clears it.
        /// </summary>
        private ITurbochargerActuatorCompatibilityPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            // The presenter's constructor subscribes to OnInit, SetModel and OnUnload, so these
            // events reach it.
            presenter = new FeaturePresenter(this);
        }

        public event Action OnUnload;

        public event Action<ITurbochargerActuatorCompatibilityModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        #region ECMPropertyPage

        protected override void Init(string regKeyPath)
        {
            // The presenter keeps the error display and sets up its localized strings here; the
            // registry path and kernel go unused there.
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // A null model is ignored by the presenter, which keeps any model it already had.
            SetModel?.Invoke(GetDocument<ITurbochargerActuatorCompatibilityModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            // The presenter's Unload detaches from the model and from these events, then calls
            // UIUnload.
            OnUnload?.Invoke();
        }

        #endregion

        #region ITurbochargerActuatorCompatibilityView

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subtitle)
        {
            lblSubtitle.Text = subtitle;
        }

        public void SetButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        public void SetGroupBoxHeader(string monitorHeader, string logHeader)
        {
            gbxMonitors.Text = monitorHeader;
            // The second header belongs to the calibration list group, whatever the parameter's
            // name.
            gbxCalibrationList.Text = logHeader;
        }

        public void UpdateMonitorGrid(int row, string displayName)
        {
            // The row is the parameter's index in FeatureTokens.MonitorParameters, as the
            // presenter passes it.
            SetCell(gridMonitors, row, NameColumn, displayName);
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            SetCell(gridMonitors, row, ValueColumn, value);
        }

        public void UpdateCalibrationListGrid(int row, string displayName)
        {
            SetCell(gridCalibrationList, row, NameColumn, displayName);
        }

        public void UpdateCalibrationListGridParameterValue(int row, string value)
        {
            SetCell(gridCalibrationList, row, ValueColumn, value);
        }

        public void ShowMessageBox(string value)
        {
            // Modal warning owned by the page, captioned with the title SetTitle stored in Text.
            MessageBox.Show(this, value, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The presenter is done with the page: it is let go.
        /// </summary>
        public void UIUnload()
        {
            // The presenter has already dropped its event subscriptions; this only releases the
            // page's reference.
            presenter = null;
        }

        #endregion

        /// <summary>
        /// Sets a cell, adding the rows up to it.
        /// </summary>
        private static void SetCell(C1.Win.C1FlexGrid.C1FlexGrid grid, int row, int column, string text)
        {
            // Worked example: with Rows.Count 0, writing row 2 sets the count to 3, so rows 0 to 2
            // exist; a later write to row 1 leaves the count at 3.
            if (grid.Rows.Count <= row)
            {
                grid.Rows.Count = row + 1;
            }
            grid[row, column] = text;
        }

        private void FeatureView_Load(object sender, EventArgs e)
        {
            // LoadUIPage fills texts and grids, may warn that rotation is blocked, then starts the
            // model's monitors.
            presenter.LoadUIPage();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // DisplayHelp comes from the base page.
            DisplayHelp();
        }
    }
}
