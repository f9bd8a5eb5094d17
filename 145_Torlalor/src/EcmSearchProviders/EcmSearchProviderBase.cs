using System.Collections.Generic;
using Torlalor.INSITE.CNL.CalibrationProvider;
using EcmWebClient;
using Calibration.Files;

namespace EcmSearchProviders
{
    /// <summary>
    /// Base of the searches that list the controllers' calibrations through the calibration
    /// service's client.
    /// </summary>
    internal abstract class EcmSearchProviderBase
    {
        protected EcmSearchProviderBase(EcmInfoDownloader downloader)
        {
            Downloader = downloader;
        }

        protected EcmInfoDownloader Downloader { get; }

        public List<ICalibrationFile> Search(IECMsInformation ecmsInformation)
        {
            return SearchCore(ecmsInformation);
        }

        protected abstract List<ICalibrationFile> SearchCore(IECMsInformation ecmsInformation);
    }
}
