namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Help;
    using Torlalor.INSITE.CNL.Localization;
    using Torlalor.INSITE.CNL.SpecialFeatures;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Controls the communication between the view and the model.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter {
        #region Data Members
        /// <summary>
        /// The feature view.
        /// </summary>
        private IFeaturesView m_FeatureView;

        /// <summary>
        /// The feature model.
        /// </summary>
        private IFeaturesModel m_FeatureModel;

        /// <summary>
        /// The loclaize string.
        /// </summary>
        private ILocalizedStringProvider m_LoclaizeString;

        /// <summary>
        /// The kernel objectGLOBALS.
        /// </summary>
        private object g_kernelGlobals;

        /// <summary>
        /// The error display value.
        /// </summary>
        private IErrorDisplay m_ErrorDisplay;

        /// <summary>
        /// The featureresouredll.
        /// </summary>
        private string m_featureresouredll;

        /// <summary>
        /// The icmretrydata.
        /// </summary>
        private List<int> m_icmretrydata;
        #endregion

        #region Constants
        /// <summary>
        /// The charge session log: the ECM's array 0x0025 (the part names no id, so it takes the
        /// part's own), one record a charge session of LogRecordLength elements.
        /// </summary>
        private const int ChargeSessionLogArrayId = 0x0025;

        /// <summary>
        /// A log column is known by the parameter id of its element in the first record.
        /// </summary>
        private const int FirstLogParameterId = 0x00250001;

        /// <summary>
        /// The texts of the record's elements, in their order: the charge session id, its date (s
        /// since 1970-01-01 UTC), the state of charge at its start and end, the energy charged.
        /// </summary>
        private static readonly string[] LogColumnTexts = { "UI_CHARGE_SESSION_ID", "UI_SESSION_DATE", "UI_START_SOC", "UI_END_SOC", "UI_ENERGY" };

        private static int LogRecordLength {
            get { return LogColumnTexts.Length; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturesPresenter() {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturesPresenter"/> class.
        /// Constructors add more flexible ways to create a Model from a Presenter .
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturesPresenter(IFeaturesView featureView) {
            SetView(featureView);
        }

        /// <summary>
        /// Keeps the view the presenter fills.
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        public void SetView(IFeaturesView featureView) {
            m_FeatureView = featureView;
        }

        /// <summary>
        /// Takes the page's helper as the model and the page's kernel.
        /// </summary>
        /// <param name="regKeyPath">RegKey Path</param>
        public void Initialize(string regKeyPath) {
            SetModel(m_FeatureView.Helper as IFeaturesModel);
            Init(regKeyPath, null, m_FeatureView.Kernel);
        }

        /// <summary>
        /// Gives the page its texts, then loads it: the grid's headers are texts too.
        /// </summary>
        /// <param name="localizedStringProvider">The provider the page's texts come from.</param>
        public void LoadLocalizedStrings(ILocalizedStringProvider localizedStringProvider) {
            m_LoclaizeString = localizedStringProvider;
            m_LoclaizeString.StringTable = ChargeSessionHistory.ResourceManager;
            m_FeatureView.SetTitle(m_LoclaizeString.GetString("UI_CHARGE_SESSION_HISTORY"));
            m_FeatureView.SetSubtitle(m_LoclaizeString.GetString("UI_SUBTITLE"));
            m_FeatureView.SetButtonText(m_LoclaizeString.GetString("UI_HELP"));
            LoadUIPage();
        }

        /// <summary>
        /// Lets go of the model.
        /// </summary>
        public void Dispose() {
            Unload();
        }

        /// <summary>
        /// Set the Model object
        /// </summary>
        /// <param name="featureModel">Featrue Moel Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetModel(IFeaturesModel featureModel) {
            if (m_FeatureModel != null) {
                m_FeatureModel.ErrorOccurred -= model_ErrorOccurred;
            }
            m_FeatureModel = featureModel;
            if (m_FeatureModel != null) {
                m_FeatureModel.ErrorOccurred += model_ErrorOccurred;
            }
        }

        /// <summary>
        /// To Load the UI Page
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUIPage() {
            List<List<string>> rows = ReadChargeSessions();
            if (rows == null) {
                m_FeatureView.DisableUI();
                return;
            }
            m_FeatureView.SetLogGridRowColCount(rows.Count - 1, LogRecordLength - 1);
            for (int col = 0; col < LogRecordLength; col++) {
                m_FeatureView.SetLogGridHeader(col, rows[0][col]);
            }
            for (int row = 1; row < rows.Count; row++) {
                m_FeatureView.UpdateLogGridValues(row, rows[row][0], rows[row].GetRange(1, LogRecordLength - 1));
            }
        }

        #region Event Handler

        /// <summary>
        /// Initializes the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitModel(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Handles the Load event of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnViewLoad(object sender, System.EventArgs e) {

        }
        /// <summary>
        /// This is Init method used to initialize the all intial values while loading
        /// </summary>
        /// <param name="regKeyPath">RegKey Path</param>
        /// <param name="errorDisplayValue">Error Display Value</param>
        /// <param name="kernel">Kernel</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string regKeyPath, object errorDisplayValue, object kernel) {
            m_ErrorDisplay = errorDisplayValue as IErrorDisplay;
            g_kernelGlobals = kernel;
        }

        /// <summary>
        /// This method is used to init the features model object
        /// </summary>
        /// <param name="pKernel">InjectorControl Globals</param>
        /// <param name="bstrConnetionId"> Connection Id</param>
        /// <param name="ModuleID">Module Id</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitModel(object pKernel, string bstrConnetionId, int ModuleID) {
            FeaturesModel model = new FeaturesModel();
            model.SetKernel(null, pKernel, bstrConnetionId, ModuleID);
            SetModel(model);
            g_kernelGlobals = pKernel;
        }

        /// <summary>
        /// This method is used to UnLoad the model object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unload() {
            SetModel(null);
            m_FeatureView = null;
        }

        /// <summary>
        /// Handles the Init event of the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="InitArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_Init(object sender, InitArgs e) {

        }

        /// <summary>
        /// Handles the event of the model that supplies the model object.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ModelArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_ModelCreated(object sender, ModelArgs e) {

        }

        /// <summary>
        /// Handles the ErrorOccurred event of the model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ErrorOccurredEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void model_ErrorOccurred(object sender, ErrorOccurredEventArgs e) {
            Logger.Log(MessageType.Error, "ChargeSessionHistory: " + e.Error);
            if (m_ErrorDisplay != null) {
                m_ErrorDisplay.ShowError(e.Error);
            }
        }

        /// <summary>
        /// Handles the Unloaded event of the Form control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Form_Unloaded() {

        }


        /// <summary>
        /// The out values are always set before returning, so callers can read them even when the
        /// result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<int, IArray> ReadParameterArray(IArray readArray_1, out int chargesessionidPid, out int sessionDatePid, out List<string> chgsessionIds) {
            // Zero stands for a parameter ID that was not found; callers should check for it
            // before using the ID in a lookup.
            chargesessionidPid = 0;
            sessionDatePid = 0;
            // A null list, not an empty one, means no session IDs were read.
            chgsessionIds = null;
            LogArray log = readArray_1 as LogArray;
            if (log == null) {
                // A null dictionary means no parameters were read, so callers must check it before
                // indexing.
                return null;
            }
            // The log split in its columns, each by the id of its first element, in record order.
            Dictionary<int, IArray> columns = new Dictionary<int, IArray>();
            for (int col = 0; col < LogRecordLength; col++) {
                columns.Add(FirstLogParameterId + col, log.Column(FirstLogParameterId + col, col, LogRecordLength));
            }
            chargesessionidPid = FirstLogParameterId;
            sessionDatePid = FirstLogParameterId + 1;
            IArray sessionIds = columns[chargesessionidPid];
            // An incomplete last record is no session.
            int sessionCount = log.Count / LogRecordLength;
            chgsessionIds = Enumerable.Range(0, sessionCount).Select(sessionIds.ItemDisplayValue).ToList();
            return columns;
        }

        /// <summary>
        /// The log as rows of texts: the column headers, then a row a charge session, its id
        /// first and its date as yyyy-MM-dd HH:mm (UTC); null when the log cannot be read.
        /// </summary>
        private List<List<string>> ReadChargeSessions() {
            if (m_FeatureModel == null) {
                return null;
            }
            int chargesessionidPid;
            int sessionDatePid;
            List<string> chgsessionIds;
            Dictionary<int, IArray> columns = ReadParameterArray(m_FeatureModel.InternalReadLogArray(ChargeSessionLogArrayId), out chargesessionidPid, out sessionDatePid, out chgsessionIds);
            if (columns == null) {
                return null;
            }
            List<List<string>> rows = new List<List<string>>();
            rows.Add(columns.Keys.Select(pid => Text(LogColumnTexts[pid - FirstLogParameterId])).ToList());
            for (int session = 0; session < chgsessionIds.Count; session++) {
                List<string> row = new List<string> { chgsessionIds[session] };
                foreach (KeyValuePair<int, IArray> column in columns.Where(column => column.Key != chargesessionidPid)) {
                    row.Add(column.Key == sessionDatePid
                        ? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(column.Value.ItemAs<double>(session)).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)
                        : column.Value.ItemDisplayValue(session));
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// A text of the feature: through the page's provider, else from the feature's table.
        /// </summary>
        private string Text(string id) {
            return m_LoclaizeString != null ? m_LoclaizeString.GetString(id) : ChargeSessionHistory.ResourceManager.GetString(id, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Takes the text-print lines prepared by this presenter; an empty or null list leaves the
        /// view unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisplayTextPrintData(List<string> txtPrintData) {

        }

        /// <summary>
        /// The out list is assigned on every path, as C# requires, so the caller always has a
        /// defined value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetryParamFormin(Dictionary<int, IArray> chargeHstparam, out List<int> message) {
            // A null list tells the caller that there is nothing to retry.
            message = null;
        }

        /// <summary>
        /// Returns null when no text-print data is produced, so the host must treat null as empty
        /// output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string PopulateDataForTextPrint(object pKernel, string bstrConnectionId, int ModuleID) {
            List<string> lines = PopulateDataForToolPrint(pKernel, bstrConnectionId, ModuleID);
            // Null when the log cannot be read, so the host gets no text-print data from this call.
            return lines == null ? null : Text("UI_CHARGE_SESSION_HISTORY") + Environment.NewLine + string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Tool printing takes a list of lines, unlike text printing, which takes a single string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> PopulateDataForToolPrint(object pKernel, string bstrConnectionId, int ModuleID) {
            if (m_FeatureModel == null) {
                InitModel(pKernel, bstrConnectionId, ModuleID);
            }
            List<List<string>> rows = ReadChargeSessions();
            // A null list means there are no lines to print: a line a row, its cells tab-separated.
            return rows == null ? null : rows.Select(row => string.Join("\t", row)).ToList();
        }

        /// <summary>
        /// The connection ID is typed as object, so callers can pass the COM value without
        /// converting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSyncDate(object bstrConnetionId) {

            // A null result means no synchronisation date is available.
            return null;
        }
        #endregion                               
    }
}
