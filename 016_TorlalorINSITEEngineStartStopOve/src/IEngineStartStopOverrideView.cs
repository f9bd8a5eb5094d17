namespace Torlalor.INSITE.EngineStartStopOverride
{
	public interface IEngineStartStopOverrideView
	{
		void UpdateButton(EngineStartStopOverrideButton button);

		void UpdateStatus(string statusText);

		/// <summary>
		/// Value and unit arrive as separate strings, and the view shows them as given.
		/// </summary>
		void UpdateEngineRunningTimeRemaining(string engineRunningTimeRemainingValue, string engineRunningTimeRemainingUnit);

		/// <summary>
		/// Takes the state as display text rather than as an EngineStartStopOverrideState value.
		/// </summary>
		void UpdateEngineStartStopOverrideState(string engineStartStopOverrideState);

		void PopulateMonitorInitialData();

		void ShowMessage(string message);
	}
}
