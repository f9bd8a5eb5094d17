/*
 * Base for evaluators of non-standard entities. The host sets the communication objects through
 * the public setters, calls Initialize with a data service and unit address, then calls Evaluate,
 * ReadAllParameters or ReadArrays. Initialize lets the subclass fill the supported-id list that
 * Evaluate checks, and every public call ends in a virtual hook whose default does nothing or
 * returns null.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	public abstract class CustomEvaluatorBase : ICustomEvaluator
	{
		protected IConnection _connection;

		/// <summary>
		/// Set by Initialize; subclasses read it directly, as CustomerInformation does for its
		/// cache key.
		/// </summary>
		protected int _sourceAddress = 0;

		protected IDataService _dataService;

		protected IConnector _connector;

		protected IReader _reader;

		protected IWriter _writer;

		protected IOperator _operator;

		protected List<int> _supportedEntityIds;

		protected IList<int> _loggerEntityIds;

		protected IDataService DataService => _dataService;

		/// <summary>
		/// The host can set these objects, but only subclasses can read them back.
		/// </summary>
		public IConnection Connection
		{
			protected get
			{
				return _connection;
			}
			set
			{
				_connection = value;
			}
		}

		public IConnector Connector
		{
			protected get
			{
				return _connector;
			}
			set
			{
				_connector = value;
			}
		}

		public IReader Reader
		{
			protected get
			{
				return _reader;
			}
			set
			{
				_reader = value;
			}
		}

		public IWriter Writer
		{
			protected get
			{
				return _writer;
			}
			set
			{
				_writer = value;
			}
		}

		public IOperator Operator
		{
			protected get
			{
				return _operator;
			}
			set
			{
				_operator = value;
			}
		}

		public IList<int> LoggerEntityIds
		{
			set
			{
				_loggerEntityIds = value;
			}
		}

		protected abstract void InitializeSupportedEntities();

		public void Initialize(IDataService dataService, int sourceAddress)
		{
			_dataService = dataService;
			_sourceAddress = sourceAddress;
			// The list is recreated on each call, so a repeat Initialize drops the earlier ids
			// before the subclass adds them again.
			_supportedEntityIds = new List<int>();
			InitializeSupportedEntities();
		}

		/// <summary>
		/// Dispatch point for the entity id and user action, with actionData passed through: null
		/// for an entity this evaluator does not support; Create writes actionData and gives it
		/// back; the other actions read the entity as a parameter, else as an array.
		/// </summary>
		public object Evaluate(int entityId, NonStandardEntityUserAction userAction, object actionData)
		{
			// Calling Evaluate before Initialize fails here, because the list is still null.
			if (!_supportedEntityIds.Contains(entityId))
			{
				return null;
			}
			if (userAction == NonStandardEntityUserAction.Create)
			{
				WriteParameter(entityId, actionData);
				return actionData;
			}
			// When a subclass's ReadParameter returns null, Evaluate falls back to ReadArray.
			return ReadParameter(entityId) ?? ReadArray(entityId);
		}

		public IParameterValues ReadAllParameters(out IList<int> failedParameters)
		{
			return ReadParameters(out failedParameters);
		}

		public IParameterValues ReadArrays(IList<int> arrayIds)
		{
			return ReadSelectedArrays(arrayIds);
		}

		protected virtual object ReadParameter(int parameterId)
		{
			return null;
		}

		protected virtual void WriteParameter(int parameterId, object actionData)
		{
		}

		protected virtual object ReadArray(int arrayId)
		{
			return null;
		}

		protected virtual IParameterValues ReadParameters(out IList<int> failedParameters)
		{
			// The out list is empty rather than null, so callers can iterate it even when the
			// values are null.
			failedParameters = new List<int>();
			return null;
		}

		protected virtual IParameterValues ReadSelectedArrays(IList<int> arrayIds)
		{
			return null;
		}
	}
}
