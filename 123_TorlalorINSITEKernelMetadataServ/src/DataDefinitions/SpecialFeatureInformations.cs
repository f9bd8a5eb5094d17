/*
 * Adds no members to List<ISpecialFeatureInformation>; it only lets that list satisfy the
 * ISpecialFeatureInformations interface.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SpecialFeatureInformations : List<ISpecialFeatureInformation>, ISpecialFeatureInformations, IList<ISpecialFeatureInformation>, ICollection<ISpecialFeatureInformation>, IEnumerable<ISpecialFeatureInformation>, System.Collections.IEnumerable
	{
	}
}
