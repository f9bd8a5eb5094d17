using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization.Json;

using Torlalor.INSITE.CNL.CalibrationProvider;
using Calibration.Discovery;
using Calibration.Validation;
using EcmWebClient;
using Calibration.Files;

namespace CalibrationDownloads
{
    /// <summary>
    /// Stateless as shown: the constructor ignores both arguments, and Validate reports the
    /// provider as available for every input, even a cancelled token.
    /// </summary>
    internal class CalibrationDownloadProvider : ICalibrationValidator, ICalibrationFileFinder
    {
        /// <summary>
        /// Declared as object and never assigned by the constructor, so any code reading it sees
        /// null.
        /// </summary>
        private readonly object infoDownloader;

        private object searchResult;

        private object downloadState;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationDownloadProvider(EcmInfoDownloader downloader, string providerName)
        {
        }

        /// <summary>
        /// Determine if a provider is available to find candidate calibrations.
        /// </summary>
        /// <param name="ecmsInformation">The info.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>true if the provider is available; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool Validate(IECMsInformation ecmsInformation, CancellationToken cancellationToken)
        { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ICalibrationFile> FindFiles(IECMsInformation ecmsInformation)
        {
            // Returns null rather than an empty list, so callers must null-check before iterating.
            return default(List<ICalibrationFile>);
        }

        /// <summary>
        /// Is the calibration available
        /// </summary>
        /// <param name="ecmsInfo">Information about the ECM</param>
        /// <returns>true if the calibration is available, false if not</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CalibrationDownloadCheck(IECMsInformation ecmsInfo)
        {
            // Always false as written, whatever the module information says.
            return default(bool);
        }
    }
}
