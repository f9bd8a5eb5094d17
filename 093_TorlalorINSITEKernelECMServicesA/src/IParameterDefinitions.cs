using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>The parameter definitions of the metadata.</summary>
    [ComVisible(true)]
    public interface IParameterDefinitions
    {
        IParameterDefinition GetParameterDefinition(int ecuType, int parameterId);

        IParameterDefinition GetJ1939BroadcastParameterDefinition(int pgnId, int spnId);

        bool IsParameterSupported(int ecuType, int parameterId);

        bool IsParameterSupportedInArray(int ecuType, int parameterId, int arrayId);

        /// <summary>The non-standard parameters of the metadata.</summary>
        IParameterGroup GetNonStandardParameters();

        /// <summary>All parameters the metadata defines for an ECU type.</summary>
        IParameterGroup GetParameters(int ecuType);

        bool ParameterHasRule(int parameterId, int ecuType, AccessType accessType);

        bool IsParameterNonStandard(int parameterId, int detectType, NonStandardEntityUserAction userAction);

        /// <summary>The name of the parameter in the configuration; null for an unknown id.</summary>
        string GetParameterConfigName(int parameterId);

        /// <summary>The id of the parameter with this configuration name; 0 for an unknown name.</summary>
        int GetParameterId(string parameterConfigName);

        IEnumerable<IParameterRule> GetRulesForParameter(int parameterId, int detectType, AccessType accessType);

        INonStandardParameterInfo GetNonStandardParameterInformation(int parameterId, int detectType);

        IParameterGroup GetParametersWithRules(int ecuType, AccessType accessType);

        ParameterDefinitionType GetParameterDefinedBy(int detectType, int parameterId);
    }
}
