/*
 * Caches parameter definitions that MetadataProvider builds, and answers support checks and
 * parameter groups straight from the ICL data-file provider on each call, with no caching. Rule
 * queries always answer with nothing: false, an empty sequence or an empty group. The J1939
 * broadcast, non-standard info and config-name lookups throw NotSupportedException, while
 * IsParameterNonStandard returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using IParameterRule = Torlalor.INSITE.Kernel.MetadataServices.IParameterRule;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Parameter definitions, keyed first by ECU type and then by parameter id, filled from the
    /// provider on first request.
    /// </summary>
    internal class ParameterDefinitions : IParameterDefinitions
    {
        /// <summary>
        /// Set once by the constructor; the same provider feeds the definition cache and every
        /// support check.
        /// </summary>
        private MetadataProvider provider;

        private Dictionary<int, Dictionary<int, IParameterDefinition>> definitions;

        public ParameterDefinitions(MetadataProvider provider)
        {
            this.provider = provider;
            this.definitions = new Dictionary<int, Dictionary<int, IParameterDefinition>>();
        }

        /// <summary>
        /// A parameter the ECU's ICL data file does not hold throws an ECMServicesException
        /// (InvalidToken).
        /// </summary>
        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            Dictionary<int, IParameterDefinition> ecuDefinitions;
            // The inner map is created and stored before the provider is asked, so an ECU type
            // keeps its entry even if the lookup below throws.
            if (!this.definitions.TryGetValue(ecuType, out ecuDefinitions))
            {
                ecuDefinitions = new Dictionary<int, IParameterDefinition>();
                this.definitions[ecuType] = ecuDefinitions;
            }

            IParameterDefinition definition;
            if (!ecuDefinitions.TryGetValue(parameterId, out definition))
            {
                // When the provider throws for an unknown token, nothing is stored, so a later
                // call asks again. Example: the first call for (ecuType 5, id 100) builds and
                // stores a definition, and a second call returns that same instance without
                // touching the provider.
                definition = this.provider.GetParameterDefinition(ecuType, parameterId);
                ecuDefinitions[parameterId] = definition;
            }

            return definition;
        }

        public bool IsParameterSupported(int ecuType, int parameterId)
        {
            // Each call fetches the ECU's whole parameter group from the data-file provider and
            // searches it.
            return this.provider.DatafileMetadataProvider.GetParametersForECU(ecuType).Contains(parameterId);
        }

        public bool IsParameterSupportedInArray(int ecuType, int parameterId, int arrayId)
        {
            // The data-file provider takes the array id first and the ECU type second, the reverse
            // of this method's parameter order.
            return this.provider.DatafileMetadataProvider.GetParametersForArray(arrayId, ecuType).Contains(parameterId);
        }

        public IParameterGroup GetParameters(int ecuType)
        {
            return this.provider.DatafileMetadataProvider.GetParametersForECU(ecuType);
        }

        /// <summary>The ICL data files hold no access rules: no parameter has one.</summary>
        public bool ParameterHasRule(int parameterId, int ecuType, AccessType accessType)
        {
            return false;
        }

        public IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType)
        {
            return Enumerable.Empty<IParameterRule>();
        }

        public IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType)
        {
            return new ParameterGroup();
        }

        public ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId)
        {
            // The detect type is used as the ECU type, so this shares the cache above and throws,
            // like GetParameterDefinition, for an unknown parameter.
            return GetParameterDefinition(detectType, parameterId).DefinitionType;
        }

        // J1939 broadcast, non-standard and PCFG parameters are GTIS4.5 metadata.
        public IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnId, int spnId)
        {
            throw new NotSupportedException();
        }

        public IParameterGroup GetNonStandardParameters()
        {
            throw new NotSupportedException();
        }

        public bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction)
        {
            return false;
        }

        public INonStandardParameterInfo GetNonStandardParameterInformation(int parameterId, int detectType)
        {
            throw new NotSupportedException();
        }

        public string GetParameterConfigName(int parameterId)
        {
            throw new NotSupportedException();
        }

        public int GetParameterId(string parameterConfigName)
        {
            throw new NotSupportedException();
        }
    }
}
