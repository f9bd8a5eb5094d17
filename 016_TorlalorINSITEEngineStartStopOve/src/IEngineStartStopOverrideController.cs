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
	}
}
