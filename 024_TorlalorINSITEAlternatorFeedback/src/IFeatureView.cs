/*
 * Interface for the view: the presenter sets titles, button text, combo box options, status text
 * and monitor grid cells, and the view raises events for init, page load, model assignment and
 * unload.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Errors;

#nullable enable
namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
	public interface IFeatureView
	{
		void SetTitle(string? title);

		void SetSubtitle(string? subTitle);

		void SetButtonText(string? helpButtonText, string? extractDataButtonText, string? resetButtonText);

		void SetStatusTitle(string? statusAreaTitle);

		void SetComboBoxTitle(string? comboBoxTitle);

		void SetComboBoxOptions(List<string>? options);

		void UpdateStatusArea(string? statusText);

		void DisableUI();

		event Action? OnLoadUIPage;

		event Action? OnUnload;

		/// <summary>
		/// An event here, while the presenter has a method of the same name.
		/// </summary>
		event Action<IFeatureModel?>? SetModel;

		/// <summary>
		/// Its parameters line up with the presenter's Init, but the second is typed as
		/// IErrorDisplay.
		/// </summary>
		event Action<string?, IErrorDisplay?, object?>? OnInit;

		void SetMonitorGridHeaders(string monitorGridHeader, string nameCol, string valueCol, string unitCol);

		void SetMonitorGridsRowCount(int rowCount);

		void PopulateMonitorGrid(int row, string displayName, string unit);

		void UpdateMonitorGridData(int row, string value);
	}
}
