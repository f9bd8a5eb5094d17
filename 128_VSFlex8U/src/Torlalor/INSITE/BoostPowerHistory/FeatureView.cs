using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.BoostPowerHistory
{
	/// <summary>
	/// Main view of the feature: the title, subtitle, Help, Print, Save and Refresh, the monitor
	/// grid and the boost power log grid. The presenter made here listens to the view's events.
	/// </summary>
	[ProgId("Torlalor.BoostPowerHistoryView.1")]
	[Guid("4BD9CA58-C625-4352-BAC3-D75F6C65E334")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[System.ComponentModel.DesignerCategory("Form")]
	public partial class FeatureView : ECMPropertyPage, IFeatureView, IHelpInformation
	{
		#region Fields
		private readonly IFeaturePresenter featurePresenter;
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
			featurePresenter = new FeaturePresenter(this);
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Hands the registry key, the error display and the kernel to the presenter.
		/// </summary>
		protected override void Init(string regKeyPath)
		{
			OnInit?.Invoke(regKeyPath, errorDisplay, Kernel);
		}

		/// <summary>
		/// The helper is the feature's model; it goes to the presenter.
		/// </summary>
		protected override void SetHelper(object pUnkHelper)
		{
			SetModel?.Invoke(GetDocument<IFeatureModel>(pUnkHelper));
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
			bCanPrint = true;
		}

		/// <summary>
		/// Prints the two grids, merged into one.
		/// </summary>
		protected override void Print(bool bPrompt)
		{
			featurePresenter.PrintGridData(featurePresenter.prepareOfflineGrid(gridMonitor, gridLog));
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

		public void SetButtonText(string helpButtonText, string printButtonText, string saveButtonText, string refreshButtonText)
		{
			btnHelp.Text = helpButtonText;
			btnPrint.Text = printButtonText;
			btnSave.Text = saveButtonText;
			btnRefresh.Text = refreshButtonText;
		}

		public void DisableUI()
		{
			btnPrint.Enabled = false;
			btnSave.Enabled = false;
			btnRefresh.Enabled = false;
		}

		/// <summary>
		/// Sets the row's parameter and unit, adding the row when the grid has none yet.
		/// </summary>
		public void UpdateMonitorGrid(int row, string displayName, string unit)
		{
			if (gridMonitor.Rows.Count <= row + 1)
			{
				gridMonitor.Rows.Count = row + 2;
			}
			gridMonitor[row + 1, (int)MonitorGridColumnIndex.ParameterColumnIndex] = displayName;
			gridMonitor[row + 1, (int)MonitorGridColumnIndex.UnitColumnIndex] = unit;
		}

		/// <summary>
		/// The header row only, with the column texts.
		/// </summary>
		public void SetUpMonitorGrid()
		{
			gridMonitor.Rows.Count = 1;
			gridMonitor[0, (int)MonitorGridColumnIndex.ParameterColumnIndex] = GetText("ParameterColumn");
			gridMonitor[0, (int)MonitorGridColumnIndex.ValueColumnIndex] = GetText("ValueColumn");
			gridMonitor[0, (int)MonitorGridColumnIndex.UnitColumnIndex] = GetText("UnitColumn");
		}

		public void UpdateMonitorGridParameterValue(int row, string value)
		{
			if (row + 1 < gridMonitor.Rows.Count)
			{
				gridMonitor[row + 1, (int)MonitorGridColumnIndex.ValueColumnIndex] = value;
			}
		}

		public void SetMonitorGridHeader(string Heading)
		{
			gbxMonitor.Text = Heading;
		}

		public void SetLogGridHeader(string Heading)
		{
			gbxLog.Text = Heading;
		}

		/// <summary>
		/// The header row with the column texts and a row an entry, emptied.
		/// </summary>
		public void SetUPLogGrid(int rowCount)
		{
			gridLog.Rows.Count = 1;
			gridLog.Rows.Count = 1 + rowCount;
			gridLog[0, 0] = GetText("OccurrenceColumn");
			gridLog[0, 1] = GetText("EngineHoursColumn");
			gridLog[0, 2] = GetText("EpdDurationColumn");
			gridLog[0, 3] = GetText("SwitchStateColumn");
		}

		public void UpdateLogOccurrence(int row, string displayOccurrence)
		{
			gridLog[row + 1, 0] = displayOccurrence;
		}

		public void UpdateLogGridValues(int row, string engineHours, string epdDuration, string boostPowerSwitchStateElement)
		{
			gridLog[row + 1, 1] = engineHours;
			gridLog[row + 1, 2] = epdDuration;
			gridLog[row + 1, 3] = boostPowerSwitchStateElement;
		}

		/// <summary>
		/// Save is offered while the log has entries.
		/// </summary>
		public void UpdateUI()
		{
			btnSave.Enabled = gridLog.Rows.Count > 1;
		}
		#endregion

		#region Methods
		private static string GetText(string id)
		{
			return FeatureResources.ResourceManager.GetString(id) ?? id;
		}
		#endregion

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
			Print(false);
		}

		/// <summary>
		/// Asks where to save the log, then writes it there.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog { DefaultExt = "csv", Filter = "CSV (*.csv)|*.csv" })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					featurePresenter.SaveLogDataIntoCsv(dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Reads the monitor parameters and the log again.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			featurePresenter.BeginMonitoring();
			featurePresenter.PopulateLogDataGrid();
		}
		#endregion
	}
}
