/*
 * Hosts the system cleaning log page as a COM-visible property page and turns host callbacks and
 * control events into events and presenter calls. The host's Init, SetHelper and UnLoad become
 * OnInit, SetModel and OnUnload, and the form's Load becomes OnLoadUIPage. The presenter fills two
 * grids through the UpdateLog methods, whose row numbers start at 0 below the single header row.
 * The selector is rebuilt from the log grid after each fill, and its index picks which log's
 * maximum conditions the presenter shows. Print, Save and the selector are enabled only while the
 * selector has entries.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// Main view of the feature: the system cleaning log grid, the log selector and the selected
    /// log's maximum conditions, with Help, Print, Save and Refresh. The presenter made here
    /// listens to the view's events.
    /// </summary>
    [ProgId("Torlalor.AFTHistoryVer2View.1")]
    [Guid("2F3E8A41-7B0C-4D96-8E15-0960C3A7D4E2")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
    {
        private readonly IFeaturePresenter featurePresenter;

        /// <summary>
        /// True while SetComboboxValues fills the selector, so its selection calls no presenter.
        /// </summary>
        private bool fillingSelector;

        /// <summary>
        /// Raised from the form's Load handler.
        /// </summary>
        public event Action OnLoadUIPage;
        public event Action OnUnload;
        /// <summary>
        /// Carries the model taken from the host's helper object.
        /// </summary>
        public event Action<IFeatureModel> SetModel;
        public event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeatureView()
        {
            // The string table is attached before the controls and the presenter exist, so header
            // lookups in SetUPGrid can use it as soon as the presenter sets up a grid.
            LocalizationProvider = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            LocalizationProvider.StringTable = FeatureResources.ResourceManager;
            InitializeComponent();
            // Built last: it is given this view, whose controls already exist at this point.
            featurePresenter = new FeaturePresenter(this);
        }

        /// <summary>
        /// The feature's texts, for the view's column headers and its progress window.
        /// </summary>
        public ILocalizedStringProvider LocalizationProvider { get; private set; }

        #region Overridden Methods
        protected override void Init(string regKeyPath)
        {
            // Passes the host's registry key on to OnInit subscribers, together with the base
            // class's error display and kernel; with no subscriber nothing happens.
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            // The model obtained from the helper object goes to SetModel subscribers.
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        protected override void DisplayHelp()
        {
            // Help appears only when the shell offers context-sensitive help; otherwise the Help
            // button does nothing.
            IContextSensitiveHelpProvider helpProvider = Shell as IContextSensitiveHelpProvider;
            if (helpProvider != null)
            {
                helpProvider.ShowHelp(this);
            }
        }

        protected override void CanPrint(out bool bCanPrint)
        {
            // Printing is always reported as possible; UpdateUI decides whether the Print button
            // can be pressed.
            bCanPrint = true;
        }

        /// <summary>
        /// Prints the system cleaning log with each log's maximum conditions.
        /// </summary>
        protected override void Print(bool bPrompt)
        {
            // bPrompt is not used: the log grid is handed to the presenter for an offline copy,
            // and that copy is printed.
            featurePresenter.PrintGridData(featurePresenter.prepareOfflineGrid(gridSystemCleaning));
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

        Guid IHelpInformation.GUID
        {
            // GetType().GUID returns the value of the class's Guid attribute, so help is keyed to
            // this type's COM identity.
            get { return GetType().GUID; }
        }

        #region IFeatureView Members
        public void SetTitle(string title)
        {
            // The title goes both to the form's caption and to the title label.
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string PrintButtonText, string SaveButtonText, string RefreshButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnPrint.Text = PrintButtonText;
            btnSave.Text = SaveButtonText;
            btnRefresh.Text = RefreshButtonText;
        }

        public void SetGroupBoxHeader(string SystemCleaningLogGridHeader)
        {
            gbxSystemCleaningLog.Text = SystemCleaningLogGridHeader;
        }

        public void SetComboBoxLabel(string SelectLog)
        {
            lblSelectLog.Text = SelectLog;
        }

        /// <summary>
        /// A choice a log of the system cleaning grid; the choice made before stays while its log
        /// does, else the first.
        /// </summary>
        public int SetComboboxValues()
        {
            // The old index is taken before Clear, which resets SelectedIndex to -1.
            int selected = cmbSelectLog.SelectedIndex;
            // Set before Clear and before the new selection, both of which can raise
            // SelectedIndexChanged, so neither reaches the presenter; UpdateData passes the chosen
            // index on itself.
            fillingSelector = true;
            cmbSelectLog.Items.Clear();
            // Walks the data rows only, starting after the fixed header row.
            for (int row = gridSystemCleaning.Rows.Fixed; row < gridSystemCleaning.Rows.Count; row++)
            {
                // A row with no value in column 1 (ECM run time) gets no entry; an entry's text is
                // the row's column 0 (occurrence).
                if (gridSystemCleaning[row, 1] != null)
                {
                    cmbSelectLog.Items.Add(Convert.ToString(gridSystemCleaning[row, 0]));
                }
            }
            // Keeps the old index clamped into range: with 4 entries, an old 2 stays 2, an old 6
            // becomes 3 and an old -1 becomes 0. With no entries nothing is selected.
            cmbSelectLog.SelectedIndex = cmbSelectLog.Items.Count == 0 ? -1 : Math.Max(0, Math.Min(selected, cmbSelectLog.Items.Count - 1));
            fillingSelector = false;
            // Returns -1 when there are no logs; UpdateData passes that on to the presenter.
            return cmbSelectLog.SelectedIndex;
        }

        public void UpdateLogOccurrence(int row, string displayOccurrence, string gridName)
        {
            // Row 0 is the fixed header, so data row n goes to grid row n + 1; column 0 holds the
            // occurrence in either grid.
            Grid(gridName)[row + 1, 0] = displayOccurrence;
        }

        public void UpdateLogECMRunTime(int row, object displayECMRunTime, string gridName)
        {
            // Columns 1 to 4 of the log grid hold run time, real time, start soot load and end
            // soot load, in the order of SetUPGrid's headers.
            Grid(gridName)[row + 1, 1] = displayECMRunTime;
        }

        public void UpdateLogECMRealTime(int row, object displayECMRealTime, string gridName)
        {
            Grid(gridName)[row + 1, 2] = displayECMRealTime;
        }

        public void UpdateLogStartSootLoadLevel(int row, object displayStartSootLoadLevel, string gridName)
        {
            Grid(gridName)[row + 1, 3] = displayStartSootLoadLevel;
        }

        public void UpdateLogEndSootLoadLevel(int row, object displayEndSootLoadLevel, string gridName)
        {
            Grid(gridName)[row + 1, 4] = displayEndSootLoadLevel;
        }

        public void UpdateLogSDOCIT(int row, object displaySDOCIT, string gridName)
        {
            // The maximum condition grid reuses columns 1 to 4 for its own four values; gridName
            // decides which grid receives them.
            Grid(gridName)[row + 1, 1] = displaySDOCIT;
        }

        public void UpdateLogMaxDieselOxidationOutletTemp(int row, object displayMaxDieselOxidationOutletTemp, string gridName)
        {
            Grid(gridName)[row + 1, 2] = displayMaxDieselOxidationOutletTemp;
        }

        public void UpdateLogMaxSCRIntakeTemp(int row, object displayMaxSCRIntakeTemp, string gridName)
        {
            Grid(gridName)[row + 1, 3] = displayMaxSCRIntakeTemp;
        }

        public void UpdateLogMaxSystemCleanDiffPressure(int row, object displayMaxSystemCleanDiffPressure, string gridName)
        {
            Grid(gridName)[row + 1, 4] = displayMaxSystemCleanDiffPressure;
        }

        public void DisableUI()
        {
            // Help and Refresh stay enabled.
            cmbSelectLog.Enabled = false;
            btnPrint.Enabled = false;
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Reads the logs again and shows the selected one's maximum conditions.
        /// </summary>
        public void UpdateData()
        {
            // The log grid is filled first because SetComboboxValues builds the selector from it,
            // and the index it returns then picks which maximum conditions are shown.
            featurePresenter.PopulateSystemCleaningDataGrid();
            featurePresenter.PopulateMaxConditionDataGrid(SetComboboxValues());
            UpdateUI();
        }

        /// <summary>
        /// The selector, Print and Save are enabled while there are logs.
        /// </summary>
        public void UpdateUI()
        {
            // Counts selector entries, that is log rows with an ECM run time, not raw grid rows.
            bool hasLogs = cmbSelectLog.Items.Count > 0;
            cmbSelectLog.Enabled = hasLogs;
            btnPrint.Enabled = hasLogs;
            btnSave.Enabled = hasLogs;
        }

        /// <summary>
        /// The grid's header row (its column texts) and a row a log under it, emptied.
        /// </summary>
        public void SetUPGrid(int rowCount, string gridName)
        {
            C1FlexGrid grid = Grid(gridName);
            // The header keys are looked up in the feature's string table; gridMaxCondition gets
            // the maximum condition headers and any other grid the log headers.
            string[] headers = grid == gridMaxCondition
                ? new[] { "OccurrenceColumn", "SDOCITColumn", "MaxDOCOutletColumn", "MaxSCRIntakeColumn", "MaxDiffPressureColumn" }
                : new[] { "OccurrenceColumn", "ECMRunTimeColumn", "ECMRealTimeColumn", "StartSootLoadColumn", "EndSootLoadColumn" };
            // Shrinking to the header row first drops every old data row, so the rows added next
            // start empty: 3 old rows and a rowCount of 2 leave 2 empty rows, not 2 stale ones.
            grid.Rows.Count = grid.Rows.Fixed;
            grid.Rows.Count = grid.Rows.Fixed + rowCount;
            for (int col = 0; col < headers.Length; col++)
            {
                // Row 0 is the fixed header row.
                grid[0, col] = LocalizationProvider.GetLocalizedString(headers[col]);
            }
        }
        #endregion

        private C1FlexGrid Grid(string gridName)
        {
            // Any name other than gridMaxCondition's, an unknown one included, selects the log
            // grid.
            return gridName == gridMaxCondition.Name ? gridMaxCondition : gridSystemCleaning;
        }

        #region Form Events
        private void FeatureView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Takes the same path as a print from the host, with no prompt.
            Print(false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = "csv" })
            {
                // The presenter writes the CSV only when a file was chosen; a cancel does nothing.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    featurePresenter.SaveLogDataIntoCsv(dialog.FileName);
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh runs the same reload as UpdateData, selector rebuild and button states
            // included.
            UpdateData();
        }

        private void cmbSelectLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while SetComboboxValues rebuilds the list; a choice made by the user sends
            // its index to the presenter.
            if (!fillingSelector)
            {
                featurePresenter.PopulateMaxConditionDataGrid(cmbSelectLog.SelectedIndex);
            }
        }
        #endregion
    }
}
