using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.CNL.Monitors;
using ECMSERVICESAPILib;
using CONMANEVENTSLib;

namespace Torlalor.INSITE.EngineStartStopOverride
{
	/// <summary>
	/// Raises UI updates and feature state changes as separate events, so subscribers can listen to
	/// either one.
	/// </summary>
	public interface IEngineStartStopOverrideModel
	{
		event EventHandler<EngineStartStopOverrideUpdateUIEventArgs> FeatureUIUpdated;

		event EventHandler<EngineStartStopOverrideUpdateFeatureStateEventArgs> FeatureStateUpdated;

		void StartFeature();

		void StopFeature();

		/// <summary>
		/// Reads the monitored values from the ECM and raises a UI update for each.
		/// </summary>
		void PopulateMonitorInitialData();
	}
}
