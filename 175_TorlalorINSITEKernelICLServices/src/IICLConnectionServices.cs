/*
 * Declares the services for connections of ICL modules and for the token values of the sources on
 * them. A module is connected with the modules already identified, or to the simulator, and later
 * disconnected. Between those calls, single tokens, lists of tokens and arrays of a source are
 * read and written by module id and source address.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.ICLServices
{
    /// <summary>
    /// Connections of ICL modules (a datalink adapter or the ICL simulator) and the token values of
    /// their sources (ECUs, by source address).
    /// </summary>
    public interface IICLConnectionServices
    {
        void Connect(IDictionary<int, ECUIdentifyInfo> identifiedModules, int moduleId, IConnectionConfiguration configuration);

        void PrepareConnection(int moduleId, int sourceAddress);

        void Disconnect(int moduleId);

        void PingModule(int moduleId, int sourceAddress);

        IParameterValue GetParameterValue(int moduleId, int sourceAddress, int token);

        void SetParameterValue(int moduleId, int sourceAddress, int token, object value);

        IParameterValue GetArrayValue(int moduleId, int sourceAddress, int arrayId);

        IParameterValues GetParameterValues(int moduleId, int sourceAddress, IList<int> tokens, out IList<int> failedTokens);

        IList<int> SetParameterValues(int moduleId, int sourceAddress, IDictionary<int, object> values);

        object GetDataServer(int moduleId, int sourceAddress);

        object GetDeviceControl(int moduleId, int sourceAddress);

        /// <summary>
        /// The list of source addresses comes first and the module id second, the reverse of the
        /// order every other member here takes.
        /// </summary>
        void RemoveModules(IList<int> sourceAddresses, int moduleId);

        ISystemProperties ConnectToSimulator(int moduleId, ISimulatorConnectionConfiguration configuration);

        void RevalidateModule(int moduleId, int sourceAddress);

        string GetFirmwareVersion(int moduleId);
    }
}
