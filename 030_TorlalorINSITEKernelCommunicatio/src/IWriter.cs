/*
 * Declares writes for one connection, exposed through ConnectionId: a single value, a dictionary
 * of parameter-to-value pairs, a field within a parameter, or one array element by index, each
 * aimed at a source address and protocol.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface IWriter
    {
        int ConnectionId { get; }
        void SetParameterValue(object parameter, object value, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol);

        IEnumerable<object> SetParametersValues(IDictionary<object, object> paramValues, int sourceAddress, Protocol protocol);
        void SetFieldParameterValue(object parameter, object fieldParameter, object value, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol);
        void SetArrayValueByIndex(object parameter, object index, object value, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol);
    }


}
