/*
 * A COM property page whose host drives it through Init, SetHelper and UnLoad; each of these, and
 * the form's Load, is passed on as an event carrying the registry key path, error display, kernel
 * or model. The presenter is built in the constructor with the page itself and fills the page
 * through the Set and Populate methods, which write label and button texts, group captions and
 * grid cells. Get Data is the one path that calls the presenter directly: the click shows the
 * marquee bar, and CloseProgressBar later hides it and re-enables the button.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// The feature's page: title, help, Get Data, the dosing unit information grid (name, value)
    /// and the calibration grid (application identification, certification level), with a
    /// progress bar while data is read. Its events go to the presenter it makes.
    /// </summary>
    [Guid("5D0E1080-7C2A-4B3E-9F61-0108DEF00002")]
    [ComVisible(true)]
    [ProgId("Torlalor.DEFDosingUnitCompatibilityView.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class DEFDosingUnitCompatibilityView : ECMPropertyPage, IDEFDosingUnitCompatibilityView
    {
        /// <summary>
        /// Cleared in UnLoad.
        /// </summary>
        private IDEFDosingUnitCompatibilityPresenter presenter;

        /// <summary>
        /// Has to be public for COM register to work.
        /// </summary>
        public DEFDosingUnitCompatibilityView()
        {
            InitializeComponent();
            // Built after InitializeComponent, so any view method the presenter calls already
            // finds its controls.
            presenter = new DEFDosingUnitCompatibilityPresenter(this);
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IDEFDosingUnitCompatibilityModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        #region ECMPropertyPage

        protected override void Init(string regKeyPath)
        {
            // errorDisplay and Kernel come from the base page and are handed on unchanged with the
            // key path.
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // GetDocument turns the COM helper object into the model interface before it reaches
            // the handlers.
            SetModel?.Invoke(GetDocument<IDEFDosingUnitCompatibilityModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            // Raised before the presenter reference is dropped, so handlers run while it is still
            // held.
            OnUnload?.Invoke();
            presenter = null;
        }

        #endregion

        #region IDEFDosingUnitCompatibilityView

        public void SetTitle(string title)
        {
            // Sets the page's own caption as well as the title label.
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetHelpButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        public void SetGetDataText(string getDataText)
        {
            btnGetData.Text = getDataText;
        }

        /// <summary>
        /// Only the group box caption; the grid's cells are filled by the Populate methods.
        /// </summary>
        public void SetDEFInforGrid(string dosingUnitInfo)
        {
            gbxDosingUnit.Text = dosingUnitInfo;
        }

        public void SetDEFCalInfoGrid(string calInfo)
        {
            gbxCalibration.Text = calInfo;
        }

        /// <summary>
        /// Row 0 of both grids is their header.
        /// </summary>
        public void SetUpGridHeader()
        {
            // Math.Max keeps any rows already there and gives an empty grid one row for Rows.Fixed
            // to fix: a count of 0 becomes 1, a count of 5 stays 5.
            gridDosingUnit.Rows.Count = Math.Max(gridDosingUnit.Rows.Count, 1);
            gridDosingUnit.Rows.Fixed = 1;
            gridCalibration.Rows.Count = Math.Max(gridCalibration.Rows.Count, 1);
            gridCalibration.Rows.Fixed = 1;
        }

        public void SetDEFInforGridRowCount(int rowCount)
        {
            // The count includes the fixed header row 0.
            gridDosingUnit.Rows.Count = rowCount;
        }

        public void PopulateDosingUnitGrid(int row, string paramName, string value)
        {
            // The row is written as given, so row 0 would overwrite the header.
            gridDosingUnit[row, (int)GridColumnIndex.NameColIndex] = paramName;
            gridDosingUnit[row, (int)GridColumnIndex.ValueColIndex] = value;
        }

        /// <summary>
        /// Fills only the name column; PopulateDeviceParametersValue fills the value of the same
        /// row.
        /// </summary>
        public void PopulateDeviceParameter(int row, string paramName)
        {
            gridDosingUnit[row, (int)GridColumnIndex.NameColIndex] = paramName;
        }

        public void PopulateDeviceParametersValue(int row, string value)
        {
            gridDosingUnit[row, (int)GridColumnIndex.ValueColIndex] = value;
        }

        public void SetDEFCalInfoGridRowCount(int rowCount)
        {
            gridCalibration.Rows.Count = rowCount;
        }

        public void PopulateDEFCalibrationInfoGrid(int row, string appId, string calLevel)
        {
            // The calibration grid takes its columns from the LogCol indices, not the name and
            // value ones.
            gridCalibration[row, (int)GridColumnIndex.LogCol_1Index] = appId;
            gridCalibration[row, (int)GridColumnIndex.LogCol_2Index] = calLevel;
        }

        /// <summary>
        /// Hides the progress bar; Get Data can be pressed again.
        /// </summary>
        public void CloseProgressBar()
        {
            progressBar.Visible = false;
            btnGetData.Enabled = true;
        }

        public void DisableGetDataButton()
        {
            // CloseProgressBar is what enables the button again.
            btnGetData.Enabled = false;
        }

        #endregion

        private void DEFDosingUnitCompatibilityView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnGetData_Click(object sender, EventArgs e)
        {
            progressBar.Visible = true;
            // Refresh paints the bar at once, before GetDataButtonClicked runs on this same
            // thread.
            progressBar.Refresh();
            presenter.GetDataButtonClicked();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }
    }
}
