using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Builds the kernel's parameter objects for the evaluators and monitors (implemented by the
    /// data services' ParameterFactory).
    /// </summary>
    public interface IParameterFactory
    {
        /// <summary>A parameter with its definition and no value yet.</summary>
        IParameter CreateParameter(int parameterId);

        /// <summary>An empty value, not yet read, on the connection and protocol.</summary>
        IParameterValue CreateParameterValue(int connectionId, Protocol protocol);

        /// <summary>The values of the parameters, in their order.</summary>
        IParameterValues GenerateParameterValues(Protocol protocol, IList<IParameter> parameters);

        /// <summary>The parameter last read on the connection from the ECU; null when not read yet.</summary>
        IParameter GetParameter(int connectionId, int sourceAddress, int parameterId);

        /// <summary>Keeps the value read (an IParameterValue, or the value itself) as the parameter's.</summary>
        IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue);
    }
}
