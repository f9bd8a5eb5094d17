using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization.Json;

using Torlalor.INSITE.CNL.CalibrationProvider;
using Calibration.Discovery;
using Calibration.Validation;
using EcmWebClient;
using Calibration.Files;
using CalibrationParsing;
using Models;

namespace CalibrationDownloads
{
    /// <summary>
    /// Finds and checks the controllers' calibrations through the calibration service's client.
    /// </summary>
    internal class CalibrationDownloadProvider : ICalibrationValidator, ICalibrationFileFinder
    {
        private readonly EcmInfoDownloader infoDownloader;

        private object searchResult;

        private object downloadState;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationDownloadProvider(EcmInfoDownloader downloader, string providerName)
        {
            infoDownloader = downloader;
        }

        /// <summary>
        /// Determine if a provider is available to find candidate calibrations.
        /// </summary>
        /// <param name="ecmsInformation">The info.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>true if the provider is available; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool Validate(IECMsInformation ecmsInformation, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return infoDownloader.GetAccessToken() != null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ICalibrationFile> FindFiles(IECMsInformation ecmsInformation)
        {
            return new CalibrationListReader(infoDownloader).Search(ecmsInformation);
        }

        /// <summary>
        /// Is the calibration available
        /// </summary>
        /// <param name="ecmsInfo">Information about the ECM</param>
        /// <returns>true if the calibration is available, false if not</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CalibrationDownloadCheck(IECMsInformation ecmsInfo)
        {
            for (int i = 0; i < ecmsInfo.Count; i++)
            {
                if (infoDownloader.CheckDownload(ecmsInfo.Get(i).ECMCode)?.statusCode == StatusCodes.Success)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
