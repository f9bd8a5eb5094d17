using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Hands out the dependency definition provider and the non-standard entity evaluator of each
    /// connection.
    /// </summary>
    public interface IEvaluatorServices
    {
        void Initialize(IMetadataServices metadataServices, IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IConnections connections, IConnector connector, IDataServices dataServices, IParameterFactory parameterFactory);

        IDependencyDefinitionProvider GetDependencyDefinitionProvider(int connectionId);

        INonStandardEntityEvaluator GetNonStandardEntityEvaluator(int connectionId);
    }
}
