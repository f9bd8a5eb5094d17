using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    // This class is based on core class ArrayDefinitions
    /// <summary>
    /// Class that represents a collection of array definitions.
    /// Instance of this class is used by program applications for late binding, callview modules, etc.
    /// </summary>
    [ComVisible(true)]
    [ProgId("ECMServices.ArrayDefinitions.1")]
    [Guid("AE124A29-4C96-4CE3-8F4C-84D1A8B88B56")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ArrayDefinitionsAdpater : IArrayDefinitionsOld
    {
        /// <summary>
        /// The only constructor needs the core collection, so COM activation by ProgId is not
        /// possible for this class.
        /// </summary>
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinitions serviceAdaptee;    // INSITE core service adaptee
        /// <summary>
        /// Static, so one value is shared by every instance in the AppDomain. Whatever is stored
        /// here outlives the instance that set it.
        /// </summary>
        private static ArrayDefinitionsAdpater arrayDefinitionsAdpater;

        #region Constructors and Other Methods

        /// <summary>
        /// Default constructor of class ArrayDefinitionsAdpater
        /// Initializes the service adaptee and a generic Dictionary to hold the wrapper objects of class ArrayDefinitionAdapter 
        /// </summary>
        /// <param name="adaptee"> INSITE core service adaptee </param>
        public ArrayDefinitionsAdpater(Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinitions adaptee)
        {
            serviceAdaptee = adaptee;
        }

        /// <summary>
        /// Method that gets the array definition adaptee (core component) for the arrayId
        /// </summary>
        /// <param name="arrayId"> A unique identifier of an array definition </param>
        /// <param name="ModuleType"> Module type of the array </param>
        /// <returns> An instance of class <see cref="Torlalor.INSITE.Kernel.ECMServicesAPI.ArrayDefinition"/> </returns>
        public Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinition GetArrayDefinitionAdaptee(string arrayId, int ModuleType)
        {
            // Returns the core type rather than the COM interface, so only managed callers can use
            // it. Late-bound clients see just GetArrayDefinition through IArrayDefinitionsOld.
            return serviceAdaptee.GetArrayDefinition(int.Parse(arrayId), ModuleType);
        }

        /// <summary>
        /// The method returns an array definition object from the specified module type, the contents of 
        /// the returned array definition is based upon which modules are present in the active set, and preset that
        /// the returned array definition is compatible with.
        /// </summary>
        /// <param name="arrayId"> A unique identifier of an array definition </param>
        /// <param name="ModuleType"> Module type of the array </param>
        /// <returns> An array definition object </returns>
        public IArrayDefinitionOld GetArrayDefinition(string arrayId, int ModuleType)
        {
            // The same arrayId can give different definitions for different ModuleType values, so
            // callers must pass both. An array the metadata does not know gives null.
            Torlalor.INSITE.Kernel.ECMServicesAPI.IArrayDefinition arrayDefinition = GetArrayDefinitionAdaptee(arrayId, ModuleType);
            return arrayDefinition == null ? null : new ArrayDefinitionAdapter(arrayDefinition);
        }

        #endregion

    }
}
