using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// Answers the data service's dependency questions through the connection's dependency
    /// definition provider (the evaluator services). A connection without a provider has no
    /// dependencies: nothing is blocked and no TIS is supported.
    /// </summary>
    internal class DependencyEvaluator
    {
        private readonly IDependencyDefinitionProvider _provider;

        public DependencyEvaluator(IDependencyDefinitionProvider provider)
        {
            _provider = provider;
        }

        public IDependencyDefinitionProvider Provider
        {
            get { return _provider; }
        }

        public bool IsReadBlocked(int sourceAddress, int parameterId)
        {
            return _provider != null && _provider.IsReadBlocked(sourceAddress, parameterId);
        }

        public bool IsWriteBlocked(int sourceAddress, int parameterId)
        {
            return _provider != null && _provider.IsWriteBlocked(sourceAddress, parameterId);
        }

        /// <summary>The dependency definitions that block a write of the parameter now; empty when none.</summary>
        public IList<IDependencyDefinition> CheckDependencies(int sourceAddress, int parameterId)
        {
            IList<IDependencyDefinition> dependencies = _provider == null ? null : _provider.CheckDependencies(parameterId, sourceAddress);
            return dependencies ?? new List<IDependencyDefinition>();
        }

        public IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds)
        {
            return _provider == null ? new List<int>() : _provider.CheckGroupWriteDependencies(sourceAddress, ref parameterIds);
        }

        public bool IsTISSupported(int sourceAddress, int tisId)
        {
            return _provider != null && _provider.IsTISSupported(sourceAddress, tisId);
        }
    }
}
