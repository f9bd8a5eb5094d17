/*
 * Turns the host's property page calls into events and gives setters for the page's texts and its
 * three event log grids. The host calls Init, SetHelper and UnLoad, which raise OnInit, SetModel
 * and OnUnload; the form's Load raises OnLoadUIPage. Every grid keeps its header in row 0, so each
 * event index passed in is moved down one row. Column 0 holds the occurrence and columns 1 to 3
 * the engine hours, active time and event count. A log with no events is shown as a single row
 * holding the given no-data text.
 */
using System;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    /// <summary>
    /// Main view of the feature: the title, subtitle and Help, and a grid for each of the ECM's
    /// three NOx control diagnostic event logs. The presenter made here listens to the view's
    /// events; the host's print call prints the three grids as one.
    /// </summary>
    [ProgId("Torlalor.NOxControlDiagnosticHistoryView.1")]
    [Guid("4F5D740E-B51B-4C9C-A0D8-861591F7C8E7")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeaturesView : ECMPropertyPage, IFeaturesView, IHelpInformation
    {
        #region Fields
        /// <summary>
        /// Made in the constructor with this view, and used here only for printing.
        /// </summary>
        private readonly IFeaturesPresenter featurePresenter;
        #endregion

        #region Events
        /// <summary>
        /// Each event is raised with a null check, so a call made before anything subscribes does
        /// nothing.
        /// </summary>
        public event EventHandler OnLoadUIPage;
        public event EventHandler OnUnload;
        public event EventHandler<ModelArgs> SetModel;
        public event EventHandler<InitArgs> OnInit;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeaturesView()
        {
            InitializeComponent();
            // Comes after InitializeComponent, so the labels and grids already exist when the
            // presenter gets the view.
            featurePresenter = new FeaturesPresenter(this);
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Hands the registry key, the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            // errorDisplay and Kernel come from the base page and are passed on together with the
            // key path.
            OnInit?.Invoke(this, new InitArgs(regKeyPath, errorDisplay, Kernel));
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The host's helper object is turned into the feature's model before it is handed on.
            SetModel?.Invoke(this, new ModelArgs(GetDocument<IFeaturesModel>(pUnkHelper)));
        }

        /// <summary>
        /// Called before the page is closed.
        /// </summary>
        protected override void UnLoad()
        {
            OnUnload?.Invoke(this, EventArgs.Empty);
        }

        protected override void DisplayHelp()
        {
            // If the shell offers no context help, pressing Help does nothing.
            IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        protected override void CanPrint(out bool bCanPrint)
        {
            // Printing is offered at all times, even before any log has been filled.
            bCanPrint = true;
        }

        /// <summary>
        /// Prints the three grids, merged into one.
        /// </summary>
        protected override void Print(bool bPrompt)
        {
            // The grids are passed in the order they appear on the page: catalyst, quality sensor,
            // tank manager.
            featurePresenter.PrintGridData(featurePresenter.prepareOfflineGrid(gridSelectiveCatalyst, gridQualitySensor, gridTankManager));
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
            // This is the value of the class's Guid attribute, so the help topic follows that
            // attribute.
            get { return GetType().GUID; }
        }
        #endregion

        #region IFeaturesView Members
        public void SetTitle(string title)
        {
            // The page's own Text and the bold title label both show the same title.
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

        public void SetUpselectiveCatalystReductantErrorEventGridRows(int Count)
        {
            SetUpRows(gridSelectiveCatalyst, Count);
        }

        public void SetUpDiselExhaustFluidQualitySensorErrorEventGridRows(int Count)
        {
            SetUpRows(gridQualitySensor, Count);
        }

        public void SetUpDiselExhaustFluidTankManagerErrorEventGridRows(int Count)
        {
            SetUpRows(gridTankManager, Count);
        }

        public void UpdateLogOccurrence1(int row, string displayOccurrence)
        {
            // row is the event's zero-based index; for example, row 0 is written to grid row 1,
            // column 0.
            gridSelectiveCatalyst[row + 1, 0] = displayOccurrence;
        }

        public void UpdateLogOccurrence2(int row, string displayOccurrence)
        {
            gridQualitySensor[row + 1, 0] = displayOccurrence;
        }

        public void UpdateLogOccurrence3(int row, string displayOccurrence)
        {
            gridTankManager[row + 1, 0] = displayOccurrence;
        }

        /// <summary>
        /// Only columns 1 to 3 are filled here; column 0 is set by UpdateLogOccurrence1.
        /// </summary>
        public void PolulateSelectiveCatalystReductantErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts)
        {
            SetRow(gridSelectiveCatalyst, index, engineHours, activeTime, EventCounts);
        }

        public void PolulateDiselExhaustFluidQualitySensorErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts)
        {
            SetRow(gridQualitySensor, index, engineHours, activeTime, EventCounts);
        }

        public void PolulateDiselExhaustFluidTankManagerErrorEventGridData(int index, string engineHours, string activeTime, string EventCounts)
        {
            SetRow(gridTankManager, index, engineHours, activeTime, EventCounts);
        }

        public void UpdateUIforSCR(string NoDataAvl)
        {
            // Whatever the grid held is replaced by the single no-data row.
            ShowNoData(gridSelectiveCatalyst, NoDataAvl);
        }

        public void UpdateUIforDEFSensor(string NoDataAvl)
        {
            ShowNoData(gridQualitySensor, NoDataAvl);
        }

        public void UpdateUIforDEFTank(string NoDataAvl)
        {
            ShowNoData(gridTankManager, NoDataAvl);
        }

        public void SetGroupboxHeaderNames(string scrGridHeader, string defqsGridHeader, string deftmGridHeader)
        {
            gbxSelectiveCatalyst.Text = scrGridHeader;
            gbxQualitySensor.Text = defqsGridHeader;
            gbxTankManager.Text = deftmGridHeader;
        }

        public void SetGridColumnHeader(string occurenceColumnHeader, string engineHoursColumnHeader, string activeTimeColumnHeader, string eventCountColumnHeader)
        {
            // All three grids share the same four headers, written into the fixed row 0.
            foreach (C1FlexGrid grid in new[] { gridSelectiveCatalyst, gridQualitySensor, gridTankManager })
            {
                grid[0, 0] = occurenceColumnHeader;
                grid[0, 1] = engineHoursColumnHeader;
                grid[0, 2] = activeTimeColumnHeader;
                grid[0, 3] = eventCountColumnHeader;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A row an event under the header row, emptied.
        /// </summary>
        private static void SetUpRows(C1FlexGrid grid, int count)
        {
            // Cutting the grid back to its header row first drops the old event rows, so the rows
            // added next start empty; for example, 5 events and then Count 3 go to 1 row and then
            // to 4.
            grid.Rows.Count = grid.Rows.Fixed;
            grid.Rows.Count = grid.Rows.Fixed + count;
        }

        private static void SetRow(C1FlexGrid grid, int index, string engineHours, string activeTime, string eventCounts)
        {
            // With index 2 the values go to grid row 3, directly under the two events before it.
            grid[index + 1, 1] = engineHours;
            grid[index + 1, 2] = activeTime;
            grid[index + 1, 3] = eventCounts;
        }

        /// <summary>
        /// One row, in place of the events, with the text that there are none.
        /// </summary>
        private static void ShowNoData(C1FlexGrid grid, string noDataText)
        {
            // Only row 1, column 0 gets text; columns 1 to 3 of that row stay empty.
            SetUpRows(grid, 1);
            grid[1, 0] = noDataText;
        }
        #endregion

        #region Form Events
        private void FeaturesView_Load(object sender, EventArgs e)
        {
            // The page's texts and grid contents are set by whatever handles this event.
            OnLoadUIPage?.Invoke(this, EventArgs.Empty);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Uses the same help path as the host's own Help call.
            DisplayHelp();
        }
        #endregion
    }
}
