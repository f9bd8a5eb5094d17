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
    // This class is based on core class ArrayDefinition
    /// <summary>
    /// Class that represents the characteristics of an ECM array.
    /// Instance of this class is used by program applications for late binding (i.e. display the array & array parameters properties in the CalView application).
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.ArrayDefinition.1")]
    [Guid("34C66ADB-36AE-4289-9420-97DB4FC1B1B2")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ArrayDefinitionAdapter : IArrayDefinitionOld
    {
        /// <summary>
        /// The constructor needs a core IArrayDefinition, so COM clients get this object from
        /// ArrayDefinitionsAdpater.GetArrayDefinition rather than by creating it themselves.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinition serviceAdaptee;   // INSITE core service adaptee
        /// <summary>
        /// Keyed by int, so each parameter index maps to at most one ArrayParameterAdapter. Adding
        /// a duplicate key through Dictionary.Add throws ArgumentException.
        /// </summary>
        private Dictionary<int, ArrayParameterAdapter> arrayParameters;                 // Dictionary to store the wrapper objects of class ArrayParameterAdaptee  

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class ArrayDefinitionAdapter
        /// Initializes the service adaptee and create a generic Dictionary to store the wrappee objects of class ArrayParameterAdaptee
        /// </summary>
        /// <param name="adaptee"> Instance of class <see cref="Torlalor.INSITE.Kernel.ECMServicesAPI.ArrayDefinition"/> </param>
        public ArrayDefinitionAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinition adaptee)
        {
            serviceAdaptee = adaptee;
            arrayParameters = new Dictionary<int, ArrayParameterAdapter>();
            for (int index = 0; index < adaptee.Parameters.Count; index++)
            {
                arrayParameters.Add(index, new ArrayParameterAdapter(index, adaptee.Parameters[index].ToString()));
            }
        }

        // Needed to support earlier parameter specification interface model
        /// <summary>
        /// Returns an indexable collection of parameter ids defined by this array.
        /// This property is used by existing parameter specification interfaces.
        /// </summary>
        public COLLECTIONLib.BSTRCollection ParameterIDs
        {
            // BSTRCollection carries the IDs as COM strings, because older parameter specification
            // callers index them by position.
            get
            {
                COLLECTIONLib.BSTRCollection parameterIds = new COLLECTIONLib.BSTRCollection();
                for (int index = 0; index < arrayParameters.Count; index++)
                {
                    parameterIds.Add(arrayParameters[index].ID);
                }
                return parameterIds;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique identifier for the array.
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
            // ModuleType is the same int that callers pass to
            // ArrayDefinitionsAdpater.GetArrayDefinition, so the pair of ID and ModuleType
            // identifies the definition.
            get
            {
                return serviceAdaptee.DetectType;
            }
        }

        /// <summary>
        /// Gets the name of the array.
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
