// Temporary declarations for the data services (114) while the parts that own these types are
// brought in side by side; the lead replaces them with the owners' versions at merge.
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    // META (shaped after 123's ParameterDefinition).
    public interface IParameterDefinition
    {
        int Id { get; }

        string Name { get; }

        int Decimal { get; }

        int EnumerationId { get; }

        int UnitFamilyId { get; }

        int UnitId { get; }
    }

    // META.
    public interface IArrayDefinition
    {
    }

    // META.
    public interface ICoreIIArrayInformation
    {
    }
}

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    // EVAL (073's EvaluatorServices).
    public interface IEvaluatorServices
    {
        void Initialize(IMetadataServices metadataServices, IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IConnections connections, IConnector connector, IDataServices dataServices, IParameterFactory parameterFactory);

        IDependencyDefinitionProvider GetDependencyDefinitionProvider(int connectionId);

        INonStandardEntityEvaluator GetNonStandardEntityEvaluator(int connectionId);
    }

    // EVAL (073's EvaluatorServices; no provider or evaluator is registered here).
    public class EvaluatorServices : IEvaluatorServices
    {
        public void Initialize(IMetadataServices metadataServices, IParameterMetadataProvider parameterMetadataProvider, IConfigMetadataProvider configMetadataProvider,
            IConnections connections, IConnector connector, IDataServices dataServices, IParameterFactory parameterFactory)
        {
        }

        public IDependencyDefinitionProvider GetDependencyDefinitionProvider(int connectionId)
        {
            return null;
        }

        public INonStandardEntityEvaluator GetNonStandardEntityEvaluator(int connectionId)
        {
            return null;
        }
    }

    // EVAL (shaped after 073's DependencyDefinitionProvider).
    public interface IDependencyDefinitionProvider
    {
        bool IsTISSupported(int sourceAddress, int tisId);

        bool IsReadBlocked(int sourceAddress, int parameterId);

        bool IsWriteBlocked(int sourceAddress, int parameterId);

        bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue);

        bool ClearDesiredValue(int sourceAddress, int parameterId);

        IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress);

        IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds);
    }

    // EVAL.
    public interface INonStandardEntityEvaluator
    {
    }

    // EVAL (073's NonStandardEntityEvaluator).
    class NonStandardEntityEvaluator : INonStandardEntityEvaluator
    {
    }
}
