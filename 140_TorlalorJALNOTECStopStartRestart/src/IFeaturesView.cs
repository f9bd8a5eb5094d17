/*
 * Declares the view contract. The view raises events for init, model assignment, page load, unload
 * and the reset and save buttons, and it exposes setters for titles, button text, grids, status
 * text and UI state.
 */
using System;

namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
	public interface IFeaturesView
	{
		void SetTitle(string title);

		event EventHandler OnResetButtonClicked;

		event EventHandler OnSaveButtonClicked;

		void SetSubtitle(string subTitle);

		void SetButtonText(string helpButtonText, string resetButtonText, string saveButtonText);

		void SetStatusBoxHeading(string statusBoxHeading);

		void SetButtonState(bool v);

		/// <summary>
		/// Takes a grid heading followed by thirteen column headers.
		/// </summary>
		void SetLogGridHeader(string Heading, string header1, string header2, string header3, string header4, string header5, string header6, string header7, string header8, string header9, string header10, string header11, string header12, string header13);

		/// <summary>
		/// Takes a grid heading followed by three column headers.
		/// </summary>
		void SetResetGridHeader(string Heading, string header1, string header2, string header3);

		void UpdateLogEventHistory(int row, string displayOccurrence);

		/// <summary>
		/// Takes the target row index followed by twelve column values, in parameter order.
		/// </summary>
		void UpdateLogGridValues(int row, string aotoStopTimestamp, string restartTimestamp, string desiredFuelState, string minRestartVoltage, string maxRestartCurrent, string ElectrificationConsumption, string autoStopSOC, string restartSOC, string stopDuration, string restartFailureTimestamp, string restartRequestSource, string restartDenySource);

		void UpdateUI(string noData);

		void UpdateStatusArea(string status);

		void ShowKeyOffMessage();

		/// <summary>
		/// Sets the number of monitor rows that the two update methods below address by index.
		/// </summary>
		void SetMonitorGridRowCount(int rowCount);

		void UpdateMonitorGrid(int row, string displayName, string unit);

		/// <summary>
		/// A row's value is set by a separate call from its display name and unit.
		/// </summary>
		void UpdateMonitorGridParameterValue(int row, string value);

		void SetUPLogGrid(int rowCount);

		void DisableUI();

		event EventHandler OnLoadUIPage;

		event EventHandler OnUnload;

		event EventHandler<ModelArgs> SetModel;

		event EventHandler<InitArgs> OnInit;
	}
}
