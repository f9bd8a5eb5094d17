using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>
    /// The system monitors page: title, subtitle, Help, Print and the monitor grid (parameter,
    /// value, unit) with a gray merged row a feature monitor. The presenter made here listens to the
    /// view's events.
    /// </summary>
    [ProgId("Torlalor.SystemMonitorsView.1")]
    [Guid("E94CF5BA-A1DB-4590-BA49-EFD980713F18")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class SystemMonitorsView : ECMPropertyPage, IFeaturesView, IHelpInformation
    {
        private readonly IFeaturesPresenter featuresPresenter;

        public event Action<string, IErrorDisplay, object> OnInit;
        public event Action OnLoadUIPage;
        public event Action OnUnload;
        public event Action<IFeaturesModel> SetModel;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public SystemMonitorsView()
        {
            InitializeComponent();
            featuresPresenter = new FeaturesPresenter(this);
        }

        #region Overridden Methods
        /// <summary>
        /// Hands the registry key, the error display and the kernel to the presenter.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
        }

        /// <summary>
        /// The helper is the page's model; it goes to the presenter.
        /// </summary>
        protected override void SetHelper(object pUnkHelper)
        {
            SetModel?.Invoke(GetDocument<IFeaturesModel>(pUnkHelper));
        }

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

        protected override void CanPrint(out bool bCanPrint)
        {
            bCanPrint = btnPrint.Enabled;
        }

        protected override void Print(bool bPrompt)
        {
            featuresPresenter.PrintGridData(featuresPresenter.prepareOfflineGrid(gridMonitor));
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

        #region IFeaturesView Members
        /// <summary>
        /// Monitor updates come from the kernel's monitor thread: the grid is changed on the page's.
        /// </summary>
        public void UpdateGridData(int row, string value)
        {
            OnPageThread(() =>
            {
                if (row + 1 < gridMonitor.Rows.Count)
                {
                    gridMonitor[row + 1, 1] = value;
                }
            });
        }

        public void SetTitle(string title)
        {
            Text = title;
            lblTitle.Text = title;
        }

        public void SetSubtitle(string subTitle)
        {
            lblSubtitle.Text = subTitle;
        }

        public void SetButtonText(string helpButtonText, string printButtonText)
        {
            btnHelp.Text = helpButtonText;
            btnPrint.Text = printButtonText;
        }

        public void SetMonitorGridHeader(string paramText, string valueText, string unitText)
        {
            gridMonitor[0, 0] = paramText;
            gridMonitor[0, 1] = valueText;
            gridMonitor[0, 2] = unitText;
        }

        public void DisableUI()
        {
            btnPrint.Enabled = false;
            gridMonitor.Enabled = false;
        }

        /// <summary>
        /// The rows whose cells (the same text) merge into one.
        /// </summary>
        public void RowIdsToBeMerged(List<int> rowIds)
        {
            gridMonitor.AllowMerging = rowIds.Count == 0 ? AllowMergingEnum.None : AllowMergingEnum.Custom;
        }

        public void PopulateMonitorGrid(int row, string displayName, string unit)
        {
            gridMonitor[row + 1, 0] = displayName;
            gridMonitor[row + 1, 2] = unit;
        }

        public void SetMonitorGridRowCount(int rowCount)
        {
            gridMonitor.Rows.Count = 1 + rowCount;
        }

        /// <summary>
        /// The range gray, each of its cells showing the text (so that they merge).
        /// </summary>
        public void ChangeRowColorToGray(int topRow, int leftCol, int bottomRow, int rightCol, string displayString)
        {
            gridMonitor.GetCellRange(topRow + 1, leftCol, bottomRow + 1, rightCol).StyleNew.BackColor = Color.LightGray;
            for (int row = topRow + 1; row <= bottomRow + 1; row++)
            {
                for (int col = leftCol; col <= rightCol; col++)
                {
                    gridMonitor[row, col] = displayString;
                }
            }
        }
        #endregion

        private void OnPageThread(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void SystemMonitorsView_Load(object sender, EventArgs e)
        {
            OnLoadUIPage?.Invoke();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Print(false);
        }
    }
}
