using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Help;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// The prelube control page: title, instructions, the status area with the warning text, the
    /// monitor grid (the presenter's value rows, then one row a feedback line) and the Start/Stop
    /// button. It hands the host's calls and the user's clicks to its presenter through the view's
    /// events, and shows what the presenter gives it. Its texts come from the string provider, by
    /// name (a name without a text shows as it is).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Torlalor.PrelubeControlView.1")]
    [Guid("FA80FD45-D210-4588-8DD3-7F902F438478")]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class FeatureView : ECMPropertyPage, IFeatureView
    {
        private readonly IFeaturePresenter presenter;
        private readonly List<object> rowData = new List<object>();
        private readonly List<KeyValuePair<string, string>> feedback = new List<KeyValuePair<string, string>>();
        private readonly SortedDictionary<int, string> messages = new SortedDictionary<int, string>();
        private IErrorDisplay featureErrorDisplay;
        private ILocalizedStringProvider stringProvider;
        private string statusText = string.Empty;
        private FeatureButtonState buttonState = FeatureButtonState.Start;

        public FeatureView()
        {
            InitializeComponent();
            presenter = new FeaturePresenter(this);
        }

        public event Action OnLoadUIPage;

        public event Action OnUnload;

        public event Action<IFeatureModel> SetModel;

        public event Action<string, IErrorDisplay, object> OnInit;

        public event Action OnStartFeature;

        public event Action OnStopFeature;

        public event EventHandler StatusReset;

        #region Page

        /// <summary>
        /// The helper is the feature's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay as IErrorDisplay, Kernel);
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        private void FeatureView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        /// <summary>
        /// Start raises the status reset and the start, and the button offers Stop (unless the start
        /// is refused); Stop raises the stop.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (buttonState == FeatureButtonState.Start)
            {
                messages.Clear();
                StatusReset?.Invoke(this, EventArgs.Empty);
                SetButtonState = FeatureButtonState.Stop;
                OnStartFeature?.Invoke();
            }
            else
            {
                SetButtonState = FeatureButtonState.Start;
                OnStopFeature?.Invoke();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            SetHelpContextID(HelpFile.FileName);
            DisplayHelp();
        }

        #endregion

        #region IFeatureView

        /// <summary>
        /// The presenter (the sender) handles the view's events from now on.
        /// </summary>
        public void Initialize(object sender, EventArgs e)
        {
            FeaturePresenter featurePresenter = (FeaturePresenter)sender;
            OnInit += (regKeyPath, display, kernel) => featurePresenter.Init(regKeyPath, display, kernel);
            SetModel += featurePresenter.SetModel;
            OnLoadUIPage += featurePresenter.LoadUIPage;
            OnStartFeature += featurePresenter.StartFeature;
            OnStopFeature += featurePresenter.StopFeature;
            OnUnload += featurePresenter.Unload;
        }

        public void SetErrorDisplay(IErrorDisplay errorDisplay)
        {
            featureErrorDisplay = errorDisplay;
        }

        /// <summary>
        /// The page's texts are read from the provider.
        /// </summary>
        public void SetStringProvider(ILocalizedStringProvider stringProvider)
        {
            this.stringProvider = stringProvider;
            SetTitle(GetText("Title"));
            SetSubtitle(GetText("Subtitle"));
            SetGroupBoxHeader(GetText("InstructionsHeader"), GetText("StatusHeader"), GetText("MonitorsHeader"), GetText("Show"));
            SetInstructions(GetText("Instructions"));
            SetHelpButtonText = GetText("Help");
            SetButtonState = buttonState;
            grdMonitors[0, 0] = GetText("Parameter");
            grdMonitors[0, 1] = GetText("Value");
            grdMonitors[0, 2] = GetText("Unit");
        }

        public object GetResourceManager(string baseName)
        {
            return new AssemblyResourceManager(GetType().Assembly, baseName);
        }

        public void SetTitle(string title)
        {
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public string SetHelpButtonText
        {
            set { btnHelp.Text = value; }
        }

        public void DisableUI()
        {
            btnStartStop.Enabled = false;
        }

        /// <summary>
        /// The page has no Show button: its text is not used.
        /// </summary>
        public void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string monitorsHeader, string showButtonText)
        {
            gbxInstructions.Text = instructionsHeader;
            gbxStatus.Text = statusHeader;
            gbxMonitors.Text = monitorsHeader;
        }

        public void SetInstructions(string instructions)
        {
            lblInstructions.Text = instructions;
        }

        /// <summary>
        /// Start: the button offers Start; Stop: it offers Stop.
        /// </summary>
        public FeatureButtonState SetButtonState
        {
            set
            {
                buttonState = value;
                SetStartStopButtonText = GetText(value == FeatureButtonState.Stop ? "Stop" : "Start");
            }
        }

        public string SetStartStopButtonText
        {
            set { btnStartStop.Text = value; }
        }

        public void UpdateStatusArea(string status)
        {
            statusText = status;
            ShowStatus();
        }

        public void SetStatus(string status, FeatureButtonState state)
        {
            rtbStatus.ForeColor = state == FeatureButtonState.Warning ? Color.DarkRed : SystemColors.WindowText;
            UpdateStatusArea(status);
        }

        /// <summary>
        /// The message takes its slot in the status area, under the status; its icon shows beside
        /// the area. A warning (the prelube refused or ended) offers Start again. The page has no
        /// details to show.
        /// </summary>
        public void ShowFeatureMessage(int messageId, string caption, FeatureButtonState state, Image icon, bool showDetails)
        {
            messages[messageId] = caption;
            picStatus.Image = icon;
            if (state == FeatureButtonState.Warning)
            {
                rtbStatus.ForeColor = Color.DarkRed;
                SetButtonState = FeatureButtonState.Start;
            }
            ShowStatus();
        }

        public Image GetWarningImage(WarningType warningType, bool large)
        {
            Icon icon = warningType == WarningType.OilChange ? SystemIcons.Warning : SystemIcons.Exclamation;
            return new Bitmap(icon.ToBitmap(), large ? 32 : 16, large ? 32 : 16);
        }

        public void ShowError(string message)
        {
            featureErrorDisplay?.ShowError(message);
        }

        public void SetWarningText(string warningText)
        {
            lblWarning.Text = warningText;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            SetRowCount(rowCount);
        }

        public void UpdateMonitorGrid(int row, string displayName, string unit)
        {
            grdMonitors[row + 1, 0] = displayName;
            grdMonitors[row + 1, 2] = unit;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            grdMonitors[row + 1, 1] = value;
        }

        /// <summary>
        /// The value rows come first, the feedback rows after them.
        /// </summary>
        public void SetRowCount(int rowCount)
        {
            while (rowData.Count > rowCount)
            {
                rowData.RemoveAt(rowData.Count - 1);
            }
            while (rowData.Count < rowCount)
            {
                rowData.Add(null);
            }
            ShowRows();
        }

        /// <summary>
        /// A value row shows the value's text, under the name of its kind (an enumeration value:
        /// the text of its type).
        /// </summary>
        public void SetRowValue(int row, int column, object value)
        {
            rowData[row] = value;
            grdMonitors[row + 1, 0] = value is Enum ? GetText(value.GetType().Name) : null;
            grdMonitors[row + 1, column + 1] = value == null ? null : GetText(value.ToString());
        }

        public object GetRowData(int row)
        {
            return rowData[row];
        }

        /// <summary>
        /// A feedback line (name=value) takes its row, or replaces the line of the same name.
        /// </summary>
        public void ProcessInternalFeedback(string feedback)
        {
            if (string.IsNullOrEmpty(feedback))
            {
                return;
            }
            int separator = feedback.IndexOf('=');
            string name = separator < 0 ? feedback : feedback.Substring(0, separator);
            string value = separator < 0 ? string.Empty : feedback.Substring(separator + 1);
            int index = this.feedback.FindIndex(line => line.Key == name);
            if (index < 0)
            {
                this.feedback.Add(new KeyValuePair<string, string>(name, value));
            }
            else
            {
                this.feedback[index] = new KeyValuePair<string, string>(name, value);
            }
            ShowRows();
        }

        #endregion

        private void ShowRows()
        {
            grdMonitors.Rows.Count = 1 + rowData.Count + feedback.Count;
            for (int i = 0; i < feedback.Count; i++)
            {
                grdMonitors[1 + rowData.Count + i, 0] = GetText(feedback[i].Key);
                grdMonitors[1 + rowData.Count + i, 1] = GetText(feedback[i].Value);
            }
        }

        private void ShowStatus()
        {
            rtbStatus.Text = string.Join(Environment.NewLine, new[] { statusText }.Concat(messages.Values).Where(line => !string.IsNullOrEmpty(line)));
        }

        /// <summary>
        /// The text of the name; the name itself when the provider has none.
        /// </summary>
        private string GetText(string name)
        {
            string text = stringProvider == null ? null : stringProvider.GetLocalizedString(name);
            return text == null || text.StartsWith("#", StringComparison.Ordinal) ? name : text;
        }
    }
}
