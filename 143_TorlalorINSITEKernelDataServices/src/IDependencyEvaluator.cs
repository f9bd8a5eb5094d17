using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// The dependencies of the parameters of one connection (read and write blocks, limits,
    /// desired values) for the pre-GTIS4.5 kernel, on its value and reader types.
    /// </summary>
    internal interface IDependencyEvaluator
    {
        int ConnectionId { get; }

        IReader Reader { get; set; }

        bool IsReadBlocked(int sourceAddress, int parameterId);

        bool IsReadBlocked(int parameterId, out int actualSourceAddress);

        bool IsWriteBlocked(int sourceAddress, int parameterId);

        bool IsWritable(int sourceAddress, int parameterId);

        IParameterValue GetUpperLimit(int sourceAddress, int parameterId);

        IParameterValue GetLowerLimit(int sourceAddress, int parameterId);

        IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress);

        IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds);

        bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue);

        T GetDesiredValue<T>(int sourceAddress, int parameterId);

        bool HasDesiredValue(int sourceAddress, int parameterId);

        bool ClearDesiredValue(int sourceAddress, int parameterId);
    }
}
