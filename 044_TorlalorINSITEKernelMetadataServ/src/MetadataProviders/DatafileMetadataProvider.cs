namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    using System;
    using System.Collections.Generic;
    using System.Data.Odbc;
    using System.Diagnostics;
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
    using Torlalor.INSITE.Kernel.ICLServices;
    using Torlalor.INSITE.MessageLogger;

    /// <summary>
    /// Parameter metadata provider for datafiles.
    /// </summary>
    internal partial class DatafileMetadataProvider
    {
        /// <summary>ICL Metadata Provider</summary>
        private IICLMetadataProvider iclMetadataProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatafileMetadataProvider"/> class.
        /// </summary>
        /// <param name="iclDatafilesFolderPath">The full path to the root of the engine configuration databases.</param>
        /// <exception cref="Exception">Thrown if unexpected errors occur while initializing the <see cref="DatafileMetadataProvider"/>.</exception>
        public DatafileMetadataProvider(string iclDatafilesFolderPath)
        {
            // ICLMetadataProvider is a shared instance, so every new provider calls Initialize on
            // the same object with its own folder path.
            this.iclMetadataProvider = ICLMetadataProvider.Instance;
            this.iclMetadataProvider.Initialize(iclDatafilesFolderPath);
        }

        /// <summary>
        /// Gets the list of <cref name="ECMServicesAPI.IParameter"/>s available for activation.
        /// </summary>
        /// <param name="detectType">
        /// The DetectType (ECU) for which to get the list of parameter IDs.
        /// </param>
        /// <returns>The list of available <cref name="ECMServicesAPI.IParameter"/>.</returns>
        public IParameterGroup GetParametersForECU(int detectType)
        {
            List<int> featureIds = this.iclMetadataProvider.GetFeaturesIds(detectType);
            IParameterGroup rootParameterGroup = new ParameterGroup();
            // Type.Missing marks the root group as carrying no feature id.
            rootParameterGroup.Tag = Type.Missing;

            // Tokens from every feature and sub-feature are gathered here and passed to the
            // simulation in one call at the end.
            List<string> gtisTokenCollection = new List<string>();

            foreach (int featureId in featureIds)
            {
                List<int> dataItemValueIds = this.iclMetadataProvider.GetParameterIdsForFeature(featureId, detectType);

                IParameterGroup featureParameterGroup = new ParameterGroup();
                featureParameterGroup.Tag = featureId;

                bool featureEnaber = false;
                foreach (int dataItemValueId in dataItemValueIds)
                {
                    // Null tokens are skipped, so the collection holds only real tokens.
                    if (null != this.iclMetadataProvider.GetGTISTokenForFeature(featureId, dataItemValueId, detectType))
                    {
                        gtisTokenCollection.Add(this.iclMetadataProvider.GetGTISTokenForFeature(featureId, dataItemValueId, detectType));
                    }

                    // One enabler parameter is enough to mark the whole feature as enabled.
                    if (true == this.iclMetadataProvider.IsFeatureEnabler(featureId, dataItemValueId))
                    {
                        featureEnaber = true;
                    }
                }

                // The reader may be null, which is checked before any use below.
                OdbcDataReader subFeatureChildrenReader = this.iclMetadataProvider.GetRecordsForSubFeaturesForFeature(
                    featureId, detectType);

                IParameterGroup subFeatureChildrenParameterGroup = new ParameterGroup();
                IParameterGroupUtility subFeatureChildrenUtility = subFeatureChildrenParameterGroup as IParameterGroupUtility;
                Debug.Assert(null != subFeatureChildrenUtility);
                // Every item in the children group starts out as not applicable. A feature without
                // an enabler, or with no sub-feature rows, keeps this empty group.
                subFeatureChildrenUtility.SetNotApplicableForAll();

                if ((featureEnaber == true) && (null != subFeatureChildrenReader) && true == subFeatureChildrenReader.HasRows)
                {
                    // HasRows guarantees a first row, so Read runs once before the do/while. Each
                    // loop pass then handles exactly one row.
                    subFeatureChildrenReader.Read();
                    do
                    {
                        // Checked in debug builds only; release builds continue for any feature.
                        Debug.Assert(this.iclMetadataProvider.IsRelationshipFeature(featureId, detectType));
                        int subFeatureId = (int)subFeatureChildrenReader[@"FEATURE_ID"];
                        List<int> subFeatureDataItemIds = this.iclMetadataProvider.GetParameterIdsForSubFeature(subFeatureId, detectType);
                       IParameterGroup subFeatureParameterGroup = new ParameterGroup();
                        // Tagged with the parent featureId, not subFeatureId.
                        subFeatureParameterGroup.Tag = featureId;
                        foreach (int subFeatureDataItemId in subFeatureDataItemIds)
                        {
                            if (null != this.iclMetadataProvider.GetGTISTokenForSubFeature(subFeatureId, subFeatureDataItemId, detectType))
                            {
                                gtisTokenCollection.Add(this.iclMetadataProvider.GetGTISTokenForSubFeature(subFeatureId, subFeatureDataItemId, detectType));
                            }
                        }

                        // Pairs the parameters built from the current reader row with the
                        // sub-feature group. This call must run before the loop's Read advances
                        // the reader.
                        subFeatureChildrenParameterGroup.Add(GetParametersFromRecord(subFeatureChildrenReader), subFeatureParameterGroup);
                    }
                    while (subFeatureChildrenReader.Read());
                }

                if (null != subFeatureChildrenReader)
                {
                    subFeatureChildrenReader.Dispose();
                }

                // Added for every feature, including those whose children group stayed empty.
                rootParameterGroup.Add(subFeatureChildrenParameterGroup, featureParameterGroup);
            }
            // UpdateLocking runs only when at least one token was found, but ResetMetaDataFeatures
            // always runs.
            if(gtisTokenCollection.Count!=0)
                EECUSimulation.Instance.UpdateLocking(gtisTokenCollection);
            EECUSimulation.Instance.ResetMetaDataFeatures();
            return rootParameterGroup;
        }

        /// <summary>
        /// Gets the list of <cref name="ECMServicesAPI.IParameter"/>s associated with each array.
        /// </summary>
        /// <param name="detectType">
        /// The DetectType (ECU) for which to get the list of array IDs.
        /// </param>
        /// <returns>A dictionary containing all the available arrays and their constituent parameters.</returns>
        public IParameterGroup GetArraysForECU(int detectType)
        {
            List<int> arrayIds = this.iclMetadataProvider.GetArrayIds(detectType);
            IParameterGroup rootParameterGroup = new ParameterGroup();

            // 'Arrays' are called 'Tables' in MAP.
            rootParameterGroup.Tag = (int)ModuleIds.Tables;
            foreach (int arrayId in arrayIds)
            {
                List<int> parameterIds = this.iclMetadataProvider.GetParameterIdsForArray(arrayId, detectType);
                IParameterGroup featureParameterGroup = new ParameterGroup();
                // Type.Missing marks each array group as untagged. Only the root carries the
                // Tables id.
                featureParameterGroup.Tag = Type.Missing;

                foreach (int parameterId in parameterIds)
                {
                    int dataItemValueId = parameterId;
                    // Each id is both the data item id and the parameter id passed to the factory.
                    IParameter parameter = MetaDataParameterFactory.GetInstance().GetParameter(dataItemValueId, detectType);
                    featureParameterGroup.Add(parameter);
                }

                // Arrays are added in the order GetArrayIds returns them.
                rootParameterGroup.Add(featureParameterGroup);
            }

            return rootParameterGroup;
        }

        /// <summary>
        /// Returns the parameters associated with the arrayId of given detectType.
        /// This method will not return all the parameters of the array, but rather only the parameters of an array requested. 
        /// </summary>
        /// <param name="arrayId">Id of the array requested.</param>
        /// <param name="detectType">detectType of the ECM requested the array parameters for.</param>
        public IList<int> GetParametersForArray(int arrayId, int detectType)
        {
            // Returns ids only, with no IParameter objects built.
            return this.iclMetadataProvider.GetParameterIdsForArray(arrayId, detectType);
        }

        /// <summary>
        /// Get <cref name="IParameterProperties"/> of a modeled <cref name="IParameter"/> for <param name="tokenId"/>token Id and given ECU.
        /// </summary>
        /// <param name="tokenId">The token Id of <cref name="IParameter"/>, for which <cref name="IParameterProperties"/> is requested.</param>
        /// <param name="detectType">DetectType (ECU) for which <cref name="IParameterProperties"/> is requested.</param>
        public IParameterProperties GetTokenProperties(int tokenId, int detectType)
        {
            return this.iclMetadataProvider.GetParameterPropertiesForToken(tokenId, detectType);
        }

        /// <summary>
        /// Returns a list of parameter ids associated with the usageId of given detectType.
        /// </summary>
        /// <param name="usageId">Id of the usage requested.</param>
        /// <param name="detectType">DetectType of the ECM requested the usage parameters for.</param>
        public IList<int> GetUsageParameters(int usageId, int detectType)
        {
            return this.iclMetadataProvider.GetParameterIdsForUsage(usageId, detectType);
        }
        
        /// <summary>
        /// Returns a list of usages ids associated with the ECM type based on the detectType.
        /// </summary>
        /// <param name="detectType">DetectType for which the usage ids are requested.</param>
        /// <returns>List of usages.</returns>
        public IList<int> GetUsages(int detectType)
        {
            return this.iclMetadataProvider.GetUsageIds(detectType);
        }  
  }
}
