using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// This class contains the implementation for the abstracted method
    /// which must be implemented for each communication protocol.
    /// </summary>
    internal abstract class CommunicationImplementor
    {
        //Connects to the specified ECM and returns the ECM system properties.
        public abstract ISystemProperties Connect(int connectionId, IConnectionConfiguration configuration);

        /// <summary>
        /// Readies the given connection for traffic with the module at sourceAddress before any
        /// read, write or operation is sent to it.
        /// </summary>
        public abstract void PrepareConnection(int connectionId, int sourceAddress);

        //Disconnects from the specified ECM.
        public abstract void Disconnect(int connectionId);

        /// <summary>
        /// Checks that the module at sourceAddress answers on the given protocol, without reading
        /// or writing any parameter.
        /// </summary>
        public abstract void PingECU(int connectionId, int sourceAddress, Protocol protocol);

        //Gets the specified parameter value
        public abstract IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter);

        //Gets the specified DM30 Data value
        public abstract List<string> GetDM30MessageValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> snpData);

        //Sets the specified parameter value
        public abstract void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value);

        //Gets the specified parameter values
        public abstract IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters);

        //Sets the specified parameter values
        public abstract void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters);

        //Runs the specified operation.
        public abstract int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs);

        //Gets array data for specified array
        public abstract IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId);

        //Sets the specific parameter of a parameter (e.g., gets <100>1.0)
        public abstract void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value);

        //Removes 1 or more modules from the saved list of physical addresses that have been discovered since instantiation of the communication library
        public abstract void RemoveModules(IList<int> sourceAddress, int connectionId);

        //Sets the specified element value in the specified array
        public abstract void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index);

        /// <summary>
        /// This overload returns nothing, unlike the other Connect, and receives the ISystem to
        /// work with.
        /// </summary>
        public abstract void Connect(int connectionId, IConnectionConfiguration configuration, ISystem system);

        /// <summary>
        /// Opens a J1939 broadcast connection on the given connection id, separate from the request
        /// and response connection opened by Connect.
        /// </summary>
        public abstract void OpenJ1939BroadcastConnection(int connectionId, IConnectionConfiguration connectionConfig);

        /// <summary>
        /// Values for the listed parameters are passed to paramValueReceivedCallback as they are
        /// received, until StopBroadcastMonitoring is called for the same conID.
        /// </summary>
        public abstract void StartBroadcastMonitoring(int conID, List<string> parametersForMonitoring, ParameterValueReceived paramValueReceivedCallback);

        /// <summary>
        /// Ends monitoring started by StartBroadcastMonitoring for this conID.
        /// </summary>
        public abstract void StopBroadcastMonitoring(int conID);
        /// <summary>
        /// Reads a single data plate item, named by its integer id instead of a parameter object.
        /// </summary>
        public abstract IParameterValue GetDataPlateParameterValue(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem);
        /// <summary>
        /// Returns a table read as a two-dimensional array sized by the element counts, for example
        /// 4 by 3 gives 12 values for zParameter in tableName.
        /// </summary>
        public abstract IParameterValue[,] Get2DParameterValue(int connectionId, int sourceAddress, Protocol protocol, object zParameter, string tableName, short xElementCount, short yElementCount);

        /// <summary>
        /// Takes a single pairing of two strings for a parameter.
        /// </summary>
        public abstract void SetCBFForParameter(KeyValuePair<string, string> cbfToParam);
    }
}
