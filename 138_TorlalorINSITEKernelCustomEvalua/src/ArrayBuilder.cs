/*
 * An evaluator that registers no entities, so after Initialize the base Evaluate returns null for
 * every entity id. Its array reads also return null: ReadArrays through ReadSelectedArrays, and
 * Evaluate's fallback through ReadArray.
 */
using System.Collections;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	public class ArrayBuilder : CustomEvaluatorBase
	{
		private ParameterValue _pivotTableArray;

		private ParameterValue _pivotTableTitle;

		/// <summary>
		/// Adds nothing to the list that Initialize has just created empty, so the Contains check
		/// in Evaluate never matches.
		/// </summary>
		protected override void InitializeSupportedEntities()
		{
		}

		protected override IParameterValues ReadSelectedArrays(IList<int> arrayIds)
		{
			return null;
		}

		protected override object ReadArray(int arrayId)
		{
			return null;
		}

		private ParameterValue PivotTable(IParameterValue parameterValue)
		{
			return null;
		}

		private ParameterValue ReadPivotData(int arrayId)
		{
			return null;
		}

		private ParameterValue WritePivotData(int arrayId, IParameterValue value)
		{
			return null;
		}

		private ParameterValue PivotData(int arrayId, IParameterValue value)
		{
			return null;
		}

		private ParameterValue PivotTitle(int arrayId, IParameterValue value)
		{
			return null;
		}
	}
}
