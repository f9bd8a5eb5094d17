using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using CNLErrors = Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// The feature page: title, instructions, the status area, the monitor grid (name, value,
    /// units), OK (which starts the regeneration) and Help. The presenter made here listens to the
    /// view's events; OK goes to it directly.
    /// </summary>
    [ProgId("Torlalor.AFTParticulateMatterSensorRegenIIView.1")]
    [Guid("D0344324-517A-4B17-951E-3197A517DB7C")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
    {
        #region Fields

        /// <summary>
        /// The monitor grid: a header row, then a row a monitored parameter.
        /// </summary>
        private const int HeaderRow = 0;
        private const int NameColumnIndex = 0;
        private const int ValueColumnIndex = 1;
        private const int UnitsColumnIndex = 2;

        private IFeaturePresenter featurePresenter;
        private ILocalizedStringProvider localizedStrings;

        #endregion

        #region Events

        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action<IFeatureModel> SetModel;
        public event Action<string, CNLErrors.IErrorDisplay, object> OnInit;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public FeatureView()
        {
            InitializeComponent();
            featurePresenter = new FeaturePresenter(this);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Reads the page's own texts (headings, OK) from the feature's resource table, then hands
        /// the registry key, the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            localizedStrings.StringTable = FeatureResources.ResourceManager;
            gbxInstructions.Text = GetText("InstructionsHeading");
            gbxStatus.Text = GetText("StatusHeading");
            gbxMonitors.Text = GetText("MonitorsHeading");
            btnOk.Text = GetText(MessageID.OkButtonText.ToString());
            gridMonitors[HeaderRow, NameColumnIndex] = GetText("ParameterHeader");
            gridMonitors[HeaderRow, ValueColumnIndex] = GetText("ValueHeader");
            gridMonitors[HeaderRow, UnitsColumnIndex] = GetText("UnitsHeader");
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        /// <summary>
        /// Called before the page is closed.
        /// </summary>
        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        protected override void DisplayHelp()
        {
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

        public void SetInstructionText(string Instruction)
        {
            lblInstructions.Text = Instruction;
        }

        public void SetStartButtonState(bool state)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { SetStartButtonState(state); });
                return;
            }
            btnOk.Enabled = state;
        }

        /// <summary>
        /// The regeneration cannot be started from this page.
        /// </summary>
        public void DisableUI()
        {
            btnOk.Enabled = false;
        }

        /// <summary>
        /// Asks the user to confirm the start; gives the answer's name (Yes or No).
        /// </summary>
        public string DisplayConfirmation()
        {
            return MessageBox.Show(this, GetText(MessageID.ConfirmationToLaunchFeature.ToString()), Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2).ToString();
        }

        /// <summary>
        /// Shows the message's text in the status area.
        /// </summary>
        public void UpdateStatusArea(MessageID statusMessage)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { UpdateStatusArea(statusMessage); });
                return;
            }
            rtbStatus.Text = GetText(statusMessage.ToString());
        }

        public void UpdateMonitorGrid(int row, string displayName, string unit)
        {
            if (gridMonitors.Rows.Count < row + 2)
            {
                gridMonitors.Rows.Count = row + 2;
            }
            gridMonitors[row + 1, NameColumnIndex] = displayName;
            gridMonitors[row + 1, UnitsColumnIndex] = unit;
        }

        /// <summary>
        /// Shows a monitored value; the value may come on the monitor's thread.
        /// </summary>
        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            if (InvokeRequired)
            {
                if (!IsDisposed)
                {
                    BeginInvoke((MethodInvoker)delegate { UpdateMonitorGridParameterValue(row, value); });
                }
                return;
            }
            if (row + 1 < gridMonitors.Rows.Count)
            {
                gridMonitors[row + 1, ValueColumnIndex] = value;
            }
        }

        #endregion

        #region Form Events

        private void pnlParent_OnLoadUIPage(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            featurePresenter.StartFeature();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        #endregion

        private string GetText(string id)
        {
            return localizedStrings == null ? id : localizedStrings.GetLocalizedString(id);
        }
    }
}
