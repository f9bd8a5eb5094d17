/*
 * Message texts for failures to retrieve a sub-feature.
 */
namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Properties
{
    /// <summary>
    /// The part's message texts.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The trailing space lets the sub-feature's name follow directly.
        /// </summary>
        internal const string ErrorRetrievingSubFeature = "Error retrieving the sub-feature ";

        internal const string ErrorRetrievingSubFeatureParametersProperties = "Error retrieving the properties of the sub-feature's parameters.";
    }
}
