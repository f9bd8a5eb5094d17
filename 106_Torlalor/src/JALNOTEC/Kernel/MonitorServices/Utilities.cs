using System;
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Value type: copies are independent, so a changed SamplingRate must be written back to
    /// wherever the struct is stored.
    /// </summary>
    internal struct ParameterInfo
	{
		public readonly int ParameterId;
		public readonly int ECUId;
		/// <summary>
		/// Left writable so the rate can be updated after creation; the ID fields and TriggerType
		/// stay fixed.
		/// </summary>
		public int SamplingRate;
		public readonly TriggerType TriggerType;
		/// <summary>The performance-test parameter evaluated for the client, or null.</summary>
		public IParameter PerformanceTestParameter;
		/// <summary>Whether the client also gets the values read while a performance test evaluates.</summary>
		public bool EvaluateOverRead;

		public ParameterInfo(int parameterId, int ecuId, int samplingRate, TriggerType triggerType)
		{
			ParameterId = parameterId;
			ECUId = ecuId;
			SamplingRate = samplingRate;
			TriggerType = triggerType;
		}
	}

	/// <summary>
	/// Same shape as ParameterInfo but keyed by a parameter group; the struct copy still shares the
	/// one group object.
	/// </summary>
	internal struct GroupInfo
	{
		public readonly IParameterGroup ParameterGroup;
		public readonly int ECUId;
		public int SamplingRate;
		public readonly TriggerType TriggerType;

		public GroupInfo(IParameterGroup parameterGroup, int ecuId, int samplingRate, TriggerType triggerType)
        {
			ParameterGroup = parameterGroup;
			ECUId = ecuId;
			SamplingRate = samplingRate;
			TriggerType = triggerType;
		}
	}

	/// <summary>
	/// A client of a monitored item: its callbacks and settings, fixed at construction, and the
	/// firing state the item keeps for it.
	/// </summary>
	internal class ClientInfo
	{
		public readonly int ClientId;
		public readonly TriggerType TriggerType;
		public readonly int SamplingRate;
		public readonly ValueUpdatedDelegate ValueUpdatedCallback;
		public readonly ValueUpdatedDelegate NonStandardValueUpdatedCallback;
		public readonly ReadCompleteDelegate ReadCompleteCallback;
		// Custom Trigger related
		public readonly CustomTriggerManager TriggerManager;
		private DateTime _lastEventFiredTime;
		public DateTime LastEventFiredTime
		{
			get { return _lastEventFiredTime; }
			set { _lastEventFiredTime = value; }
		}

		/// <summary>The client id.</summary>
		public int Key { get { return ClientId; } }
		/// <summary>The monitored parameter's settings for this client.</summary>
		public ParameterInfo Value;
		public ValueUpdatedDelegate CallbackFunction { get { return ValueUpdatedCallback; } }
		public int RequestId;
		public int CustomTriggerId;
		public string LocaleAbbreviation;
		public bool HasFiredOnce;
		public bool SamplingRateChanged;
		public bool IgnoreIdenticalValues;
		/// <summary>Milliseconds until the next time-triggered callback.</summary>
		public double TimeToFire;
		public TimeSpan TimeToFirePerfEvaluator;
		public bool IsEvaluating;
		public IEvaluator ActiveEvaluator;
		public IEvaluator PerfTestEvaluator;

		public ClientInfo(int clientId, TriggerType triggerType, int samplingRate
						, ValueUpdatedDelegate valueUpdatedCallback
						, ValueUpdatedDelegate nonStandardValueUpdatedCallback
						, ReadCompleteDelegate readCompleteCallback
						, CustomTriggerManager customTriggerManager)
		{
			ClientId = clientId;
			TriggerType = triggerType;
			SamplingRate = samplingRate;
			ValueUpdatedCallback = valueUpdatedCallback;
			NonStandardValueUpdatedCallback = nonStandardValueUpdatedCallback;
			ReadCompleteCallback = readCompleteCallback;
			TriggerManager = customTriggerManager;
			// MinValue means no event has fired yet, so any first comparison against the current
			// time treats the client as overdue.
			_lastEventFiredTime = DateTime.MinValue;
		}
	}

    public struct BroadcastMonitorClientInfo
    {
        public int ClientID;
        public EventHandler<MonitorParameterReceivedEventArgs> BroadcastParameterValueReceived;
        public int ParameterID;
        public int SamplingRate;
        public TriggerType TriggerType;
        public ValueUpdatedDelegate MonitorCallback;
        public int CustomTriggerId;
        public string LocaleAbbreviation;
        /// <summary>
        /// Exposed without a setter, but the list is the caller's own instance, so changes made
        /// through either reference are seen by both.
        /// </summary>
        private List<string> _parameters;
        public List<string> MonitorParameters
        {
            get { return _parameters; }
        }

        public BroadcastMonitorClientInfo(int clientId, List<string> parameters, EventHandler<MonitorParameterReceivedEventArgs> paramValueReceived)
        {
            ClientID = clientId;
            _parameters = parameters;
            BroadcastParameterValueReceived = paramValueReceived;
        }


    }

	/// <summary>
	/// Provides uitlity methods that make use of the Connections, Communication and Metadata Services kernel modules.
	/// </summary>
	internal abstract class Utilities
	{
		private static IConnections _connections;
        private static IMetadataServices _metadataServices;
        private static IParameterMetadataProvider _parameterMetadataProvider;
		private static IConnector _connector;
		private static IDataServices _dataServices;
		private static IParameterFactory _parameterFactory;

		#region Properties

		/// <summary>
		/// The Connector service.
		/// </summary>
		public static IConnector Connector
		{
			get { return _connector; }
			set { _connector = value; }
		}

		public static IConnections Connections
		{
			get { return _connections; }
			set { _connections = value; }
		}

		public static IMetadataServices MetadataServices
		{
			get { return _metadataServices; }
			// Assigning metadata services also refreshes the parameter metadata provider;
			// assigning null leaves the previous provider in place.
			set
			{
				_metadataServices = value;
				if (_metadataServices != null)
					_parameterMetadataProvider = _metadataServices as IParameterMetadataProvider;
			}
		}

		public static IParameterMetadataProvider ParameterMetadataProvider
		{
			get { return _parameterMetadataProvider; }
            // A direct set here can make the provider differ from
            // MetadataServices.ParameterMetadataProvider until the next MetadataServices
            // assignment.
            set { _parameterMetadataProvider = value; }
		}

		public static IDataServices DataServices
		{
			get { return _dataServices; }
			set { _dataServices = value; }
		}

		/// <summary>Makes the parameters whose values are read.</summary>
		public static IParameterFactory ParameterFactory
		{
			get { return _parameterFactory; }
			set { _parameterFactory = value; }
		}

		#endregion Properties

		/// <summary>
		/// Returns the data acquisition service for the ECU specified by the connection and ECU IDs.
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="ecuId"></param>
		/// <returns></returns>
		public static IDataService GetDataService(int connectionId, int ecuId)
		{
			IDataService dataService = null;
			if (Connections != null)
			{
				IConnection connection = Connections.GetConnection(connectionId);
				if (connection != null)
				{
					ISystem system = connection.Systems.FirstOrDefault();
					if (system != null)
					{
						dataService = DataServices.OfType<IECUDataService>().FirstOrDefault(service => service.ECUId == ecuId);
					}
				}
			}

			return dataService;
		}

		/// <summary>
		/// Returns the Connection represented by the specified connection ID.
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public static IConnection GetConnection(int connectionId)
		{
			IConnection connection = null;
			if (Connections != null)
				connection = Connections.GetConnection(connectionId);
			return connection;
		}

		/// <summary>
		/// Returns the System the specified connection represents.
		/// </summary>
		/// <param name="connectionId">The connection ID.</param>
		/// <returns><see cref="ISystem"/> the connection represents, or <code>null</code> if the connection is invalid.</returns>
		public static ISystem GetSystem(int connectionId)
		{
			ISystem system = null;
			IConnection connection = GetConnection(connectionId);
			if (connection != null)
				system = connection.Systems.FirstOrDefault();
			return system;
		}

		/// <summary>
		/// Returns the ECU permanent source address for the specified connection and the ECU runtime ID.
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="ecuId"></param>
		/// <returns></returns>
		public static int GetSourceAddress(int connectionId, int ecuId)
        {
            ISystem system = GetSystem(connectionId);
            if (system != null)
            {
                IECU ecu = system.GetECU(ecuId);
                if (ecu != null)
                {
                    // The ECU signature and its permanent source address entry are used without a
                    // null check, unlike the system and ECU lookups above.
                    return ecu.SourceAddress;
                }
            }
            // Callers must treat 0 as "not found" because it doesn't name a real source address.
            return 0;  // 0 is an invalid Source Address
        }

		/// <summary>
		/// Returns the connection type for the specified connection ID.
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public static ConnectionType GetConnectionType(int connectionId)
		{
			ISystem system = GetSystem(connectionId);
			if (system != null)
			{
				IConnection connection = GetConnection(connectionId);
				if (connection != null)
				{
					return connection.ConnectionType;
				}
			}
			return ConnectionType.Unknown;
		}

		/// <summary>
		/// Gets the protocol used to retrieve the specified parameter.
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="parameterId"></param>
		/// <param name="parameterObject">Contains the parameter object in question.</param>
		/// <returns>Protocol of the specified parameter.</returns>
		public static Protocol GetProtocolForParameter(int connectionId, int parameterId, out object parameterObject)
		{
			ISystem system = GetSystem(connectionId);
			if (system != null)
			{
				// The connection's type gives the protocol its parameters are read with.
				parameterObject = parameterId;
				switch (GetConnectionType(connectionId))
				{
					case ConnectionType.Simulator: return Protocol.Simulator;
					case ConnectionType.Image: return Protocol.Image;
					default: return Protocol.J1939;
				}
			}

			// The out parameter must be assigned on every path; null here goes with
			// Protocol.Unknown.
			parameterObject = null;
			return Protocol.Unknown;
		}

		/// <summary>
		/// Returns the ID of the specified parameter.
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public static int GetParameterId(string parameter)
		{
			// 0 is returned when metadata services are unset or the name is unknown, so it serves
			// as the not-found ID.
			int parameterId = 0;
			if (MetadataServices != null)
			{
				parameterId = MetadataServices.GetPCFGParameterID(parameter);
			}
			return parameterId;
		}

		/// <summary>
		/// Determines if the specified parameter is non-standard. A parameter is non-standard if it is not defined in the ECU Semantics database.
		/// </summary>
		/// <param name="connectionId">Active connection ID.</param>
		/// <param name="sourceAddress">Source address of the ECU.</param>
		/// <param name="parameterId">Parameter ID of parameter to test.</param>
		/// <param name="userAction">Specifies action to take if parameter is non-standard.</param>
		/// <returns><code>true</code> if parameter is non-standard.</returns>
		public static bool IsParameterNonStandard(int connectionId, int sourceAddress, int parameterId, NonStandardEntityUserAction userAction)
		{
            // Every parameter is reported as standard, and userAction is never acted on.
            return false;
		}

		/// <summary>
		/// Gets the name of the parameter as specified in the configuration file.
		/// </summary>
		/// <param name="parameterID"></param>
		/// <returns></returns>
		public static string GetParameterConfigName(int parameterID)
		{
			// Unlike GetParameterId, this reads MetadataServices without checking for null, so it
			// throws if the services were never assigned.
			return MetadataServices.GetPCFGParameterName(parameterID);
		}
    }
}
