/*
 * Serves parameter metadata per ECU type on top of a MetadataProvider. Only GetParameterDefinition
 * adds behaviour of its own: it keeps a two-level cache keyed first by ECU type and then by
 * parameter id, and fills it from the provider on a miss. Every other method passes its arguments
 * straight to the provider and returns the result without caching. ParameterHierarchy pairs a
 * feature id with its sub-feature ids in readonly fields.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    internal class ParameterDefinitions : IParameterDefinitions
    {
        #region Fields

        private MetadataProvider _provider;
        /// <summary>
        /// The outer key is the ECU type and the inner key is the parameter id; entries are only
        /// ever added here.
        /// </summary>
        private Dictionary<int, Dictionary<int, IParameterDefinition>> _definitionsByEcuType;

        #endregion Fields

        #region Constructor

        public ParameterDefinitions(MetadataProvider provider)
        {
            _provider = provider;
            _definitionsByEcuType = new Dictionary<int, Dictionary<int, IParameterDefinition>>();
        }

        #endregion Constructor

        #region Interface Methods

        /// <summary>
        /// Example: the first call for ecuType 5 creates an empty inner map for 5 and asks the
        /// provider. A parameter for which the provider returns null is not stored, so each later
        /// request for it goes back to the provider and again returns null.
        /// </summary>
        public IParameterDefinition GetParameterDefinition(int ecuType, int parameterId)
        {
            Dictionary<int, IParameterDefinition> definitions;
            // The inner map is created and kept even when the lookup below finds nothing.
            if (!_definitionsByEcuType.TryGetValue(ecuType, out definitions))
            {
                definitions = new Dictionary<int, IParameterDefinition>();
                _definitionsByEcuType[ecuType] = definitions;
            }

            IParameterDefinition definition;
            if (!definitions.TryGetValue(parameterId, out definition))
            {
                definition = _provider.GetParameterDefinition(ecuType, parameterId);
                if (definition != null)
                {
                    definitions[parameterId] = definition;
                }
            }
            return definition;
        }

        /// <summary>
        /// J1939 broadcast definitions are keyed by PGN and SPN rather than by ECU type, and they
        /// are not cached.
        /// </summary>
        public IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnId, int spnId)
        {
            return _provider.GetJ1939BroadcastParameterDefinition(pgnId, spnId);
        }

        public bool IsParameterSupported(int ecuType, int parameterId)
        {
            return _provider.IsParameterSupported(ecuType, parameterId);
        }

        public bool IsParameterSupportedInArray(int ecuType, int parameterId, int arrayId)
        {
            return _provider.IsParameterSupportedInArray(ecuType, parameterId, arrayId);
        }

        public IParameterGroup GetNonStandardParameters()
        {
            return _provider.GetNonStandardParameters();
        }

        public IParameterGroup GetParameters(int ecuType)
        {
            return _provider.GetParameters(ecuType);
        }

        public bool ParameterHasRule(int parameterId, int ecuType, AccessType accessType)
        {
            return _provider.ParameterHasRule(parameterId, ecuType, accessType);
        }

        public bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction)
        {
            return _provider.IsParameterNonStandard(parameterId, detectType, userAction);
        }

        public string GetParameterConfigName(int parameterId)
        {
            return _provider.GetParameterConfigName(parameterId);
        }

        public int GetParameterId(string parameterConfigName)
        {
            return _provider.GetParameterId(parameterConfigName);
        }

        public IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType)
        {
            return _provider.GetRulesForParameter(parameterId, detectType, accessType);
        }

        public INonStandardParameterInfo GetNonStandardParameterInformation(int parameterId, int detectType)
        {
            return _provider.GetNonStandardParameterInformation(parameterId, detectType);
        }

        public IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType)
        {
            return _provider.GetParametersWithRules(ecuType, accessType);
        }

        public ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId)
        {
            return _provider.GetParameterDefinedBy(detectType, parameterId);
        }

        #endregion Interface Methods
    }

    /// <summary>
    /// Holds one feature id together with the sequence of its sub-feature ids; both are fixed at
    /// construction.
    /// </summary>
    internal class ParameterHierarchy
    {
        public readonly int FeatureId;
        public readonly IEnumerable<int> SubFeatureIds;
        public ParameterHierarchy(int featureId, IEnumerable<int> subFeatureIds) 
        { 
            FeatureId = featureId;
            SubFeatureIds = subFeatureIds;
        }
    }
}
