using System.Collections.Generic;
using Models;

namespace Lookup
{
    /// <summary>
    /// Base of the providers that list the calibration locations of the given controllers.
    /// </summary>
    internal abstract class ListProviderBase
    {
        protected abstract List<IEcmLocation> GetCalibrations(Torlalor.INSITE.CNL.CalibrationProvider.IECMsInformation ecmsInformation);
    }
}
