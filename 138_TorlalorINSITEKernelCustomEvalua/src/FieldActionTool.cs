using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	public class FieldActionTool : CustomEvaluatorBase
	{
		/// <summary>
		/// These two static maps are shared by every instance and form one lookup in both
		/// directions, so an entry added to one needs its mirror in the other.
		/// </summary>
		private static Dictionary<int, string> ParameterIdsWithStringsDictionary = new Dictionary<int, string>();

		private static Dictionary<string, int> StringsWithParameterIdsDictionary = new Dictionary<string, int>();

		private List<object> outXwords;

		protected override void InitializeSupportedEntities()
		{
		}

		protected override object ReadParameter(int parameterId)
		{
			return null;
		}

		private string GetEepromLocation(int parameterId)
		{
			return null;
		}

		private int GetParameterIdFromResourceFile(string name)
		{
			return 0;
		}

		private IParameterValue GetNonStandardEntityActionState(string stateName)
		{
			return null;
		}

		private IParameterValues ReadStateOnlyParameters(out IList<int> failedParameters)
		{
			// An out parameter must be assigned on every path, so it starts as an empty list
			// before any read.
			failedParameters = new List<int>();
			return null;
		}

		protected override IParameterValues ReadParameters(out IList<int> failedParameters)
		{
			// Assigned first so callers always get a list, even when nothing fails.
			failedParameters = new List<int>();
			return null;
		}

		protected override void WriteParameter(int parameterId, object actionData)
		{
		}

		private void WriteStateOnlyParameter(string name, object actionData)
		{
		}
	}
}
