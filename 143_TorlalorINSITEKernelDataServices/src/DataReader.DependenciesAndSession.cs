using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal abstract partial class DataReader : ISubject
    {
        /// <summary>The dependencies of the parameter that its present values do not meet.</summary>
        public IList<IDependencyDefinition> CheckDependencies(int sourceAddress, int parameterId, DependencyEvaluator dependencyEvaluator)
        {
            return dependencyEvaluator.CheckDependencies(parameterId, sourceAddress);
        }

        /// <summary>Pre-GTIS4.5 ECUs carry no TIS, so none is enabled.</summary>
        public bool IsTISEnabled(int tisId, int connectionId, int ecuId)
        {
            return false;
        }

        /// <summary>Pre-GTIS4.5 ECUs have no two-dimensional parameters (tables).</summary>
        public ITable Read2DParameter(int sourceAddress, int parameterId, bool forceRead)
        {
            return null;
        }

        /// <summary>A group read still running ends with the session.</summary>
        public void SessionClosed()
        {
            GroupReadCancelled = true;
        }
    }
}
