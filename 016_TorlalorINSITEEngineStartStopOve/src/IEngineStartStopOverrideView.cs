/*
 * Declares the display operations a view must provide, each taking plain strings, flags or enum
 * values.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
	public interface IEngineStartStopOverrideView
	{
		/// <summary>
		/// Takes one EngineStartStopOverrideButton value, Stop or Start.
		/// </summary>
		void UpdateButton(EngineStartStopOverrideButton button);

		void UpdateStatus(string statusText);

		/// <summary>
		/// Value and unit arrive as two separate strings rather than one combined text.
		/// </summary>
		void UpdateEngineRunningTimeRemaining(string engineRunningTimeRemainingValue, string engineRunningTimeRemainingUnit);

		void UpdateEngineStartStopOverrideState(string engineStartStopOverrideState);

		void PopulateMonitorInitialData();

		void ShowMessage(string message);

		/// <summary>
		/// Shows a value under its label (a name from EngineStartStopOverrideResources).
		/// </summary>
		void UpdateLabel(string label, string value, string unit = null);

		void EnableButtons();

		void DisableButtons();

		void UpdateProgressBar(bool inProgress);
	}
}
