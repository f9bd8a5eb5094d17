/*
 * Gives the feature's resource lookups one ResourceManager, created on first access from this
 * assembly's embedded resources and reused on every later access.
 */
using System.Resources;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// The feature's texts, read from FeatureResources.resx.
  /// </summary>
  internal static class FeatureResources
  {
    private static ResourceManager mResourceManager;

    public static ResourceManager ResourceManager
    {
      get
      {
        return mResourceManager ?? (mResourceManager = new ResourceManager("Torlalor.INSITE.AFTSCRSystemHealthMonitor.FeatureResources", typeof(FeatureResources).Assembly));
      }
    }
  }
}
