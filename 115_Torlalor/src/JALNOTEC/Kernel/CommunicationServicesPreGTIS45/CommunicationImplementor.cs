/*
 * Defines the operations a protocol backend must supply to talk to modules: connecting, preparing,
 * pinging, reading and writing parameters and arrays, running operations and removing modules.
 * Every operation takes a connection id, and most also take a module source address, so one
 * instance serves several connections. SelectECM is the only concrete logic: it runs the
 * subclass's PrepareConnection and then stores an ECMInstance built from this implementor and the
 * same arguments.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    internal abstract class CommunicationImplementor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CommunicationImplementor()
        {
        }

        public abstract ISystemProperties Connect(int connectionId, IConnectionConfiguration configuration);

        public abstract void PrepareConnection(int connectionId, int sourceAddress);

        public abstract void Disconnect(int connectionId);

        public abstract void PingECU(int connectionId, int sourceAddress);

        public abstract IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter);

        public abstract void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value);

		public abstract IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol , IEnumerable<object> parameters , out IEnumerable<object> unreadParameters);

		public abstract void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters);

		public abstract IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId);

		public abstract void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value);

		/// <summary>
		/// The list of addresses comes before the connection id here, unlike the other members.
		/// </summary>
		public abstract void RemoveModules(IList<int> sourceAddress , int connectionId);

		public abstract void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index);

		/// <summary>
		/// This overload takes modules already identified, keyed by int, and returns nothing, while
		/// the other Connect returns the system properties.
		/// </summary>
		public abstract void Connect( IDictionary<int, ECUIdentifyInfo> ecuIdentifyInfos, int connectionId, IConnectionConfiguration configuration);

		/// <summary>
		/// Runs an operation of the module; returns 0 when it succeeded, else the error code.
		/// </summary>
		public abstract int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs);

		/// <summary>
		/// Firmware version of the datalink adapter of the connection.
		/// </summary>
		public abstract string GetFirmwareVersion(int connectionId);

		/// <summary>
		/// The module the request being processed addresses, chosen by SelectECM.
		/// </summary>
		public ECMInstance ECMInstance { get; private set; }

		/// <summary>
		/// The origin labels are fixed strings, the same for every instance and subclass.
		/// </summary>
		public string MessageOriginService
		{
			get { return "CommunicationServices"; }
		}

		public string MessageOriginCategory
		{
			get { return "Datalink"; }
		}

		/// <summary>
		/// Prepares the connection to the module and makes it the ECMInstance the next request
		/// reads and writes.
		/// </summary>
		internal void SelectECM(int connectionId, int sourceAddress, Protocol protocol)
		{
			// PrepareConnection runs first, so if it throws, ECMInstance keeps its previous value.
			PrepareConnection(connectionId, sourceAddress);
			// Each call replaces the stored instance; the library manager keeps a single J1939
			// implementor, so this one value is shared across all connections.
			ECMInstance = new ECMInstance(this, connectionId, sourceAddress, protocol);
		}
    }
}
