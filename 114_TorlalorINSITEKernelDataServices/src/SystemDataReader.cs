/*
 * Overrides the DataReader reads so that each returns null, whatever source address, IDs or flags
 * it is given. Sub-group creation leaves its lists untouched.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.DataServices
{
	internal class SystemDataReader : DataReader
	{
		public override IParameter ReadParameter(int sourceAddress, int parameterId, bool forceRead)
		{
			// Null for every parameter ID, with or without forceRead.
			return null;
		}

		public override IArray ReadArray(int sourceAddress, int arrayId, bool forceRead)
		{
			return null;
		}

		public override IList<IArray> ReadArrays(int sourceAddress, IList<int> arrayIds, bool forceRead)
		{
			return null;
		}

		public override IGroup ReadGroup(int sourceAddress, IParameterGroup groupForRead, bool forceRead, bool checkDependency)
		{
			return null;
		}

		/// <summary>
		/// Every ref list stays exactly as the caller passed it, so no sub-groups or blocked
		/// parameters are added.
		/// </summary>
		protected override void CreateSubGroups(int sourceAddress, IParameterGroup groupForRead, ref List<SubGroup> subGroups, ref List<int> nonStandardParameters, ref List<int> nonGroupReadParameters, ref IList<int> readBlockedParams, bool checkDependency)
		{
		}
	}
}
