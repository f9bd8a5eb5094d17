using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    // Disable NO_USAGE_WARNING
    // It is actually used for late binding by classes dependent on INSITE services.
    // This class is based on core class FeatureDefinition
    /// <summary>
    /// Class that represents the characteristics of an ECM feature.
    /// Instance of this class is used by program applications for late binding (i.e. display the features & feature parameters properties in the CalView application).
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.FeatureDefinition.1")]
    [Guid("C0DD781F-4804-43A3-8E96-BAA2A42ADD79")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureDefinitionAdapter : IFeatureDefinitionOld
    {
        /// <summary>
        /// The constructor needs the core definition, so COM clients get this object from
        /// FeatureDefinitionsAdapter.GetFeatureDefinition.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinition serviceAdaptee;    // INSITE core service
        /// <summary>
        /// Keyed by int, so each parameter index has at most one FeatureParameterAdapter. A
        /// duplicate key passed to Dictionary.Add throws ArgumentException.
        /// </summary>
        private Dictionary<int, FeatureParameterAdapter> featureParameters;                // Dictionary to store the wrapee objects of class FeatureParameterAdapter
        /// <summary>
        /// Static and shared across the AppDomain, so it is not tied to the instance that assigns
        /// it.
        /// </summary>
        private static FeatureDefinitionAdapter featureDefAdapter;

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class FeatureDefinitionAdapter. 
        /// Initializes the adaptee and creates a generic Dictionary to store the wrapper objects of class FeatureParameterAdapter.
        /// </summary>
        /// <param name="adaptee"> Instance of class <see cref="Torlalor.INSITE.Kernel.ECMServicesAPI.FeatureDefinition"/> </param>
        public FeatureDefinitionAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinition adaptee)
        {
            serviceAdaptee = adaptee;
            featureParameters = new Dictionary<int, FeatureParameterAdapter>();
            for (int index = 0; index < adaptee.Parameters.Count; index++)
            {
                featureParameters.Add(index, new FeatureParameterAdapter(index, adaptee.Parameters[index].ToString()));
            }
        }

        // Needed to support earlier parameter specification interface model
        /// <summary>
        /// Returns an indexable collection of parameter ids defined by this feature.
        /// This property is used by existing parameter specification interfaces.
        /// </summary>
        public COLLECTIONLib.BSTRCollection ParameterIDs
        {
            // IDs are returned as a BSTRCollection of strings for older parameter specification
            // callers that index by position.
            get
            {
                COLLECTIONLib.BSTRCollection parameterIds = new COLLECTIONLib.BSTRCollection();
                for (int index = 0; index < featureParameters.Count; index++)
                {
                    parameterIds.Add(featureParameters[index].ID);
                }
                return parameterIds;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the unique identifier for the feature.
        /// </summary>
        public string ID
        {
            get
            {
                return serviceAdaptee.Id.ToString();
            }
        }

        /// <summary>
        /// Unique identifier for the type of module definition.
        /// </summary>
        public int ModuleType
        {
            get
            {
                return serviceAdaptee.DetectType;
            }
        }

        /// <summary>
        /// Returns the name of the feature.
        /// </summary>
        public string Name
        {
            get
            {
                return serviceAdaptee.Name;
            }
        }
        #endregion
    }
}
