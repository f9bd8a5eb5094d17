using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    // This class is based on core class FeatureDefinitions
    /// <summary>
    /// Class that represents a collection of feature definitions.
    /// Instance of this class is used by program applications for late binding, callview modules, etc.
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.FeatureDefinitions.1")]
    [Guid("25F316F7-BFDC-448E-B9A5-A3F5137B6318")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeatureDefinitionsAdapter : IFeatureDefinitionsOld
    {
        /// <summary>
        /// Both constructors take arguments, so COM cannot create this class from its ProgId.
        /// Instances come from managed code.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinitions serviceAdaptee;        // INSITE core service adaptee
        /// <summary>
        /// Only the two-argument constructor supplies this. An instance built with the one-argument
        /// constructor has no data services reference from construction.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IDataServices dataServices;
        /// <summary>
        /// Static and shared by every instance in the AppDomain.
        /// </summary>
        private static FeatureDefinitionsAdapter featureDefinitionsAdapter;

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class FeatureDefinitionsAdapter. 
        /// Initializes the adaptee and a generic Dictionary to store the wrapee objects of class FeatureDefinitionAdapter. 
        /// </summary>
        /// <param name="adaptee"> INSITE core service adaptee </param>
        public FeatureDefinitionsAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinitions adaptee)
        {
            serviceAdaptee = adaptee;
        }

        public FeatureDefinitionsAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinitions adaptee, Torlalor.INSITE.Kernel.ECMServicesAPI.IDataServices dataServices)
        {
            serviceAdaptee = adaptee;
            this.dataServices = dataServices;
        }

        private static COLLECTIONLib.BSTRCollection ToCollection<T>(System.Collections.Generic.IEnumerable<T> items)
        {
            COLLECTIONLib.BSTRCollection collection = new COLLECTIONLib.BSTRCollection();
            foreach (T item in items)
            {
                collection.Add(item.ToString());
            }
            return collection;
        }

        /// <summary>
        /// Method that gets the wrapper definition object that contains database information about a specified feature.
        /// The retrieved information is based upon which modules are present in the active set, and present that
        /// the returned info is compatible with the feature.
        /// </summary>
        /// <param name="featureId"> The unique identifier of the feature </param>
        /// <param name="ModuleType"> Unique identifier of the type of the module definition  </param>
        /// <returns> Returns the wrapper object of class FeatureDefinitionAdapter </returns>
        public IFeatureDefinitionOld GetFeatureDefinition(string featureId, int ModuleType)
        {
            Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinition featureDefinition = serviceAdaptee.GetFeatureDefinition(ModuleType, int.Parse(featureId));
            return featureDefinition == null ? null : new FeatureDefinitionAdapter(featureDefinition);
        }

        /// <summary>
        /// Method that calls the adaptee method GetFeatures, which returns an identifier list of all the features to which the parameters mapped. 
        /// </summary>
        /// <param name="ModuleType"> Unique identifier of the type of module definition </param>
        /// <returns> A collection of feature identifiers </returns>
        public COLLECTIONLib.BSTRCollection GetFeatures(int ModuleType)
        {
            return ToCollection(serviceAdaptee.GetFeaturesForECU(ModuleType));
        }

        /// <summary>
        /// This method request the collection of features that correspond to the specified parameter from the specified module definition
        /// for the specified ECM. This method returns an empty collection, if the parameter is not a member of any features or if no parameters
        /// were found that match the criteria.
        /// </summary>
        /// <param name="ModuleType"> Unique identifier of the type of module definition  </param>
        /// <param name="ParameterID"> The unique identifier of the parameter  </param>
        /// <returns>The featureIDs (group of strings) of the features containing the specific parameter that was passed in </returns>
        public COLLECTIONLib.BSTRCollection GetFeaturesForParameter(int ModuleType, string ParameterID)
        {
            // The documented contract is an empty collection, not null, when the parameter belongs
            // to no feature or no parameter matches.
            return ToCollection(serviceAdaptee.GetFeaturesForParameter(ModuleType, int.Parse(ParameterID)));
        }

        /// <summary>
        /// This method retrieves a collection object containing the hierarchy for the specified parameter.
        /// </summary>
        /// <param name="ModuleType"> Type of module type (VM, pEGR DPF etc.) </param>
        /// <param name="bstrParameterId"> ID of the parameter to get the hierarchy for </param>
        /// <param name="connectionId"> Connection ID of the parameter </param>
        /// <param name="moduleId"> User set module type (NOT module ID) </param>
        /// <returns>The BSTRCollection of phases and features which contain this parameter </returns>
        public COLLECTIONLib.BSTRCollection GetFeaturesHierarchyForParameter(int ModuleType, string bstrParameterId, int connectionId, int moduleId)
        {
            // Here ModuleType is the module type and moduleId is the user-set module type, not a
            // module ID. Both are ints, so swapping them compiles without error. The kernel reads
            // the parameter's properties through an ECU data service of the connection, made for
            // this call and removed after it (this needs the data services).
            Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService ecuDataService = dataServices.AddECUDataService(connectionId);
            try
            {
                return ToCollection(serviceAdaptee.GetFeaturesHierarchyForParameter(ModuleType, int.Parse(bstrParameterId), connectionId, moduleId, ecuDataService));
            }
            finally
            {
                dataServices.Remove(ecuDataService.Id);
            }
        }

        /// <summary>
        /// This method retrieves a collection object containing the hierarchy for the specified parameter.
        /// </summary>
        /// <param name="ModuleType"> Type of module type (VM, pEGR DPF etc.) </param>
        /// <param name="bstrParameterId"> ID of the parameter to get the hierarchy for </param>
        /// <param name="connectionId"> Connection ID of the parameter </param>
        /// <param name="moduleId"> User set module type (NOT module ID) </param>
        /// <returns>The BSTRCollection of phases and features which contain this parameter </returns>
        public COLLECTIONLib.BSTRCollection GetFeaturesHierarchyForParameterInModule(int ModuleType, string bstrParameterId, int connectionId, int moduleId)
        {
            // This has the same signature as GetFeaturesHierarchyForParameter, and the name alone
            // selects it. Late-bound callers dispatch by that name.
            return GetFeaturesHierarchyForParameter(ModuleType, bstrParameterId, connectionId, moduleId);
        }

        /// <summary>
        /// Method that indicates whether the featureID is in the list of valid featureIDs
        /// </summary>
        /// <param name="ModuleType"> Unique identifier of the type of module definition  </param>
        /// <param name="featureId"> featureID </param>
        /// <returns> True if valid featureID, otherwise false </returns>
        public bool IsFeatureSupported(int ModuleType, string featureId)
        {
            return serviceAdaptee.IsFeatureSupported(ModuleType, int.Parse(featureId));
        }

        /// <summary>
        /// Method that indicates whether the specified parameter is a member of the specified feature.
        /// </summary>
        /// <param name="ModuleType"> Unique identifier of the type of module definition  </param>
        /// <param name="featureId"> featureID </param>
        /// <param name="ParameterID"> Unique identifier of the parameter </param>
        /// <returns> True if parameter is a member of the feature, otherwise false </returns>
        public bool IsParameterInFeature(int ModuleType, string featureId, string ParameterID)
        {
            return serviceAdaptee.IsParameterInFeature(ModuleType, int.Parse(featureId), int.Parse(ParameterID));
        }

        #endregion

    }
}
