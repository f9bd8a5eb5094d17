using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the parameter metadata.
    /// </summary>
    public interface IParameterMetadataProvider
    {
        IArrayDefinitions ArrayDefinitions { get; }

        IParameterGroup GetNonStandardParamaters();

        IParameterDefinition GetParameterDefinition(int ecuType, int parameterId);

        IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnID, int spnID);

        /// <summary>The protocol a parameter id belongs to, by its range of ids.</summary>
        Protocol GetProtocolForParameter(int parameterId);

        /// <summary>The CBF file that holds a parameter, by its protocol; empty for none.</summary>
        string GetCBFForParameter(int parameterId);

        IParameterGroup GetAllParameters(int ecuType);

        bool ParameterHasRule(int parameterId, int ECUType, AccessType accessType);

        bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction);

        string GetParameterConfigName(int parameterId);

        /// <summary>The id of the parameter with this configuration name; 0 for an unknown name.</summary>
        int GetParameterId(string parameterConfigName);

        IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType);

        INonStandardParameterInfo GetNonStandardParameterInfo(int parameterId, int detectType);

        ICoreIIArrayInformation GetCoreIIArrayInformation(int arrayId);

        IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType);

        ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId);
    }
}
