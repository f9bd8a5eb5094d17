/*
 * Declares per-connection checks over parameters and TIS ids, keyed by source address and
 * parameter id. Its four desired-value members have the same signatures as IDesiredValueManager's.
 * Reader can be set as well as read.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Answers, for the controllers of one connection, whether a TIS is supported, whether a
    /// parameter may be read or written, and keeps the desired values of parameters.
    /// </summary>
    public interface IDependencyDefinitionProvider
    {
        IReader Reader { get; set; }

        bool IsTISSupported(int sourceAddress, int tisId);

        bool IsReadBlocked(int sourceAddress, int parameterId);

        /// <summary>
        /// This overload takes no source address. The out argument gives back the source address
        /// the answer applies to.
        /// </summary>
        bool IsReadBlocked(int parameterId, out int actualSourceAddress);

        bool IsWriteBlocked(int sourceAddress, int parameterId);

        bool IsWritable(int sourceAddress, int parameterId);

        bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue);

        T GetDesiredValue<T>(int sourceAddress, int parameterId);

        bool HasDesiredValue(int sourceAddress, int parameterId);

        bool ClearDesiredValue(int sourceAddress, int parameterId);

        IParameterValue GetLowerLimit(int sourceAddress, int parameterId);

        IParameterValue GetUpperLimit(int sourceAddress, int parameterId);

        IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress);

        /// <summary>
        /// parameterIds is passed by ref, so the call may replace the caller's list as well as
        /// return a separate list of ids.
        /// </summary>
        IList<int> CheckGroupReadDependencies(int sourceAddress, ref IList<int> parameterIds);

        IList<int> CheckGroupWriteDependencies(int sourceAddress, ref IList<int> parameterIds);
    }
}
