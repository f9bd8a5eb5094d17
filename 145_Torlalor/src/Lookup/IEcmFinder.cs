/*
 * Declares a lookup that turns ECM information into matching ECM locations.
 */
using System.Collections.Generic;
using Models;

namespace Lookup
{
	internal interface IEcmFinder
	{
		List<IEcmLocation> FindMatches(Torlalor.INSITE.CNL.CalibrationProvider.IECMsInformation ecmsInformation);
	}
}
