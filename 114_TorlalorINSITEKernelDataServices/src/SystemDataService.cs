using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServices
{
	/// <summary>
	/// System data service that rejects every parameter read and carries no ECU identity.
	/// </summary>
	internal class SystemDataService : DataService, ISystemDataService, IDataService
	{
		public override int ECUId
		{
			get
			{
				return 0;
			}
			// Assignments are discarded, so ECUId always reads back as zero.
			set
			{
			}
		}

		/// <summary>
		/// Every parameter id counts as blocked, including ids that are unknown.
		/// </summary>
		public override bool IsReadBlocked(int parameterId)
		{
			return true;
		}

		protected override void InitializeHelperComponents(IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator)
		{
		}
	}
}
