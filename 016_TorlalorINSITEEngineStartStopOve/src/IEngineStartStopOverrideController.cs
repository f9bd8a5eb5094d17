using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.EngineStartStopOverride
{
	/// <summary>
	/// Receives its model and view separately, through SetModel and Init.
	/// </summary>
	public interface IEngineStartStopOverrideController
	{
		void SetModel(IEngineStartStopOverrideModel featureModel);

		void StartFeature();

		void StopFeature();

		void Init(IEngineStartStopOverrideView featureView);

		/// <summary>
		/// Has the model read the monitored values from the ECM and show them.
		/// </summary>
		void PopulateMonitorInitialData();

		/// <summary>
		/// The view is being unloaded: the controller stops listening to the model.
		/// </summary>
		void OnUnLoad();

		void SetView(IEngineStartStopOverrideView featureView);
	}
}
