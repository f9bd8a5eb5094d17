using System.Collections.Generic;
using System.Linq;
using ECMSERVICESAPILib;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// Joins the LOM metric history page and its model: the page shows the ECM's log, Reset Log
    /// empties it on the ECM (refused while the feature is not enabled), and the log is given as
    /// text for the text and tool prints.
    /// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        /// <summary>
        /// The feature's enable in the ECM (the part names no id, so it takes one in its range).
        /// </summary>
        internal const int FeatureEnableParameterId = 0x00830100;

        private const string ResourceBaseName = "Torlalor.JALNOTEC.LOMMetricHistory.FeaturesResources";

        private const int OperationSuccess = 0;

        private IFeaturesView featureView;

        private IFeaturesModel featureModel;

        private ILocalizedStringProvider stringProvider;

        private string registryPath;

        public FeaturesPresenter()
        {
        }

        /// <summary>
        /// A presenter that handles the page's events.
        /// </summary>
        public FeaturesPresenter(IFeaturesView featureView)
        {
            this.featureView = featureView;
            featureView.OnInit += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            featureView.SetModel += (sender, e) => SetModel(e.ModelObject);
            featureView.OnLoadUIPage += (sender, e) => LoadUIPage();
            featureView.OnUnload += (sender, e) => Unload();
            featureView.OnResetButtonClicked += (sender, e) => ResetLog();
        }

        /// <summary>
        /// The feature's texts (FeaturesResources.resx beside it).
        /// </summary>
        internal static ILocalizedStringProvider CreateStringProvider()
        {
            return LocalizedStringProvider.FromResourceManager(ResourceBaseName, typeof(FeaturesPresenter).Assembly);
        }

        /// <summary>
        /// Takes the feature's registry path and its texts. The errors show in the page's status
        /// area, so the error display is not kept.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            registryPath = regKeyPath;
            stringProvider = CreateStringProvider();
        }

        public void SetModel(IFeaturesModel featureModel)
        {
            this.featureModel = featureModel;
            featureModel.ErrorOccurred += OnModelErrorOccurred;
        }

        /// <summary>
        /// Shows the page's texts and the ECM's log. Reset Log is off on an image and while the
        /// feature is not enabled in the ECM.
        /// </summary>
        public void LoadUIPage()
        {
            featureView.SetTitle(stringProvider.GetString("Title"));
            featureView.SetSubtitle(stringProvider.GetString("Subtitle"));
            featureView.SetButtonText(stringProvider.GetString("Help"), stringProvider.GetString("ResetLog"), stringProvider.GetString("ShowInstructions"));
            featureView.InitializeUI(stringProvider.GetString("InstructionsHeader"), stringProvider.GetString("Instructions"),
                stringProvider.GetString("LogHeader"), stringProvider.GetString("Ready"));
            featureView.SetLogGridHeader(0, stringProvider.GetString("KeyOnTime"), stringProvider.GetString("ECMRealTime"), stringProvider.GetString("AverageLOM"));
            ShowLog();
            ConnectionTypesEnum connectionType = featureModel.ConnectionType;
            if (connectionType == ConnectionTypesEnum.CT_Image || connectionType == ConnectionTypesEnum.CT_Image_Print
                || !featureModel.CheckFeatureEnable(FeatureEnableParameterId))
            {
                featureView.DisableUI();
            }
        }

        public void Unload()
        {
            if (featureModel != null)
            {
                featureModel.ErrorOccurred -= OnModelErrorOccurred;
                featureModel = null;
            }
        }

        /// <summary>
        /// The log as lines: the title, the column headers and one line a record (or the no-data
        /// text), the fields separated by tabs.
        /// </summary>
        public List<string> PopulateDataForToolPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            if (stringProvider == null)
            {
                stringProvider = CreateStringProvider();
            }
            FeaturesModel printModel = new FeaturesModel();
            printModel.SetKernel(registryPath, pKernel, bstrConnetionId, ModuleID);
            int numberOfRows;
            ICollection<FeatureLogParameters> log = printModel.InternalReadLogArray(stringProvider, out numberOfRows);
            List<string> lines = new List<string>
            {
                stringProvider.GetString("Title"),
                string.Join("\t", stringProvider.GetString("Occurrence"), stringProvider.GetString("KeyOnTime"), stringProvider.GetString("ECMRealTime"), stringProvider.GetString("AverageLOM")),
            };
            lines.AddRange(log.Select(record => string.Join("\t", record.Occurrence, record.KeyOnTime, record.ECMRealTime, record.AverageLOM)));
            if (numberOfRows == 0)
            {
                lines.Add(stringProvider.GetString("NoData"));
            }
            return lines;
        }

        /// <summary>
        /// The tool print's lines as one text.
        /// </summary>
        public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
        {
            return string.Join(System.Environment.NewLine, PopulateDataForToolPrint(pKernel, bstrConnetionId, ModuleID));
        }

        /// <summary>
        /// Fills the log grid with the ECM's log, or shows that it holds none.
        /// </summary>
        private void ShowLog()
        {
            int numberOfRows;
            List<FeatureLogParameters> log = featureModel.InternalReadLogArray(stringProvider, out numberOfRows).ToList();
            if (numberOfRows == 0)
            {
                featureView.UpdateUI(stringProvider.GetString("NoData"));
                return;
            }
            featureView.SetUPLogGrid(numberOfRows);
            for (int row = 0; row < numberOfRows; row++)
            {
                featureView.UpdateLogOccurrence(row, log[row].Occurrence);
                featureView.UpdateLogGridValues(row, log[row].KeyOnTime, log[row].ECMRealTime, log[row].AverageLOM);
            }
        }

        /// <summary>
        /// Resets the log on the ECM: refused while the feature is not enabled; once the ECM has
        /// reset it, the key-off message shows and the log is read again.
        /// </summary>
        private void ResetLog()
        {
            if (!featureModel.CheckFeatureEnable(FeatureEnableParameterId))
            {
                featureView.DisableUI();
                featureView.UpdateStatusArea(stringProvider.GetString("FeatureNotEnabled"));
                return;
            }
            if (featureModel.ExecuteOperation() != OperationSuccess)
            {
                featureView.UpdateStatusArea(stringProvider.GetString("ResetFailed"));
                return;
            }
            featureView.UpdateStatusArea(stringProvider.GetString("ResetComplete"));
            featureView.ShowKeyOffMessage();
            ShowLog();
        }

        private void OnModelErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            featureView.UpdateStatusArea(stringProvider.GetString(e.Error.ToString()));
        }
    }
}
