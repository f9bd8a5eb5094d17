using System.IO;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.CalibrationProvider;
using EcmWebClient;
using Calibration.Files;
using EcmSearchProviders;

namespace CalibrationParsing
{
    internal class CalibrationListReader : EcmSearchProviderBase
    {
        private object searchState;

        /// <summary>
        /// Never set by the code shown; IsSupported3 returns true without consulting it.
        /// </summary>
        private static bool isSupported;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static bool IsSupported3()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override List<ICalibrationFile> SearchCore(IECMsInformation ecmsInformation)
        {
            // Returns null, so the base search class receives no list for any module.
            return default(List<ICalibrationFile>);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ParseValue(string value)
        {
            // Returns null for every input, including null or empty text.
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<ICalibrationFile> ReadCalibrations(EcmInfoDownloader.SearchRequest request, System.IO.Stream stream)
        {
            return default(List<ICalibrationFile>);
        }
    }
}
