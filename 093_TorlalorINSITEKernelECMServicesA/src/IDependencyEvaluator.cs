using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Evaluates the parameter dependencies of the controllers of one pre-GTIS4.5 connection
    /// (from its ICL data or its image): read and write blocks, limits and desired values.
    /// </summary>
    public interface IDependencyEvaluator
    {
        int ConnectionId { get; }

        Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45.IReader Reader { get; set; }

        bool IsReadBlocked(int sourceAddress, int parameterId);

        bool IsReadBlocked(int parameterId, out int actualSourceAddress);

        bool IsWriteBlocked(int sourceAddress, int parameterId);

        bool IsWritable(int sourceAddress, int parameterId);

        IParameterValue GetLowerLimit(int sourceAddress, int parameterId);

        IParameterValue GetUpperLimit(int sourceAddress, int parameterId);

        IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress);

        IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds);

        bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue);

        T GetDesiredValue<T>(int sourceAddress, int parameterId);

        bool HasDesiredValue(int sourceAddress, int parameterId);

        bool ClearDesiredValue(int sourceAddress, int parameterId);
    }
}
