/*
 * The page builds its presenter and passes each host call on to it through four events. Init hands
 * over the registry key, error display and a kernel wrapper, SetHelper hands over the model after
 * giving it the kernel, connection and module, the form's Load raises OnLoadUIPage, and UnLoad
 * raises OnUnload. The presenter fills the three grids through the IFeatureView methods, which
 * address cells by row and column and put data rows one below the header row. Help reaches the
 * shell only when the shell is a context-sensitive help provider.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    /// <summary>
    /// The DPF absence history page: the total-over-life-of-engine grid, the DPF absence grid
    /// (cooldown and cleaning start and end) and the recent DPF absence event grid. Its events
    /// drive the presenter made here.
    /// </summary>
    [ProgId("Torlalor.AFTDPFAbsenceHistoryView.1")]
    [Guid("CB619A2B-FAB3-464E-B6EA-3CC47A384C04")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
    {
        #region Fields
        private readonly FeaturePresenter featurePresenter;
        #endregion

        #region Events
        public event Action<string, IErrorDisplay, object> OnInit;
        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action<IFeatureModel> SetModel;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            // These four subscriptions are the only link from the host's calls to the presenter;
            // an event left without a handler is skipped by the null-conditional invoke, so the
            // host's call would do nothing.
            featurePresenter = new FeaturePresenter(this);
            OnInit += featurePresenter.Init;
            SetModel += featurePresenter.SetModel;
            OnLoadUIPage += featurePresenter.LoadUIPage;
            OnUnload += featurePresenter.Unload;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Hands the registry key, the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // If Kernel is not an IECMServices, the as cast yields null and the wrapper holds a
            // null ECMServices instead of throwing.
            OnInit?.Invoke(regKeyPath, errorDisplay, new Kernel.CNLKernel(Kernel as Kernel.ECMServicesAPI.IECMServices));
        }

        /// <summary>
        /// The helper is the feature's model: it is given the kernel, connection and ECU the host
        /// gave the helper (the reads use them), then goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            IFeatureModel model = GetDocument<IFeatureModel>(pUnkHelper);
            ECMPropertyPageHelper helper = pUnkHelper as ECMPropertyPageHelper;
            // When the document is not an IFeatureModel or the helper is not an
            // ECMPropertyPageHelper, SetKernel is skipped, but SetModel is still raised, with the
            // model possibly null.
            if (model != null && helper != null)
            {
                // The connection id is turned to text with the invariant culture so its digits do
                // not depend on the user's locale.
                model.SetKernel(RegistryKeyPath, Kernel, helper.ConnectionId.ToString(CultureInfo.InvariantCulture), helper.ModuleId);
            }
            SetModel?.Invoke(model);
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        protected override void DisplayHelp()
        {
            // A shell that is not a help provider makes Help do nothing.
            IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IHelpInformation Members
        /// <summary>
        /// The page's help topic: the page's own Guid.
        /// </summary>
        Guid IHelpInformation.GUID
        {
            get { return GetType().GUID; }
        }
        #endregion

        #region IFeatureView Members
        public void SetTitle(string title)
        {
            // The same title goes to the page's caption and to the bold label.
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText)
        {
            btnHelp.Text = helpButtonText;
        }

        /// <summary>
        /// Sets the row's parameter and unit, adding the row when the grid has none yet.
        /// </summary>
        public void PoulateTotalOverLifeOfEngineGrid(int row, string displayName, string unit)
        {
            // Row 0 is the header, so parameter index row lands on grid row row + 1; with only the
            // header (Count 1) and row 0, 1 <= 1 and Count becomes 2. A lower row never shrinks
            // the grid, and skipping indexes leaves empty rows between.
            if (gridTotalOverLife.Rows.Count <= row + 1)
            {
                gridTotalOverLife.Rows.Count = row + 2;
            }
            gridTotalOverLife[row + 1, (int)MonitorGridColumnIndex.ParameterColumnIndex] = displayName;
            gridTotalOverLife[row + 1, (int)MonitorGridColumnIndex.UnitColumnIndex] = unit;
        }

        /// <summary>
        /// The header row only.
        /// </summary>
        public void SetUpTotalOverLifeOfEngineGrid()
        {
            gridTotalOverLife.Rows.Count = 1;
            gridTotalOverLife[0, (int)MonitorGridColumnIndex.ParameterColumnIndex] = "Parameter";
            gridTotalOverLife[0, (int)MonitorGridColumnIndex.ValueColumnIndex] = "Value";
            gridTotalOverLife[0, (int)MonitorGridColumnIndex.UnitColumnIndex] = "Unit";
        }

        public void UpdateTOLOEParameterValue(int row, string value)
        {
            // Unlike the populate method this never grows the grid: with Count 3, rows 0 and 1 are
            // written and row 2 is ignored.
            if (row + 1 < gridTotalOverLife.Rows.Count)
            {
                gridTotalOverLife[row + 1, (int)MonitorGridColumnIndex.ValueColumnIndex] = value;
            }
        }

        public void SetTOLOEGridHeader(string Heading)
        {
            gbxTotalOverLife.Text = Heading;
        }

        public void SetRDPFAbsenceEventInfoGridHeader(string Heading)
        {
            gbxEvents.Text = Heading;
        }

        /// <summary>
        /// The header row and a row an event, emptied.
        /// </summary>
        public void SetUpRPDFAEInfoGridRows(int rowCount)
        {
            // Shrinking to the header first drops the earlier events' cells, so the resize adds
            // rows that start empty; rowCount 3 gives Count 4.
            gridEvents.Rows.Count = 1;
            gridEvents.Rows.Count = 1 + rowCount;
            gridEvents[0, 0] = "Occurrence";
            gridEvents[0, 1] = "Engine Hours";
            gridEvents[0, 2] = "Duration";
        }

        public void UpdateLogOccurrence(int row, string displayOccurrence)
        {
            // row must be below the rowCount last passed to SetUpRPDFAEInfoGridRows, as this
            // writer has no range check.
            gridEvents[row + 1, 0] = displayOccurrence;
        }

        public void PolulateRPDFAEInfoGridData(int index, string engineHours, string duration)
        {
            gridEvents[index + 1, 1] = engineHours;
            gridEvents[index + 1, 2] = duration;
        }

        public void CreateGridRowCollection()
        {
            // The four setters below write column 1 of rows 1 to 4, which only exist once this has
            // set five rows, so it must run before them.
            gridAbsence.Rows.Count = 5;
            gridAbsence[1, 0] = "Cooldown Start";
            gridAbsence[2, 0] = "Cooldown End";
            gridAbsence[3, 0] = "Cleaning Start";
            gridAbsence[4, 0] = "Cleaning End";
        }

        public void CreateGridColCollection()
        {
            gridAbsence.Cols.Count = 2;
            gridAbsence[0, 0] = "Event";
            gridAbsence[0, 1] = "Time Stamp";
        }

        public void LoadHistoryAbsence()
        {
            // The view holds no reading logic; the call goes straight back to the presenter.
            featurePresenter.LoadHistoryAbsence();
        }

        public void SetCooldownStart(string value)
        {
            gridAbsence[1, 1] = value;
        }

        public void SetCooldownEnd(string value)
        {
            gridAbsence[2, 1] = value;
        }

        public void SetCleanStart(string value)
        {
            gridAbsence[3, 1] = value;
        }

        public void SetCleanEnd(string value)
        {
            gridAbsence[4, 1] = value;
        }
        #endregion

        #region Form Events
        private void FeatureView_Load(object sender, EventArgs e)
        {
            // Raised when the form loads, so the presenter fills the page only after
            // InitializeComponent has created the grids.
            OnLoadUIPage?.Invoke();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The Help button takes the same path as the host's own help request.
            DisplayHelp();
        }
        #endregion
    }
}
