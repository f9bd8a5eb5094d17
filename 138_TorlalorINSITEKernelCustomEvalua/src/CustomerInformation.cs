using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	/// <summary>
	/// Reads the password-protection states (the logical tokens of MultiLevelSecurityConstants)
	/// through the data service, each from the ECM under its token; a state the ECU at the unit
	/// address may not read is not found here.
	/// </summary>
	public class CustomerInformation : CustomEvaluatorBase
	{
		/// <summary>
		/// Maps an int key to a list of parameter ids: the unit address to the states readable there.
		/// </summary>
		private Dictionary<int, List<int>> _parameterIdsForDTCsecurityStates;

		protected override void InitializeSupportedEntities()
		{
			_supportedEntityIds.AddRange(new[]
			{
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_MASTER_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_ADJUSTABLE_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_RESET_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_OEM_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_OEM2_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_GHG_IDLE_SHUTDOWN_PASSWORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_GHG_VEHICLE_SPEED_LIMITER_PASSWEORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_GHG_POWERTRAIN_PASSWEORD_STATE,
				MultiLevelSecurityConstants.LOGICAL_TOKEN_FOR_GHG_LOW_IDLE_PASSWEORD_STATE
			});
		}

		/// <summary>
		/// The state's value; null for a state the unit may not read.
		/// </summary>
		protected override object ReadParameter(int parameterId)
		{
			if (_parameterIdsForDTCsecurityStates == null || !_parameterIdsForDTCsecurityStates.ContainsKey(_sourceAddress))
			{
				PopulateParameterIdsForDTCsecurityStates(_sourceAddress);
			}
			return _parameterIdsForDTCsecurityStates[_sourceAddress].Contains(parameterId) ? DataService.ReadParameter(parameterId).ParameterValue : null;
		}

		/// <summary>
		/// The states whose read the dependencies of the ECU at the unit address do not block.
		/// </summary>
		private void PopulateParameterIdsForDTCsecurityStates(int unitAddress)
		{
			if (_parameterIdsForDTCsecurityStates == null)
			{
				_parameterIdsForDTCsecurityStates = new Dictionary<int, List<int>>();
			}
			_parameterIdsForDTCsecurityStates[unitAddress] = _supportedEntityIds.Where(parameterId => !DataService.IsReadBlocked(parameterId)).ToList();
		}
	}
}
