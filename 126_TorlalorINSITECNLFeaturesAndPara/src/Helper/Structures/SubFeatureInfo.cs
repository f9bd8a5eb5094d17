using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing sub feature information.
    /// </summary>
    public struct SubFeatureInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubFeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module or feature.</param>
        /// <param name="moduleId">The module identifier pertaining to the sub feature.</param>
        /// <param name="subFeatureId">The sub feature identifier.</param>
        /// <param name="enableId">The feature enable identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="impactedParameters">The impacted parameters.</param>
        /// <param name="objectType">Type of the sub feature.</param>
        public SubFeatureInfo(IFeatureElement parent, int moduleId, int subFeatureId, int enableId, int gtisId,
            InfoProvider infoProvider, ReadOnlyCollection<string> impactedParameters, SubFeatureObjectType objectType)
            : this()
        {
            // Every auto-property here is get-only, so each value can be set only in a
            // constructor; the : this() call zeroes all of them first, which is why properties
            // this constructor does not assign, such as EnableIDs, come out null rather than
            // unassigned.
            Parent = parent;
            ModuleId = moduleId;
            Id = subFeatureId;
            EnableId = enableId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            ImpactedParameters = impactedParameters;
            ObjectType = objectType;
            // A fresh empty list is created here so this overload never leaves
            // FeatureExclusivityInfo null; callers can enumerate or add to it without a null
            // check.
            FeatureExclusivityInfo = new List<FeatureExclusivityInfo>();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SubFeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module or feature.</param>
        /// <param name="moduleId">The module identifier pertaining to the sub feature.</param>
        /// <param name="subFeatureId">The sub feature identifier.</param>
        /// <param name="enableId">The feature enable identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="impactedParameters">The impacted parameters.</param>
        /// <param name="objectType">Type of the sub feature.</param>
        /// <param name="feInfoList">Support For FE Exclusivity List</param>
        public SubFeatureInfo(IFeatureElement parent, int moduleId, int subFeatureId, int enableId, int gtisId,
            InfoProvider infoProvider, ReadOnlyCollection<string> impactedParameters, SubFeatureObjectType objectType, List<FeatureExclusivityInfo> feInfoList)
            : this()
        {
            // This overload differs from the first only in taking the exclusivity list from the
            // caller. The list is stored by reference, so later changes the caller makes to it
            // show through this value, and a null argument stays null.
            Parent = parent;
            ModuleId = moduleId;
            Id = subFeatureId;
            EnableId = enableId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            ImpactedParameters = impactedParameters;
            ObjectType = objectType;
            // Nothing here guards against null, so FeatureExclusivityInfo is null whenever
            // feInfoList is passed as null.
            FeatureExclusivityInfo = feInfoList;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SubFeatureInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module or feature.</param>
        /// <param name="moduleId">The module identifier pertaining to the sub feature.</param>
        /// <param name="subFeatureId">The sub feature identifier.</param>
        /// <param name="gtisId">The feature GTIS identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="objectType">Type of the sub feature.</param>
        /// <param name="enableIDArray">Array of string containing EnableIDs</param>
        /// <param name="eBucketSFEnableParamId">ID of bucket sub feature enable paramter</param>
        public SubFeatureInfo(IFeatureElement parent, int moduleId, int subFeatureId, int gtisId,
            InfoProvider infoProvider, SubFeatureObjectType objectType, string[] enableIDArray, int eBucketSFEnableParamId)
            : this()
        {
            // This overload is for a sub feature enabled through a bucket parameter: EnableId
            // holds that parameter's ID, and the individual enable IDs go into EnableIDs as
            // strings.
            Parent = parent;
            ModuleId = moduleId;
            Id = subFeatureId;
            EnableId = eBucketSFEnableParamId;
            GtisId = gtisId;
            InfoProvider = infoProvider;
            // ImpactedParameters is set to an empty read-only collection rather than left null, so
            // readers can iterate it safely. FeatureExclusivityInfo is not assigned in this
            // overload and stays null from : this().
            ImpactedParameters = new ReadOnlyCollection<string>(new List<string>());
            ObjectType = objectType;
            // The array is stored as given, not copied, so a caller that keeps the array can still
            // change its elements.
            EnableIDs = enableIDArray;
        }
        /// <summary>
        /// Gets the module identifier.
        /// </summary>
        public int ModuleId { get; }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public IFeatureElement Parent { get; }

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
        public SubFeatureObjectType ObjectType { get; }

        /// <summary>
        /// Gets Array of string containing EnableIDs
        /// </summary>
        /// <value>Computed EnableID from sub features by "Concatenating" the EnableIDs coming from the individual parameters</value>
        public string[] EnableIDs { get; }

        /// <summary>
        /// Gets Support for FE Exclusivity Info infomation with ParameterID and FeatureFamilyID
        /// </summary>
        /// <value>Contains Either ParameterID or FeatureFamilyID or both</value> 
        public List<FeatureExclusivityInfo> FeatureExclusivityInfo { get; }

        /// <summary>
        /// Gets or sets the sub feature's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the callback the sub feature calls after an update.
        /// </summary>
        public UpdateDataCallback UpdateCallback { get; set; }

        /// <summary>
        /// Gets or sets the callback the sub feature calls after a refresh.
        /// </summary>
        public UpdateDataCallback RefreshCallback { get; set; }
    }
}
