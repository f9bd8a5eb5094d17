/*
 * Gives the feature's localized texts one shared resource manager, which the presenter's string
 * provider and the view both read.
 */
using System.Resources;

namespace Torlalor.INSITE.BoostPowerHistory
{
	/// <summary>
	/// The feature's texts, read from FeatureResources.resx.
	/// </summary>
	public static class FeatureResources
	{
		private static ResourceManager resourceManager;

		/// <summary>
		/// Created on the first read and then reused; the base name must match the embedded
		/// resources' full name in this assembly.
		/// </summary>
		public static ResourceManager ResourceManager =>
			resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.BoostPowerHistory.FeatureResources", typeof(FeatureResources).Assembly));
	}
}
