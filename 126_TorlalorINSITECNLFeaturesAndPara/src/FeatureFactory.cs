using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Makes the feature class an object type asks for. Empty-bucket features are not built (see
    /// the build's project file), so they are plain features.
    /// </summary>
    internal static class FeatureFactory
    {
        public static Feature CreateInstance(FeatureObjectType objectType)
        {
            switch (objectType)
            {
                case FeatureObjectType.Enumerable:
                    return new EnumerableFeature();
                case FeatureObjectType.FeatureExclusive:
                    return new FeatureExclusiveFeature();
                default:
                    return new Feature();
            }
        }
    }
}
