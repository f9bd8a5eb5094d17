using System.Collections.ObjectModel;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing parameter information.
    /// </summary>
    public struct ParameterInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterInfo"/> structure.
        /// </summary>
        /// <param name="parent">The parent module or feature.</param>
        /// <param name="moduleId">The module identifier pertaining to the parameter.</param>
        /// <param name="parameterId">The parameter identifier.</param>
        /// <param name="infoProvider">The INSITE info provider.</param>
        /// <param name="impactedParameters">The impacted parameters.</param>
        /// <param name="objectType">Type of the parameter.</param>
        public ParameterInfo(IFeatureElement parent, int moduleId, int parameterId,
            InfoProvider infoProvider, ReadOnlyCollection<string> impactedParameters, ParameterObjectType objectType)
        {
            // No : this() is needed because all six properties are assigned here.
            // ImpactedParameters is stored as passed and may be null, and the default
            // ParameterInfo value has a null Parent, a null InfoProvider and zero IDs.
            Parent = parent;
            ModuleId = moduleId;
            Id = parameterId;
            InfoProvider = infoProvider;
            ImpactedParameters = impactedParameters;
            ObjectType = objectType;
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
        public ParameterObjectType ObjectType { get; }
    }
}
