using System.Collections.Generic;
using System.Linq;
using EcuModuleAccess;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Provides ConfigurationDatabase and Measurement Metadata from a ACT Datafile.
    /// </summary>
    internal partial class DatafileMetadataProvider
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
        {
            // EcuServices is a shared instance, so every new provider calls Initialize on the same
            // object with its own folder path.
            this.iclMetadataProvider = EcuServices.Instance;
            this.iclMetadataProvider.Initialize(iclDatafilesFolderPath);
        }

        /// <summary>
        /// Gets the parameters' metadata for a specified type and engine.
        /// </summary>
        ///<param name="detectType">The detectType code for which to retrieve the parameters.</param>
        /// <returns>Returns the parameters' metadata for a specific ECU type and detection number.</returns>
        public IParameterGroup GetParametersForECU(int detectType)
        {
            IParameterGroup parameters = new ParameterGroup();
            parameters.Add(this.iclMetadataProvider.GetTokens(detectType));
            return parameters;
        }

        /// <summary>
        /// Retrieve the array given id for specific ICL Detect Code for a particular ECU
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IParameterGroup GetArraysForECU(int detectType)
        {
            IParameterGroup arrays = new ParameterGroup();
            arrays.Add(this.iclMetadataProvider.GetArrays(detectType));
            return arrays;
        }

        /// <summary>
        /// Retrieve the parameter for a given array id for specific ICL Detect Code for a particular ECU
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetParametersForArray(int arrayId, int detectType)
        {
            return this.iclMetadataProvider.GetTokensForArray(arrayId, detectType);
        }

        /// <summary>
        /// Retrieve the hex token properties for a specific ECU given token Id, and detectType
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IParameterProperties GetTokenProperties(int tokenId, int detectType)
        {
            return this.iclMetadataProvider.GetTokenProperties(tokenId, detectType);
        }

        /// <summary>
        /// Retrieve the usage parameters for a specific ECU given usage Id, and detectType code.
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetUsageParameters(int usageId, int detectType)
        {
            return this.iclMetadataProvider.GetTokensForUsage(usageId, detectType);
        }

        /// <summary>
        /// Retrieve the usages for a specific ECU given an detectType code.
        /// </summary>
        /// <param name="detectType">The detectType code for which to retrieve the parameters.</param>
        public IList<int> GetUsages(int detectType)
        {
            return this.iclMetadataProvider.GetUsages(detectType);
        }
    }
}
