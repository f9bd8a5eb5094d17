using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ICLServices
{
    /// <summary>
    /// Token metadata of the ICL module definitions; a definition id is the ICL detect type of an ECU.
    /// </summary>
    public interface IICLMetadataProvider
    {
        /// <summary>Opens the module definitions of the ICL data-files folder.</summary>
        void Initialize(string iclDatafilesFolderPath);

        IParameterProperties GetTokenProperties(int token, int definitionId);

        IList<int> GetUsages(int definitionId);

        IList<int> GetTokens(int definitionId);

        IList<int> GetArrays(int definitionId);

        IList<int> GetTokensForUsage(int usageId, int definitionId);

        IList<int> GetTokensForArray(int arrayId, int definitionId);

        IList<IDependencyDefinition> GetDependencyInfo(int token, int definitionId);
    }
}
