/*
 * A data service tied to no ECU: it reports ECU ID 0, treats every parameter as read-blocked and
 * builds its helper components for the connection's ID.
 */
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServices
{
	internal class SystemDataService : DataService, ISystemDataService, IDataService
	{
		public SystemDataService(IConnection connection, IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator)
			: base(connection, reader, writer, operExec, depDefProvider, nonStandardEntityEvaluator)
		{
			// Runs after the base constructor and takes its ID from ECUDataService.NextId.
			_Id = ECUDataService.NextId();
		}

		public override int ECUId
		{
			get
			{
				return 0;
			}
			// Assignments are discarded, so the getter still returns 0.
			set
			{
			}
		}

		public override bool IsReadBlocked(int parameterId)
		{
			// Every parameter ID counts as read-blocked.
			return true;
		}

		/// <summary>
		/// The same helpers as an ECU data service, on source address 0 (no ECU).
		/// </summary>
		protected override void InitializeHelperComponents(IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator)
		{
			// Comes first because the desired-value manager, reader, writer and operator below all
			// take this factory.
			_parameterFactory = ParameterFactory.GetParameterFactory(_connection.ConnectionId);
			// An evaluator of any other type leaves the field null instead of throwing.
			_nonStandardEntityEvaluator = nonStandardEntityEvaluator as NonStandardEntityEvaluator;
			_dependencyEvaluator = new DependencyEvaluator(depDefProvider);
			// Built before the writer, which receives it.
			_desiredValueManager = new DesiredValueManager(_connection.ConnectionId, _parameterFactory, depDefProvider);
			_reader = new ECUDataReader(_connection, reader, _dependencyEvaluator, _nonStandardEntityEvaluator, _parameterFactory);
			_writer = new DataWriter(_connection, writer, _dependencyEvaluator, _nonStandardEntityEvaluator, _parameterFactory, _desiredValueManager);
			_operator = new OperationExecutioner(_connection, operExec, _parameterFactory);
		}
	}
}
