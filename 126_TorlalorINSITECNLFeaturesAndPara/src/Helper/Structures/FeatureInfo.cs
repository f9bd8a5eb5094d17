using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing feature information.
    /// </summary>
    public struct FeatureInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module.</param>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="enableId">The feature enable identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="impactedParameters">The impacted parameters.</param>
        /// <param name="objectType">Type of the feature.</param>
        public FeatureInfo(IModule parent, int featureId, int enableId, int gtisId,
            InfoProvider infoProvider, ReadOnlyCollection<string> impactedParameters, FeatureObjectType objectType)
            : this()
        {
            // As with SubFeatureInfo, : this() zeroes the get-only properties first. This overload
            // leaves EnableIDs null and gives FeatureExclusivityInfo a new empty list.
            Parent = parent;
            Id = featureId;
            EnableId = enableId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            ImpactedParameters = impactedParameters;
            ObjectType = objectType;
            FeatureExclusivityInfo = new List<FeatureExclusivityInfo>();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module.</param>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="enableId">The feature enable identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="impactedParameters">The impacted parameters.</param>
        /// <param name="objectType">Type of the feature.</param>
        /// <param name="feInfoList">FE Exclusivity INfo List</param>
        public FeatureInfo(IModule parent, int featureId, int enableId, int gtisId,
            InfoProvider infoProvider, ReadOnlyCollection<string> impactedParameters, FeatureObjectType objectType, List<FeatureExclusivityInfo> feInfoList)
            : this()
        {
            // The exclusivity list is stored by reference as passed, and a null argument leaves
            // FeatureExclusivityInfo null.
            Parent = parent;
            Id = featureId;
            EnableId = enableId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            ImpactedParameters = impactedParameters;
            ObjectType = objectType;
            FeatureExclusivityInfo = feInfoList;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module.</param>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="objectType">Type of the feature.</param>
        /// <param name="enableIDArray">Array of string containing EnableIDs</param>
        /// <param name="eBucketFeatureEnableParamId">ID of bucket feature enable paramter</param>
        public FeatureInfo(IModule parent, int featureId, int gtisId,
            InfoProvider infoProvider, FeatureObjectType objectType, string[] enableIDArray, int eBucketFeatureEnableParamId)
            : this()
        {
            // This is the bucket-feature overload: EnableId takes the bucket enable parameter's
            // ID, and the separate enable IDs are kept in EnableIDs.
            Parent = parent;
            Id = featureId;
            EnableId = eBucketFeatureEnableParamId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            // ImpactedParameters gets an empty collection so it is never null on this path, but
            // FeatureExclusivityInfo is not set and stays null.
            ImpactedParameters = new ReadOnlyCollection<string>(new List<string>());
            ObjectType = objectType;
            EnableIDs = enableIDArray;
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public IModule Parent { get; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets the enable identifier.
        /// </summary>
        public int EnableId { get; }

        /// <summary>
        /// Gets the gtis identifier.
        /// </summary>
        public int GtisId { get; }
        
        /// <summary>
        /// Gets the information provider.
        /// </summary>
        public InfoProvider InfoProvider { get; }

        /// <summary>
        /// Gets the impacted parameters.
        /// </summary>
        public ReadOnlyCollection<string> ImpactedParameters { get; }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        public FeatureObjectType ObjectType { get; }

        /// <summary>
        /// Gets FeatureExclusivity Info with ParameterID and FeatureFamilyID
        /// </summary>
        /// <value>Contains Either ParameterID or FeatureFamilyID or both</value>
        public List<FeatureExclusivityInfo> FeatureExclusivityInfo { get; set; }

        /// <summary>
        /// Gets Array of string containing EnableIDs
        /// </summary>
        /// <value>Computed EnableID from sub features by "Concatenating" the EnableIDs coming from the individual parameters</value>
        public string[] EnableIDs { get; }
    }
}
