using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Provides ConfigurationDatabase and Measurement Metadata from a ACT Datafile.
    /// </summary>
    internal class DatafileMetadataProvider
    {
        /// <summary>
        /// Every lookup below is keyed by detectType, the ICL detect code that selects which
        /// datafile entries apply.
        /// </summary>
        private Torlalor.INSITE.Kernel.ICLServices.IICLMetadataProvider iclMetadataProvider;

        /// <summary>
        /// Initializes a new instance of the DatafileMetadataProvider class.
        /// </summary>
        public DatafileMetadataProvider(string iclDatafilesFolderPath)
        { }

        /// <summary>
        /// Gets the parameters' metadata for a specified type and engine.
        /// </summary>
        ///<param name="detectType">The detectType code for which to retrieve the parameters.</param>
        /// <returns>Returns the parameters' metadata for a specific ECU type and detection number.</returns>
        public IParameterGroup GetParametersForECU(int detectType)
        {
            return null;
        }

        /// <summary>
        /// Retrieve the array given id for specific ICL Detect Code for a particular ECU
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IParameterGroup GetArraysForECU(int detectType)
        {
            return null;
        }

        /// <summary>
        /// Retrieve the parameter for a given array id for specific ICL Detect Code for a particular ECU
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetParametersForArray(int arrayId, int detectType)
        {
            return null;
        }

        /// <summary>
        /// Retrieve the hex token properties for a specific ECU given token Id, and detectType
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IParameterProperties GetTokenProperties(int tokenId, int detectType)
        {
            return null;
        }

        /// <summary>
        /// Retrieve the usage parameters for a specific ECU given usage Id, and detectType code.
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetUsageParameters(int usageId, int detectType)
        {
            return null;
        }

        /// <summary>
        /// Retrieve the usages for a specific ECU given an detectType code.
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetUsages(int detectType)
        {
            return null;
        }
    }
}
