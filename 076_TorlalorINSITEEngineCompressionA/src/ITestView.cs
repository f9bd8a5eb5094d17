using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
	/// <summary>
	/// View contract: the view raises events for user actions and page lifecycle, and the presenter
	/// drives the display through the methods.
	/// </summary>
	public interface ITestView
	{
		/// <summary>
		/// Func-returning events let the view ask its handler a question; with several subscribers,
		/// only the last handler's return value is seen.
		/// </summary>
		event Func<bool> CanExitRequested;

		event Func<bool> TestActiveRequested;

		event Action OnStartTest;

		event Action OnStopTest;

		event Action LoadUIPage;

		event Action UpdateInstructionArea;

		event Action UnloadUIPage;

		event Action<ITestModel> SetModel;

		/// <summary>
		/// Carries the registry key path, the error display and the kernel object in that order,
		/// the same arguments as ITestPresenter.Init.
		/// </summary>
		event Action<string, IErrorDisplay, object> Initialize;

		void InitializeUI(string statusHeader, string monitorsHeader);

		void UpdateStatusArea(string status);

		void SetTitle(string title);

		void SetSubtitle(string subTitle);

		void SetPopUpDialogTitle(string popUpTitle);

		void SetPopUpDialogText(string popUpText, string title);

		void SetTimeRemaingLabel(string timeLabel);

		void SetTimeRemaingValue(object remainingTime);

		void SetAbortButtonText(string abortButtonText);

		void SetMonitorGridRowCount(int rowCount);

		void SetResultGridRowCount(int rowCount);

		/// <summary>
		/// With isTimerDisplayed false, timerValue keeps its default of zero.
		/// </summary>
		void DisplayWarningPopUp(bool isTimerDisplayed, int timerValue = 0);

		void DisplayScrollBar();

		void CloseWarningPopUpDialog();

		DialogResult DisplayWarningMessage(string warningMsgContent, string warningMsgTitle);

		void SetMonitorsGridColumnHeader(string parameterText, string valueText, string unitText);

		void SetResultsGridColumnHeader(string cylinderText, string resultsText);

		/// <summary>
		/// Rows must fall within the count set earlier by SetMonitorGridRowCount.
		/// </summary>
		void PopulateMonitorGrid(int row, string displayName, string unit);

		void UpdateMonitorGridParameterValue(int row, string value);

		/// <summary>
		/// Rows must fall within the count set earlier by SetResultGridRowCount.
		/// </summary>
		void PopulateResultGrid(int row, string displayName, string result);

		/// <summary>
		/// The cylinders' rows of the monitor grid, with no values yet.
		/// </summary>
		void SetupCylinderLabels();

		void UpdateCylinderLabels();

		/// <summary>
		/// Shows a cylinder's monitored value, given as the text NAME=VALUE.
		/// </summary>
		void UpdateCylinderLabels(Torlalor.INSITE.CNL.Common.ByteArray data);

		void UpdateButtons();

		/// <summary>
		/// Shows the results, one a cylinder separated by commas; an empty text shows none.
		/// </summary>
		void UpdateTestResult(string results);

		int GetCompressionLabelCount();
	}
}
