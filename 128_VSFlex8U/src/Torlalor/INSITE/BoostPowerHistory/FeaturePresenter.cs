using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using VSPrinter8Lib;

namespace Torlalor.INSITE.BoostPowerHistory
{
	/// <summary>
	/// Presenter for the boost power history page: fills the monitor grid with the monitor
	/// parameters and the log grid with the ECM's boost power log (engine hours, EPD duration,
	/// switch state); saves the log as CSV, prints the two grids as one and gives the page's data
	/// for text and image prints.
	/// </summary>
	public class FeaturePresenter : IFeaturePresenter
	{
		#region Fields
		private readonly IFeatureView featureView;
		private IFeatureModel featureModel;
		private readonly ILocalizedStringProvider localizedStrings;
		private IErrorDisplay errorDisplay;
		private string registryKeyPath;

		/// <summary>
		/// The last error the model raised while the page's data was read; None when none.
		/// </summary>
		private FeatureError readError;
		#endregion

		#region Constructors
		/// <summary>
		/// A presenter without a page, for the text and image print data; its texts come from the
		/// feature's resource table.
		/// </summary>
		public FeaturePresenter()
		{
			localizedStrings = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
			localizedStrings.StringTable = FeatureResources.ResourceManager;
		}

		/// <summary>
		/// A presenter wired to the view's events.
		/// </summary>
		public FeaturePresenter(IFeatureView featureView) : this()
		{
			this.featureView = featureView;
			this.featureView.OnInit += Init;
			this.featureView.OnLoadUIPage += LoadUIPage;
			this.featureView.OnUnload += Unload;
			this.featureView.SetModel += SetModel;
		}
		#endregion

		#region IFeaturePresenter Members
		public void Init(string regKeyPath, object errorDisplayValue, object kernel)
		{
			registryKeyPath = regKeyPath;
			errorDisplay = errorDisplayValue as IErrorDisplay;
		}

		/// <summary>
		/// A model of the presenter's own on the given kernel, connection and ECU.
		/// </summary>
		public void InitModel(object pKernel, string bstrConnetionId, int ModuleID)
		{
			FeatureModel model = new FeatureModel();
			model.SetKernel(registryKeyPath, pKernel, bstrConnetionId, ModuleID);
			SetModel(model);
		}

		/// <summary>
		/// Fills the page's texts, the monitor grid's rows and values and the log grid; without a
		/// model the page is disabled.
		/// </summary>
		public void LoadUIPage()
		{
			featureView.SetTitle(GetText("Title"));
			featureView.SetSubtitle(GetText("Subtitle"));
			featureView.SetButtonText(GetText("HelpButton"), GetText("PrintButton"), GetText("SaveButton"), GetText("RefreshButton"));
			featureView.SetMonitorGridHeader(GetText("MonitorHeader"));
			featureView.SetLogGridHeader(GetText("LogHeader"));
			if (featureModel == null)
			{
				featureView.DisableUI();
				return;
			}
			featureView.SetUpMonitorGrid();
			for (int row = 0; row < FeatureModel.MonitorParameterIds.Length; row++)
			{
				ParameterDisplayInfo info = featureModel.GetParameterDisplayInfo(FeatureModel.MonitorParameterIds[row].ToString(CultureInfo.InvariantCulture));
				featureView.UpdateMonitorGrid(row, info.DisplayName, info.DisplayUnits);
			}
			readError = FeatureError.None;
			BeginMonitoring();
			PopulateLogDataGrid();
			ShowReadError();
		}

		/// <summary>
		/// Sets the model and listens to its values and errors; a null model is ignored.
		/// </summary>
		public void SetModel(IFeatureModel featureModel)
		{
			if (featureModel != null)
			{
				Unsubscribe();
				this.featureModel = featureModel;
				this.featureModel.MonitorUpdated += FeatureModel_MonitorUpdated;
				this.featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
			}
		}

		/// <summary>
		/// Stops listening to the view and the model.
		/// </summary>
		public void Unload()
		{
			Unsubscribe();
			if (featureView != null)
			{
				featureView.OnInit -= Init;
				featureView.OnLoadUIPage -= LoadUIPage;
				featureView.OnUnload -= Unload;
				featureView.SetModel -= SetModel;
			}
		}

		/// <summary>
		/// The log grid: a row a record of the ECM's log.
		/// </summary>
		public void PopulateLogDataGrid()
		{
			List<string[]> rows = LogRows();
			featureView.SetUPLogGrid(rows.Count);
			for (int row = 0; row < rows.Count; row++)
			{
				featureView.UpdateLogOccurrence(row, rows[row][0]);
				featureView.UpdateLogGridValues(row, rows[row][1], rows[row][2], rows[row][3]);
			}
			featureView.UpdateUI();
		}

		/// <summary>
		/// Writes the ECM's log to the file: the column headers, then a line a record.
		/// </summary>
		public void SaveLogDataIntoCsv(string filePath)
		{
			List<string> lines = new List<string> { string.Join(",", LogColumns()) };
			lines.AddRange(LogRows().Select(row => string.Join(",", row)));
			File.WriteAllLines(filePath, lines);
		}

		public void BeginMonitoring()
		{
			featureModel.BeginMonitoring();
		}

		/// <summary>
		/// One grid of the two: the monitor grid's rows, then the log grid's.
		/// </summary>
		public C1FlexGrid prepareOfflineGrid(C1FlexGrid _monitorGridView, C1FlexGrid _LogGridView)
		{
			C1FlexGrid offlineGrid = new C1FlexGrid();
			offlineGrid.Cols.Count = Math.Max(_monitorGridView.Cols.Count, _LogGridView.Cols.Count);
			offlineGrid.Rows.Count = 0;
			foreach (C1FlexGrid grid in new[] { _monitorGridView, _LogGridView })
			{
				for (int row = 0; row < grid.Rows.Count; row++)
				{
					offlineGrid.Rows.Count++;
					for (int col = 0; col < grid.Cols.Count; col++)
					{
						offlineGrid[offlineGrid.Rows.Count - 1, col] = grid[row, col];
					}
				}
			}
			return offlineGrid;
		}

		/// <summary>
		/// Prints the grid under the page's title, a line a row, its cells separated by tabs.
		/// </summary>
		public void PrintGridData(C1FlexGrid _GridViewsData)
		{
			VSPrinter printer = new VSPrinter { DocName = GetText("Title") };
			printer.StartDoc();
			printer.Paragraph = GetText("Title");
			printer.Paragraph = string.Empty;
			for (int row = 0; row < _GridViewsData.Rows.Count; row++)
			{
				string[] cells = new string[_GridViewsData.Cols.Count];
				for (int col = 0; col < cells.Length; col++)
				{
					cells[col] = Convert.ToString(_GridViewsData[row, col], CultureInfo.CurrentCulture);
				}
				printer.Paragraph = string.Join("\t", cells).TrimEnd('\t');
			}
			printer.EndDoc();
		}

		/// <summary>
		/// The page's data as text, read by a model on the given kernel, connection and ECU: a
		/// line a monitor parameter (name, value, unit), then the log's column headers and a line
		/// a record, the cells separated by tabs.
		/// </summary>
		public string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID)
		{
			InitModel(pKernel, bstrConnetionId, ModuleID);
			readError = FeatureError.None;
			List<string> lines = GetParametersValuesForImagePrint()
				.Select(item => string.Join("\t", item.Key.DisplayName, item.Value, item.Key.DisplayUnits).TrimEnd('\t')).ToList();
			lines.Add(string.Join("\t", LogColumns()));
			lines.AddRange(LogRows().Select(row => string.Join("\t", row)));
			ShowReadError();
			return string.Join(Environment.NewLine, lines);
		}

		/// <summary>
		/// The monitor parameters' names and units with their display values.
		/// </summary>
		public Dictionary<ParameterDisplayInfo, string> GetParametersValuesForImagePrint()
		{
			Dictionary<ParameterDisplayInfo, string> values = new Dictionary<ParameterDisplayInfo, string>();
			foreach (int parameterId in FeatureModel.MonitorParameterIds)
			{
				Kernel.ECMServicesAPI.IParameter parameter = featureModel.GetParameterDisplayValue(parameterId);
				values[featureModel.GetParameterDisplayInfo(parameterId.ToString(CultureInfo.InvariantCulture))] =
					parameter == null ? GetText("NotAvailable") : parameter.DisplayValue;
			}
			return values;
		}
		#endregion

		#region Methods
		private string[] LogColumns()
		{
			return new[] { GetText("OccurrenceColumn"), GetText("EngineHoursColumn"), GetText("EpdDurationColumn"), GetText("SwitchStateColumn") };
		}

		/// <summary>
		/// The log's records as cells: the occurrence, the engine hours (h, the ECM keeps
		/// seconds), the EPD duration (hh:mm:ss) and the switch state (Off, On).
		/// </summary>
		private List<string[]> LogRows()
		{
			List<string[]> rows = new List<string[]>();
			foreach (FeatureLogParameters record in featureModel.InternalReadLogArray())
			{
				TimeSpan duration = TimeSpan.FromSeconds(record.EpdDuration);
				rows.Add(new[]
				{
					string.Format(CultureInfo.CurrentCulture, GetText("Occurrence"), rows.Count + 1),
					(record.EngineHours / 3600.0).ToString("0.0", CultureInfo.InvariantCulture),
					string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Math.Floor(duration.TotalHours), duration.Minutes, duration.Seconds),
					GetText(record.BoostPowerSwitchState == 0 ? "SwitchOff" : "SwitchOn")
				});
			}
			return rows;
		}

		/// <summary>
		/// An error met while the page's data was read is reported once.
		/// </summary>
		private void ShowReadError()
		{
			if (readError != FeatureError.None && errorDisplay != null)
			{
				errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, GetText(readError.ToString()), (int)readError), GetText("Title"));
			}
		}

		private void Unsubscribe()
		{
			if (featureModel != null)
			{
				featureModel.MonitorUpdated -= FeatureModel_MonitorUpdated;
				featureModel.ErrorOccurred -= FeatureModel_ErrorOccurred;
			}
		}

		private string GetText(string id)
		{
			return localizedStrings.GetLocalizedString(id);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// A monitor parameter's value goes to its row of the monitor grid.
		/// </summary>
		private void FeatureModel_MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
		{
			int row = Array.IndexOf(FeatureModel.MonitorParameterIds, int.Parse(e.ParameterId, CultureInfo.InvariantCulture));
			if (row >= 0 && featureView != null)
			{
				featureView.UpdateMonitorGridParameterValue(row, string.IsNullOrEmpty(e.Value) ? GetText("NotAvailable") : e.Value);
			}
		}

		private void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
		{
			readError = e.Error;
		}
		#endregion
	}
}
