/*
 * A COM-visible stop/start inhibits page that hands every host call and its own Load to the
 * presenter as events, and carries out the presenter's grid calls. The constructor builds the
 * controls and then the presenter, which subscribes to these events. The monitor and inhibit grids
 * get one row per entry of the model's parameter arrays, so the presenter's array indexes are grid
 * rows. Value updates go through OnPageThread, because they can come from another thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    /// <summary>
    /// The stop/start active inhibits monitor page: the monitored parameters, the active inhibit
    /// reasons and the external devices' inhibit log.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Torlalor.StopStartActiveInhibitsView.1")]
    [Guid("5E1D0153-7A2C-4F3B-9D41-0153A1B2C3D4")]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class StopStartActiveInhibitsView : CNL.SpecialFeatures.ECMPropertyPage, IFeatureView
    {
        /// <summary>
        /// Held here so the presenter, and its subscriptions to this page's events, live as long as
        /// the page.
        /// </summary>
        private readonly IFeaturePresenter presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="StopStartActiveInhibitsView"/> class.
        /// </summary>
        public StopStartActiveInhibitsView()
        {
            // The controls, and the Load handler that raises OnLoadUIPage, exist before the
            // presenter subscribes.
            InitializeComponent();
            presenter = new StopStartActiveInhibitsPresenter(this);
        }

        #region Events

        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action OnPopulateDataForTextPrint;
        public event Action InitModel;
        public event Action OnGetInhibitsParametersValuesForImagePrint;
        public event Action OnGetMoniterParametersValuesForImagePrint;
        public event Action<IFeatureModel> SetModel;
        public event Action<string, IErrorDisplay, object> OnInit;

        #endregion

        #region ECMPropertyPage Methods

        protected override void Init(string regKeyPath)
        {
            // Passes the base page's error display and kernel, with the registry key path, to the
            // presenter's Init.
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        protected override void SetHelper(object pUnkHelper)
        {
            // The helper is the feature's model too.
            SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
        }

        protected override void UnLoad()
        {
            OnUnload?.Invoke();
        }

        #endregion

        #region IFeatureView Methods

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            subtitleLabel.Text = subTitle;
        }

        public void SetMonitorsHeader(string monitorHeader)
        {
            monitorGroupBox.Text = monitorHeader;
        }

        public void SetInhibitsHeader(string inhibitsHeader)
        {
            inhibitsGroupBox.Text = inhibitsHeader;
        }

        public void SetExternalInhibitDeviceHeader(string externalInhibitsHeader)
        {
            externalGroupBox.Text = externalInhibitsHeader;
        }

        public void SetUpGridView()
        {
            monitorGrid.Rows.Clear();
            // One row per monitored parameter, so the row numbers match
            // FeatureModel.MonitorParameters indexes.
            monitorGrid.Rows.Add(FeatureModel.MonitorParameters.Length);
            inhibitsGrid.Rows.Clear();
            inhibitsGrid.Rows.Add(FeatureModel.InhibitParameters.Length);
        }

        public void UpdateMonitorGrid(int row, string displayName)
        {
            // The name is set directly, with no thread switch; the presenter only calls this from
            // LoadUIPage, on the page's thread.
            monitorGrid[(int)GridColumnIndex.ParameterColumnIndex, row].Value = displayName;
        }

        public void UpdateInhibitsGrid(int row, string displayName, bool displayLatsRow)
        {
            inhibitsGrid[(int)GridColumnIndex.ParameterColumnIndex, row].Value = displayName;
            // Every row but the last stays visible; the last is shown only when the flag is true.
            // With three rows, row 1 is visible since 1 < 2, and row 2 needs the flag.
            inhibitsGrid.Rows[row].Visible = row < inhibitsGrid.Rows.Count - 1 || displayLatsRow;
        }

        public void UpdateMonitorGridParameterValue(int row, string value)
        {
            // Monitor updates reach this from outside the page's thread, so the cell write is
            // queued onto it.
            OnPageThread(() => monitorGrid[(int)GridColumnIndex.ValueColumnIndex, row].Value = value);
        }

        public void UpdateInhibitsGridParameterValue(int row, string value)
        {
            OnPageThread(() => inhibitsGrid[(int)GridColumnIndex.ValueColumnIndex, row].Value = value);
        }

        public void EnableExternalInhibitsGrid()
        {
            externalGroupBox.Visible = true;
        }

        public void SetExternalInhibitGridRowCount(int rowCount)
        {
            externalGrid.Rows.Clear();
            // DataGridViewRowCollection.Add(int) throws for a count below one, so an empty log
            // leaves the grid cleared with no rows.
            if (rowCount > 0)
            {
                externalGrid.Rows.Add(rowCount);
            }
        }

        public void PopulateExternalInhibitGrid(int row, string deviceValue, string numResetValue)
        {
            externalGrid[(int)GridColumnIndex.DeviceColumnIndex, row].Value = deviceValue;
            externalGrid[(int)GridColumnIndex.EngineCurrStatusColumnIndex, row].Value = numResetValue;
        }

        #endregion

        private void OnPageLoad(object sender, EventArgs e)
        {
            // The page's Load starts the presenter's LoadUIPage, which fills the grids and starts
            // monitoring.
            OnLoadUIPage?.Invoke();
        }

        /// <summary>
        /// Monitor updates come from the kernel's monitor thread: the grid is changed on the page's.
        /// </summary>
        private void OnPageThread(Action action)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the change and returns at once, so the calling thread does
                // not wait for the page.
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
