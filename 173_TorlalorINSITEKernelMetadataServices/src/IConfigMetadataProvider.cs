using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions on the ECU configuration metadata (features, dependencies).
    /// </summary>
    public interface IConfigMetadataProvider
    {
        /// <summary>The name of the parameter in the configuration; null for an unknown id.</summary>
        string GetParameterConfigName(int parameterId);

        /// <summary>A path for a temporary PCFG file.</summary>
        string GetTemporaryPCFGFilePath();

        /// <summary>The TIS with this id; null for an unknown id.</summary>
        ITISInformation GetTISInformation(int TISId);

        /// <summary>What the configuration says of a parameter; null for an unknown id.</summary>
        IConfigParameterInformation GetParameterInformation(int parameterId);

        /// <summary>What the configuration says of an operation; null for an unknown id.</summary>
        IConfigOperationInformation GetOperationInformation(int operationId);

        /// <summary>The id of the parameter with this configuration name; 0 for an unknown name.</summary>
        int GetParameterId(string parameterConfigName);
    }
}
