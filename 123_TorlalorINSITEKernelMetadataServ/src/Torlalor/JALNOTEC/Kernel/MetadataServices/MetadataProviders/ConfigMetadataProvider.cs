using System.Collections.Generic;
using Torlalor.JALNOTEC.MessageLogger;
using Torlalor.JALNOTEC.Kernel.ECMServicesCommonTypes;
using Torlalor.JALNOTEC.Kernel.CommunicationServices;

namespace Torlalor.JALNOTEC.Kernel.MetadataServices.MetadataProviders
{
    /// <summary>
    /// Provides configuration metadata by delegating to the database metadata provider.
    /// </summary>
    internal class ConfigMetadataProvider : DisposableObject, IConfigMetadataProvider
    {
        #region Members
     
        private ConfigFileReader m_objXmlReader;
        private MetadataProvider m_objMetadataProvider;
        
        private DatabaseMetadataProvider m_objDatabaseMetadataProvider;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the ConfigMetadataProvider class.
        /// </summary>
        public ConfigMetadataProvider(string configfilePath, MetadataProvider provider, DatabaseMetadataProvider databaseMetadataProvider)
        {
            // This provider is only stored; none of the lookups shown read it, so all answers come
            // from the database provider.
            m_objMetadataProvider = provider;
            // Every public lookup goes through this reference with no null check, so the database
            // provider must be non-null here or each later call throws a NullReferenceException.
            m_objDatabaseMetadataProvider = databaseMetadataProvider;
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///  Gets the configuration name associated with the parameter id argument.
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <returns>the parameter configuration name</returns>
        public string GetParameterConfigName(int parameterId)
        {
            // Ids are passed straight through without range checks, so unknown ids behave however
            // the database provider handles them.
            return m_objDatabaseMetadataProvider.GetParameterConfigName(parameterId);
        }

        /// <summary>
        /// This function returns the Temporary Path of PCFG
        /// </summary>
        /// <returns>Temporary Path of PCFG</returns>
        public string GetTemporaryPCFGFilePath()
        {
            // The path is fetched on each call rather than held in a field, so it always reflects
            // the database provider's current value.
            return m_objDatabaseMetadataProvider.GetTemporaryPCFGFilePath();
        }

        /// <summary>
        /// Returns the TISInformation object corresponding to the TISId
        /// </summary>
        /// <param name="TISId">TIS Id</param>
        /// <returns>ITISInformation</returns>
        public ITISInformation GetTISInformation(int TISId)
        {
            return m_objDatabaseMetadataProvider.GetTISInformation(TISId);
        }

        /// <summary>
        ///  Gets the parameter metadata for the supplied ID
        /// </summary>
        /// <param name="parameterId">Parameter Id</param>
        /// <returns>IConfigParameterInformation</returns>
        public IConfigParameterInformation GetParameterInformation(int parameterId)
        {
            return m_objDatabaseMetadataProvider.GetParameterInformation(parameterId);
        }

        /// <summary>
        /// Gets the operation metadata for the supplied ID.
        /// </summary>
        /// <param name="operationId">Operation Id</param>
        /// <returns>IConfigOperationInformation</returns>
        public IConfigOperationInformation GetOperationInformation(int operationId)
        {
            return m_objDatabaseMetadataProvider.GetOperationInformation(operationId);
        }

        /// <summary>
        /// Gets all the TIS's for the corresponding detectType and moduleType.
        /// </summary>
        /// <param name="detectType">Detect type for which supported TIS list is to be retrieved</param>
        /// <param name="moduleType">Module type for which supportted TIS list is to be retrieved</param>
        /// <returns> List of Supported TIS Ids for the provided detect type, module type</returns>
        public IList<int> GetSupportedTISIdsForSimulator(int detectType, int moduleType)
        {
            // The detect type and module type are passed through unchanged, and the list comes
            // back as the database provider returns it, with nothing filtered or copied here.
            return m_objDatabaseMetadataProvider.GetSupportedTISIdsForSimulator(detectType, moduleType);
        }

        /// <summary>
        /// Gets the parameter id for the corresponding parameter name.
        /// </summary>
        /// <param name="parameterConfigName">Parameter Configuration Name</param>
        /// <returns>Parameter Id</returns>
        public int GetParameterId(string parameterConfigName)
        {
            // This is the reverse of the name lookup by id, and any handling of an unknown or null
            // name is left to the database provider.
            return m_objDatabaseMetadataProvider.GetParameterId(parameterConfigName);
        }


        /// <summary>
        /// Gets the calibration file version
        /// </summary>       
        /// <returns> calibration file version</returns>
        public string GetPCFGVersion()
        {
            // The version is read from the database provider on each call and is never cached in
            // this class.
            return m_objDatabaseMetadataProvider.GetPCFGVersion();
        }

        /// <summary>
        /// This method gets the number of ZAxis parameter elements
        /// </summary>
        /// <param name="xParameterId">XParameter Id</param>
        /// <param name="yParameterId">YParameter Id</param>
        /// <returns>Number of ZAxis parameter elements</returns>
        public int GetZAxisParameterElementCount(int xParameterId, int yParameterId)
        {
            // The count is taken for the pair of x and y parameter ids, so swapping the two
            // arguments asks about a different pair.
            return  m_objDatabaseMetadataProvider.GetZAxisParameterElementCount(xParameterId, yParameterId);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clean up all unmanaged resources and managed resource.
        /// </summary>
        protected override void CleanUp()
        {

        }

        #endregion

    }
}
