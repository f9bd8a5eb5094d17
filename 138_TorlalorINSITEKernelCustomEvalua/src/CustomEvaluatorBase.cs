using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	/// <summary>
	/// Routes each user action on a non-standard entity to the matching read or write. Subclasses
	/// override only the hooks they support.
	/// </summary>
	public abstract class CustomEvaluatorBase : ICustomEvaluator
	{
		protected IConnection _connection;

		/// <summary>
		/// Stays 0 until Initialize supplies the controller's address.
		/// </summary>
		protected int _sourceAddress = 0;

		protected IDataService _dataService;

		protected IConnector _connector;

		protected IReader _reader;

		protected IWriter _writer;

		protected IOperator _operator;

		protected List<int> _supportedEntityIds;

		protected IList<int> _loggerEntityIds;

		protected IDataService DataService => null;

		/// <summary>
		/// The host sets these services through public setters. The getters are protected, so only
		/// evaluators read them back.
		/// </summary>
		public IConnection Connection
		{
			protected get
			{
				return null;
			}
			set
			{
			}
		}

		public IConnector Connector
		{
			protected get
			{
				return null;
			}
			set
			{
			}
		}

		public IReader Reader
		{
			protected get
			{
				return null;
			}
			set
			{
			}
		}

		public IWriter Writer
		{
			protected get
			{
				return null;
			}
			set
			{
			}
		}

		public IOperator Operator
		{
			protected get
			{
				return null;
			}
			set
			{
			}
		}

		public IList<int> LoggerEntityIds
		{
			set
			{
			}
		}

		/// <summary>
		/// Each subclass declares here which entity ids it handles.
		/// </summary>
		protected abstract void InitializeSupportedEntities();

		public void Initialize(IDataService dataService, int sourceAddress)
		{
		}

		/// <summary>
		/// Dispatch point for the entity id and user action, with actionData passed through.
		/// </summary>
		public object Evaluate(int entityId, NonStandardEntityUserAction userAction, object actionData)
		{
			return null;
		}

		public IParameterValues ReadAllParameters(out IList<int> failedParameters)
		{
			// Set before returning so the out list is never left unassigned.
			failedParameters = new List<int>();
			return null;
		}

		public IParameterValues ReadArrays(IList<int> arrayIds)
		{
			return null;
		}

		/// <summary>
		/// These virtual defaults let a subclass override only the reads or writes it supports.
		/// </summary>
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
			failedParameters = new List<int>();
			return null;
		}

		protected virtual IParameterValues ReadSelectedArrays(IList<int> arrayIds)
		{
			return null;
		}
	}
}
