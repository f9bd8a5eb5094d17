/*
 * Keeps the data services of all connections in one list, and also maps each connection id to its
 * latest ECU data service so that subscriptions can be routed by connection. The constructor fills
 * static state on ParameterFactory and ValueConverter, then creates evaluator services that
 * receive this object and the connection-0 parameter factory. Adding a service needs an open
 * connection. It takes that connection's reader, writer and operator from the connector, and the
 * evaluators' dependency provider and non-standard entity evaluator for the same connection.
 * Subscription calls resolve the connection through the map and forward to that service, while
 * Remove closes a service and drops it from both the list and the map.
 */
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace Torlalor.INSITE.Kernel.DataServices
{
	/// <summary>
	/// Inheriting List&lt;IDataService&gt; makes the instance itself the store of services: Get
	/// uses its Find, Remove uses its Remove, and both Add methods append with base.Add.
	/// </summary>
	public class DataServices : List<IDataService>, IDataServices
	{
		#region Fields

		private Torlalor.INSITE.Kernel.ECMServicesAPI.IMetadataServices _metadataServices;

		private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections _connections;

		private Torlalor.INSITE.Kernel.CommunicationServices.IConnector _connector;

		private IEvaluatorServices _evaluatorServices;

		/// <summary>
		/// Only AddECUDataService writes entries here, one per connection id, and a later addition
		/// replaces the earlier one. Remove deletes every entry that points to the removed service.
		/// </summary>
		private Dictionary<int, Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService> _connectionIdToDataServiceDictionary;

		private IParameterFactory _parameterFactory;

		private Dictionary<int, List<Action<int, IParameterValueGroup>>> _onOperationExecutedList;

		private Dictionary<int, List<Action<int, object, bool>>> _onParameterWriteList;

		private Dictionary<int, Func<int, bool>> _checkOperationExecuteCallbacks;

		private Dictionary<int, ExecuteOperationDelegate> _operationExecuteCallbacks;

		#endregion Fields

		#region Public Methods

		/// <summary>
		/// NoInlining keeps this method in its own stack frame, and the same attribute recurs on
		/// the members below. The parameter metadata gives the parameters their definitions and
		/// the metadata's enumerations their texts; the evaluator services made here give each
		/// connection its dependency definitions. A kernel without metadata reads values without
		/// definitions (shown unconverted).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataServices(Torlalor.INSITE.Kernel.ECMServicesAPI.IMetadataServices metadataServices, Torlalor.INSITE.Kernel.MetadataServices.IParameterMetadataProvider paramMetadataProvider, Torlalor.INSITE.Kernel.MetadataServices.IConfigMetadataProvider configMetadataProvider, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections connections, Torlalor.INSITE.Kernel.CommunicationServices.IConnector connector) : base()
		{
			_metadataServices = metadataServices;
			_connections = connections;
			_connector = connector;
			_connectionIdToDataServiceDictionary = new Dictionary<int, Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService>();

			// These are static members of the ParameterFactory type, so all DataServices instances
			// share them and the latest constructor's values win. They are set before the factory
			// for connection 0 is fetched.
			Torlalor.INSITE.Kernel.DataServices.ParameterFactory.ParameterMetadataProvider = paramMetadataProvider;
			Torlalor.INSITE.Kernel.DataServices.ParameterFactory.Connections = connections;
			// The factory of no connection (ids start at 1), for the evaluators' parameters.
			_parameterFactory = Torlalor.INSITE.Kernel.DataServices.ParameterFactory.GetParameterFactory(0);
			if (metadataServices != null)
			{
				// With null metadataServices the static ValueConverter.Enumerations keeps whatever
				// value an earlier assignment gave it.
				ValueConverter.Enumerations = metadataServices.Enumerations;
			}

			// The evaluators are created after the other fields are set, because Initialize
			// receives this object and may reach back into it through the connection-0 factory and
			// the data services.
			_evaluatorServices = new EvaluatorServices.EvaluatorServices();
			_evaluatorServices.Initialize(metadataServices, paramMetadataProvider, configMetadataProvider, connections, connector, this, _parameterFactory);
		}

		public Torlalor.INSITE.Kernel.EvaluatorServices.IParameterFactory ParameterFactory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _parameterFactory;
			}
		}

		#endregion Public Methods

		#region Public IDataServices Methods

		/// <summary>
		/// A new data service for the ECUs of the connection, reading and writing through the
		/// connection's reader, writer and operator. Nothing is made for a connection that is not
		/// open: callers must handle null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService AddECUDataService(int connectionId)
		{
			Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection = _connections.Get(connectionId);
			// On this early return nothing is added to the list or the map, so a later
			// subscription on the same connection still throws DataservicesNotFound.
			if (connection == null || !connection.IsConnected)
			{
				return null;
			}

			var dataService = new ECUDataService(connection, _connector.GetReader(connectionId), _connector.GetWriter(connectionId), _connector.GetOperator(connectionId),
				_evaluatorServices.GetDependencyDefinitionProvider(connectionId), _evaluatorServices.GetNonStandardEntityEvaluator(connectionId));
			// The indexer overwrites instead of throwing on a duplicate key. For example, two
			// calls for connection 3 leave two services in the list, but subscriptions for
			// connection 3 reach only the second one.
			_connectionIdToDataServiceDictionary[connectionId] = dataService;
			base.Add(dataService);
			return dataService;
		}

		/// <summary>
		/// A new data service for the system of the connection; null for a connection that is not
		/// open.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.ISystemDataService AddSystemDataService(int connectionId)
		{
			Torlalor.INSITE.Kernel.ECMServicesAPI.IConnection connection = _connections.Get(connectionId);
			if (connection == null || !connection.IsConnected)
			{
				return null;
			}

			var dataService = new SystemDataService(connection, _connector.GetReader(connectionId), _connector.GetWriter(connectionId), _connector.GetOperator(connectionId),
				_evaluatorServices.GetDependencyDefinitionProvider(connectionId), _evaluatorServices.GetNonStandardEntityEvaluator(connectionId));
			// Unlike AddECUDataService, this does not register the service in the connection map.
			// A connection with only a system data service therefore cannot take subscriptions and
			// makes ConnectionDataService throw.
			base.Add(dataService);
			return dataService;
		}

		/// <summary>Null when no data service has the id.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService Get(int dataServiceId)
		{
			// List.Find scans in insertion order, returns the first service with a matching Id,
			// and returns null (the default for a reference type) when none matches.
			return Find(dataService => dataService.Id == dataServiceId);
		}

		/// <summary>
		/// Closes the data service and drops it; its later use throws SDKClosedException. An unknown
		/// id is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Remove(int dataServiceId)
		{
			Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService dataService = Get(dataServiceId);
			if (dataService == null)
			{
				return;
			}

			((DataService)dataService).Close();
			// List.Remove drops the first entry equal to the service, which is the same object
			// that Get found.
			base.Remove(dataService);
			// The keys are copied first because removing from the dictionary while enumerating its
			// own Keys collection would throw InvalidOperationException. Values are compared by
			// reference.
			foreach (int connectionId in new List<int>(_connectionIdToDataServiceDictionary.Keys))
			{
				if (_connectionIdToDataServiceDictionary[connectionId] == dataService)
				{
					_connectionIdToDataServiceDictionary.Remove(connectionId);
				}
			}
		}

		/// <summary>
		/// This getter and the four below read _metadataServices on each call and return its
		/// collections directly, without copying them.
		/// </summary>
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterDefinitions GetParameterDefinitions()
		{
			return _metadataServices.ParameterDefinitions;
		}

		public Torlalor.INSITE.Kernel.ECMServicesAPI.IUnitDefinitions GetUnitDefinitions()
		{
			return _metadataServices.UnitDefinitions;
		}

		public Torlalor.INSITE.Kernel.ECMServicesAPI.IUsageDefinitions GetUsageDefinitions()
		{
			return _metadataServices.UsageDefinitions;
		}

		public Torlalor.INSITE.Kernel.ECMServicesAPI.IFeatureDefinitions GetFeatureDefinitions()
		{
			return _metadataServices.FeatureDefinitions;
		}

		public Torlalor.INSITE.Kernel.ECMServicesAPI.IEnumerations GetEnumerations()
		{
			return _metadataServices.Enumerations;
		}

		/// <summary>
		/// Each subscribe and unsubscribe method below resolves the connection through
		/// ConnectionDataService and hands the source address and callback to that ECU data
		/// service. A connection without one throws before any callback is stored or removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToParameterWrite(int connectionId, int sourceAddress, Action<int, object, bool> callback)
		{
			ConnectionDataService(connectionId).AddParameterWrittenCallback(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromParameterWrite(int connectionId, int sourceAddress, Action<int, object, bool> callback)
		{
			ConnectionDataService(connectionId).RemoveParameterWrittenCallback(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToOperationExecuted(int connectionId, int sourceAddress, Action<int, IParameterValueGroup> callback)
		{
			ConnectionDataService(connectionId).AddOperationExecutedCallback(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromOperationExecuted(int connectionId, int sourceAddress, Action<int, IParameterValueGroup> callback)
		{
			ConnectionDataService(connectionId).RemoveOperationExecutedCallback(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToIsCustomOperationExecute(int connectionId, int sourceAddress, Func<int, bool> callback)
		{
			ConnectionDataService(connectionId).AddIsCustomOpExecuteCallbacks(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeToIsCustomOperationExecute(int connectionId, int sourceAddress, Func<int, bool> callback)
		{
			ConnectionDataService(connectionId).RemoveIsCustomOpExecuteCallbacks(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToOperationExecute(int connectionId, int sourceAddress, ExecuteOperationDelegate callback)
		{
			ConnectionDataService(connectionId).AddOperationExecuteCallbacks(sourceAddress, callback);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromOperationExecute(int connectionId, int sourceAddress, ExecuteOperationDelegate callback)
		{
			ConnectionDataService(connectionId).RemoveOperationExecuteCallback(sourceAddress, callback);
		}

		#endregion Public IDataServices Methods

		/// <summary>
		/// The ECU data service last added for the connection; a connection without one throws
		/// ECMServicesException DataservicesNotFound.
		/// </summary>
		private DataService ConnectionDataService(int connectionId)
		{
			Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService dataService;
			// A single TryGetValue both tests for and fetches the entry. The map is filled only by
			// AddECUDataService, so the value cast below is the service object created there.
			if (!_connectionIdToDataServiceDictionary.TryGetValue(connectionId, out dataService))
			{
				throw new ECMServicesException(ECMServicesErrorCodes.DataservicesNotFound, "No data service on connection " + connectionId);
			}
			return (DataService)dataService;
		}
	}
}
