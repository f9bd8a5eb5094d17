/*
 * Adds no members to List<ISimulatorInformation>; storage, ordering and duplicates all follow the
 * list, and the type implements ISimulatorInformations.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SimulatorInformations : List<ISimulatorInformation>, ISimulatorInformations, IList<ISimulatorInformation>, ICollection<ISimulatorInformation>, IEnumerable<ISimulatorInformation>, System.Collections.IEnumerable
	{
	}
}
