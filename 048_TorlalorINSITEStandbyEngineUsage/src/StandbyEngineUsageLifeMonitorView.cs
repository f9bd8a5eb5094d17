using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    /// <summary>
    /// The feature's page: a grid (Parameter, Value, Unit) with the monitoring state, the fault
    /// source snapshot, the last 5 standby-engine incidents and the total faults, and a status
    /// message. The presenter made here reads the model the host gives the page.
    /// </summary>
    [ProgId("Torlalor.StandbyEngineUsageLifeMonitorView.1")]
    [Guid("8C2F4A61-0D73-4B95-A6E8-0481F3B5C7D2")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public partial class StandbyEngineUsageLifeMonitorView : ECMPropertyPage, ISpecial_FeaturesView
    {
        private static readonly string[] Columns = { "Parameter", "Value", "Unit" };

        private readonly ISpecial_FeaturesPresenter presenter;
        private ECMPropertyPageHelper helper;

        public event EventHandler PrintClick;

        public event EventHandler SaveOrCloseClick;

        /// <summary>
        /// Constructor; public for COM registration.
        /// </summary>
        public StandbyEngineUsageLifeMonitorView()
        {
            InitializeComponent();
            presenter = new Special_FeaturesPresenter(this);
        }

        protected override void SetHelper(object pUnkHelper)
        {
            helper = pUnkHelper as ECMPropertyPageHelper;
            presenter.SetModel(GetDocument<ISpecial_FeaturesModel>(pUnkHelper));
        }

        /// <summary>
        /// Hands the error display and kernel to the presenter, then reads the model.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            presenter.Init(regKeyPath, new ErrorDisplay(), new ServicesKernel(Kernel));
            presenter.InitModel(Kernel, helper.ConnectionId.ToString(CultureInfo.InvariantCulture), helper.ModuleId);
        }

        protected override void UnLoad()
        {
            presenter.Unload();
        }

        public int RowCount
        {
            get { return grid.Rows.Count; }
        }

        public string DisplayStatusMessage
        {
            set { lblStatus.Text = value; }
        }

        /// <summary>
        /// The title and the rows' names.
        /// </summary>
        public void LoadUIPage()
        {
            Text = lblTitle.Text = Resources.ResourceManager.GetString("Title");
            string[] rows = Resources.ResourceManager.GetString("Rows").Split('|');
            for (int row = 0; row < rows.Length && row < grid.Rows.Count; row++)
            {
                grid[row, 0] = rows[row];
            }
            grid[0, 1] = Columns[1];
            grid[0, 2] = Columns[2];
        }

        public void SetValueAt(int row, string column, string value)
        {
            grid[row, Array.IndexOf(Columns, column)] = value;
        }

        public void RefreshGrid()
        {
            grid.Invalidate();
        }

        private void StandbyEngineUsageLifeMonitorView_Load(object sender, EventArgs e)
        {
            presenter.LoadUIPage();
        }
    }
}
