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
	/// Both a List&lt;IDataService&gt; and an IDataServices, so callers get list operations
	/// alongside the interface members.
	/// </summary>
	public class DataServices : List<IDataService>, IDataServices
	{
		#region Fields

		private Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections _connections;

		private Torlalor.INSITE.Kernel.CommunicationServices.IConnector _connector;

		private IEvaluatorServices _evaluatorServices;

		/// <summary>
		/// A Dictionary holds one data service per int key, so adding under an existing key with
		/// Add throws while the indexer replaces.
		/// </summary>
		private Dictionary<int, Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService> _connectionIdToDataServiceDictionary;

		private IParameterFactory _parameterFactory;

		/// <summary>
		/// Each key maps to a list, so several operation-executed callbacks can share one key;
		/// List.Remove drops only the first equal delegate.
		/// </summary>
		private Dictionary<int, List<Action<int, IParameterValueGroup>>> _onOperationExecutedList;

		/// <summary>
		/// Same shape as the operation list, for write callbacks taking an int, the written object
		/// and a bool.
		/// </summary>
		private Dictionary<int, List<Action<int, object, bool>>> _onParameterWriteList;

		/// <summary>
		/// One Func per key, unlike the callback lists above, so a second callback under the same
		/// key either replaces the first or is combined with it.
		/// </summary>
		private Dictionary<int, Func<int, bool>> _checkOperationExecuteCallbacks;

		/// <summary>
		/// Also one delegate per key, with the same single-slot rule as the check callbacks.
		/// </summary>
		private Dictionary<int, ExecuteOperationDelegate> _operationExecuteCallbacks;

		#endregion Fields

		#region Public Methods

		/// <summary>
		/// NoInlining keeps this method in its own stack frame, and the same attribute recurs on
		/// the members below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataServices(Torlalor.INSITE.Kernel.ECMServicesAPI.IMetadataServices metadataServices, Torlalor.INSITE.Kernel.MetadataServices.IParameterMetadataProvider paramMetadataProvider, Torlalor.INSITE.Kernel.MetadataServices.IConfigMetadataProvider configMetadataProvider, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnections connections, Torlalor.INSITE.Kernel.CommunicationServices.IConnector connector) : base()
		{
		}

		public Torlalor.INSITE.Kernel.EvaluatorServices.IParameterFactory ParameterFactory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(Torlalor.INSITE.Kernel.EvaluatorServices.IParameterFactory);
			}
		}

		#endregion Public Methods

		#region Public IDataServices Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService AddECUDataService(int connectionId)
		{
			return default(Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.ISystemDataService AddSystemDataService(int connectionId)
		{
			return default(Torlalor.INSITE.Kernel.ECMServicesAPI.ISystemDataService);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService Get(int dataServiceId)
		{
			return default(Torlalor.INSITE.Kernel.ECMServicesAPI.IDataService);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Remove(int dataServiceId)
		{
		}

		/// <summary>
		/// The pair of connectionId and sourceAddress scopes each subscription, and unsubscribing
		/// matches callbacks by delegate equality, so pass the same delegate instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToParameterWrite(int connectionId, int sourceAddress, Action<int, object, bool> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromParameterWrite(int connectionId, int sourceAddress, Action<int, object, bool> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToOperationExecuted(int connectionId, int sourceAddress, Action<int, IParameterValueGroup> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromOperationExecuted(int connectionId, int sourceAddress, Action<int, IParameterValueGroup> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToIsCustomOperationExecute(int connectionId, int sourceAddress, Func<int, bool> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeToIsCustomOperationExecute(int connectionId, int sourceAddress, Func<int, bool> callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SubscribeToOperationExecute(int connectionId, int sourceAddress, ExecuteOperationDelegate callback)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnSubscribeFromOperationExecute(int connectionId, int sourceAddress, ExecuteOperationDelegate callback)
		{
		}

		#endregion Public IDataServices Methods
	}
}
