using System;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.JALNOTEC.Kernel.ICLServices.Communication;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// Contains group information used in generating the combined parameter list.  Required for
	/// VPC 7.5/ECF application.
	/// </summary>
	internal struct GroupInfo
	{
		/// <summary>
		/// The monitor group
		/// </summary>
		public readonly IParameterGroup ParameterGroup;

		/// <summary>
		/// The ECU Id
		/// </summary>
		public readonly int ECUId;

		/// <summary>
		/// The client sampling rate
		/// </summary>
		public int SamplingRate;

		/// <summary>
		/// The type of trigger
		/// </summary>
		public readonly TriggerType TriggerType;

		/// <summary>
		/// SamplingRate is the only field left writable, so it can be changed after construction;
		/// since this is a struct, a change through a copy does not reach the stored instance.
		/// </summary>
		public GroupInfo(IParameterGroup parameterGroup, int ecuId, int samplingRate, TriggerType triggerType)
		{
			this.ParameterGroup = parameterGroup;
			this.ECUId = ecuId;
			this.SamplingRate = samplingRate;
			this.TriggerType = triggerType;
		}
	}

	/// <summary>
	/// Contains client information used in generating the combined parameter list.  Required for
	/// VPC 7.5/ECF application.
	/// </summary>
	internal struct ClientInfo
	{
		/// <summary>
		/// The ID of the client
		/// </summary>
		public readonly int ClientId;

		/// <summary>
		/// The type of trigger
		/// </summary>
		public readonly TriggerType TriggerType;

		/// <summary>
		/// The client sampling rate
		/// </summary>
		public readonly int SamplingRate;

		/// <summary>
		/// A callback function that should be called when a value is updated
		/// </summary>
		public readonly ValueUpdatedDelegate ValueUpdatedCallback;

		/// <summary>
		/// A callback function that should be called when read completes
		/// </summary>
		public readonly ReadCompleteDelegate ReadCompleteCallback;

		/// <summary>
		/// The trigger manager that is monitoring this trigger
		/// </summary>
		public readonly CustomTriggerManager TriggerManager;

		/// <summary>
		/// This is a struct, so setting LastEventFiredTime on a copy (for example one read from a
		/// collection) does not update the stored value.
		/// </summary>
		private DateTime lastEventFiredTime;
		
		public ClientInfo(int clientId, TriggerType triggerType, int samplingRate, ValueUpdatedDelegate valueUpdatedCallback, ReadCompleteDelegate readCompleteCallback, CustomTriggerManager customTriggerManager)
		{
			this.ClientId = clientId;
			this.TriggerType = triggerType;
			this.SamplingRate = samplingRate;
			this.ValueUpdatedCallback = valueUpdatedCallback;
			this.ReadCompleteCallback = readCompleteCallback;
			this.TriggerManager = customTriggerManager;
			// DateTime.MinValue means no event has fired on the custom trigger yet.
			this.lastEventFiredTime = DateTime.MinValue;
		}

		/// <summary>
		/// A <see cref="DateTime"/> that indicated the time that an event occured on a custom trigger.
		/// </summary>
		public DateTime LastEventFiredTime
		{
			get { return lastEventFiredTime; }
			set { lastEventFiredTime = value; }
		}
	}

	internal abstract partial class Utilities
	{
		/// <summary>
		/// These are static, so every Utilities instance and every caller shares the same
		/// connections, metadata services and connector.
		/// </summary>
		static private IConnections connections;
		static private ECMServicesAPI.IMetadataServices metadataServices;
		static private IConnector connector;

		/// <summary>
		/// Used by the log file to format timestamps, so it must be assigned before any sample,
		/// pause, removal or event is logged.
		/// </summary>
		static internal Utilities instance = null;

		public static IConnector Connector
		{
			get { return connector; }
			set { connector = value; }
		}

		public static IConnections Connections
		{
			get { return connections; }
			set { connections = value; }
		}

		public static ECMServicesAPI.IMetadataServices MetadataServices
		{
			get { return metadataServices; }
			set { metadataServices = value; }
		}

		/// <summary>
		/// A negative id maps to connection 0. Only ids returned by GetValidConnections are
		/// allowed; any other id throws InvalidCommunicationError.
		/// </summary>
		public static IConnection GetConnection(int connectionId)
		{
			if (connectionId < 0)
				connectionId = 0;

			int[] validConnections = GetValidConnections();
			for (int i = 0; i < validConnections.Length; i++)
			{
				if (validConnections[i] == connectionId)
				{
					return connections.Get(connectionId);
				}
			}
			// Building the error message reads the refused connection's name.
			throw new InvalidCommunicationError(Messages.UtilitiesAccessToConnectionNotAllowed, connectionId, connections.Get(connectionId).Name);
		}

		/// <summary>
		/// Access is checked against GetValidSystems rather than GetValidConnections. Without
		/// MetadataServices this throws a configuration error before any check is made.
		/// </summary>
		public static ISystem GetSystem(int connectionId)
		{
			if (connectionId < 0)
				connectionId = 0;

			if (MetadataServices != null)
			{
				int[] validSystems = GetValidSystems();
				for (int i = 0; i < validSystems.Length; i++)
				{
					if (validSystems[i] == connectionId)
					{
					return connections.Get(connectionId).Systems[0];
					}
				}
				throw new InvalidCommunicationError(Messages.UtilitiesAccessToConnectionNotAllowed, connectionId, connections.Get(connectionId).Name);
			}
			throw new InvalidServicesConfigurationError(Messages.MonitorServicesConfigurationMetadataAccessMissing);
			}

		public static int GetSourceAddress(int connectionId, int ecuId)
		{
			return GetSystem(connectionId).GetECU(ecuId).SourceAddress;
		}

		/// <summary>
		/// Same rules as GetConnection: a negative id becomes 0 and only valid connections are
		/// accepted. It also throws when MetadataServices has not been set.
		/// </summary>
		public static ConnectionType GetConnectionType(int connectionId)
		{
			if (connectionId < 0)
				connectionId = 0;

			if (MetadataServices != null)
			{
				int[] validConnections = GetValidConnections();
				for (int i = 0; i < validConnections.Length; i++)
				{
					if (validConnections[i] == connectionId)
					{
						return connections.Get(connectionId).ConnectionType;
					}
				}
				throw new InvalidCommunicationError(Messages.UtilitiesAccessToConnectionNotAllowed, connectionId, connections.Get(connectionId).Name);
			}
			throw new InvalidServicesConfigurationError(Messages.MonitorServicesConfigurationMetadataAccessMissing);
		}

		/// <summary>
		/// parameterObject is assigned only on the success path; every other path ends in an
		/// exception.
		/// </summary>
		public static Protocol GetProtocolForParameter(int connectionId, int parameterId, out object parameterObject)
		{
			if (connectionId < 0)
				connectionId = 0;

			if (MetadataServices != null)
			{
				int[] validSystems = GetValidSystems();
				for (int i = 0; i < validSystems.Length; i++)
				{
					if (validSystems[i] == connectionId)
					{
						parameterObject = parameterId;
						// A J1939 connection uses J1939; every other connection type uses the ICL
						// datalink.
						return connections.Get(connectionId).ConnectionType == ConnectionType.J1939? Protocol.J1939 : Protocol.ICL;
					}
				}
				throw new InvalidCommunicationError(Messages.UtilitiesAccessToParameterWithConnectionNotAllowed, parameterId, connectionId, connections.Get(connectionId).Name);
			}
			throw new InvalidServicesConfigurationError(Messages.MonitorServicesConfigurationMetadataAccessMissing);
		}

		public static int GetParameterId(string parameter)
		{
			if (MetadataServices != null)
				return MetadataServices.GetPCFGParameterID(parameter);
			throw new InvalidServicesConfigurationError(Messages.MonitorServicesConfigurationMetadataAccessMissing);
		}
	}
}
