/*
 * Defines the contracts of a model-view-presenter feature page with a monitor grid of parameters
 * and a log grid of recorded entries, along with its error, column and operation enums. The view's
 * OnInit, OnLoadUIPage, OnUnload and SetModel events mirror the presenter's Init, LoadUIPage,
 * Unload and SetModel members. The model's SetKernel and the presenter's InitModel both take a
 * kernel object, a connection id and a module id.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.BoostPowerHistory
{
	public enum FeatureError
	{
		None = 0,
		/// <summary>
		/// Later members count up from here, so FailedToReadFeatureStatusEnum is 48001.
		/// </summary>
		FailedToReadParameterData = 48000,
		FailedToReadFeatureStatusEnum
	}

	public interface IFeatureModel
	{
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		void BeginMonitoring();

		string GetParameterRawValue(int parameterId);

		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		ICollection<FeatureLogParameters> InternalReadLogArray();

		IParameter GetParameterDisplayValue(int parameterId);

		void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
	}

	public interface IFeaturePresenter
	{
		void Init(string regKeyPath, object errorDisplayValue, object kernel);

		void InitModel(object pKernel, string bstrConnetionId, int ModuleID);

		void LoadUIPage();

		void SetModel(IFeatureModel featureModel);

		void Unload();

		void PopulateLogDataGrid();

		void SaveLogDataIntoCsv(string filePath);

		void BeginMonitoring();

		C1FlexGrid prepareOfflineGrid(C1FlexGrid _monitorGridView, C1FlexGrid _LogGridView);

		void PrintGridData(C1FlexGrid _GridViewsData);

		string PopulateDataForTextPrint(object pKernel, string bstrConnetionId, int ModuleID);

		Dictionary<ParameterDisplayInfo, string> GetParametersValuesForImagePrint();
	}

	public interface IFeatureView
	{
		event Action<string, IErrorDisplay, object> OnInit;

		event Action OnLoadUIPage;

		event Action OnUnload;

		event Action<IFeatureModel> SetModel;

		void SetTitle(string title);

		void SetSubtitle(string subTitle);

		void SetButtonText(string helpButtonText, string printButtonText, string saveButtonText, string refreshButtonText);

		void DisableUI();

		/// <summary>
		/// Sets a row's name and unit; the value for the same row index comes separately through
		/// UpdateMonitorGridParameterValue.
		/// </summary>
		void UpdateMonitorGrid(int row, string displayName, string unit);

		void SetUpMonitorGrid();

		void UpdateMonitorGridParameterValue(int row, string value);

		void SetMonitorGridHeader(string Heading);

		void SetLogGridHeader(string Heading);

		/// <summary>
		/// UpdateLogOccurrence and UpdateLogGridValues address log rows by the same int row index
		/// used here.
		/// </summary>
		void SetUPLogGrid(int rowCount);

		void UpdateLogOccurrence(int row, string displayOccurrence);

		void UpdateLogGridValues(int row, string engineHours, string epdDuration, string boostPowerSwitchStateElement);

		void UpdateUI();
	}

	/// <summary>
	/// Implicit numbering gives column positions 0, 1 and 2 for parameter, value and unit.
	/// </summary>
	public enum MonitorGridColumnIndex
	{
		ParameterColumnIndex,
		ValueColumnIndex,
		UnitColumnIndex
	}

	/// <summary>
	/// Implicitly numbered, so StartOperationFailed is 0 and StopOperationFailed is 1.
	/// </summary>
	public enum RunOperationEventError
	{
		StartOperationFailed,
		StopOperationFailed
	}
}
