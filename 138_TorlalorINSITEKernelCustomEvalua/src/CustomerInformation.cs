using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	public class CustomerInformation : CustomEvaluatorBase
	{
		/// <summary>
		/// Maps an int key to a list of parameter ids.
		/// </summary>
		private Dictionary<int, List<int>> _parameterIdsForDTCsecurityStates;

		protected override void InitializeSupportedEntities()
		{
		}

		protected override object ReadParameter(int parameterId)
		{
			return null;
		}

		private void PopulateParameterIdsForDTCsecurityStates(int unitAddress)
		{
		}
	}
}
