/*
 * Builds the list of calibrations for a set of controllers by sending one search request per ECM
 * code through the downloader and reading each JSON reply as a list of calibration history
 * entries. Each entry with a success status becomes a loaded CalibrationFileEntry, and the files
 * for all codes are gathered in request order into a single list. SearchCore is the base class
 * override that runs this loop.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.CalibrationProvider;
using EcmWebClient;
using Calibration.Files;
using EcmSearchProviders;
using CalibrationFiles;
using Models;
using Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers;

namespace CalibrationParsing
{
    /// <summary>
    /// Lists the controllers' calibrations from the calibration history the service sends for
    /// each ECM code.
    /// </summary>
    internal class CalibrationListReader : EcmSearchProviderBase
    {
        private object searchState;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationListReader(EcmInfoDownloader downloader) : base(downloader)
        {
        }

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
            // With a Count of zero, no request is sent and an empty list comes back.
            List<ICalibrationFile> files = new List<ICalibrationFile>();
            for (int i = 0; i < ecmsInformation.Count; i++)
            {
                EcmInfoDownloader.SearchRequest request = new EcmInfoDownloader.SearchRequest(ecmsInformation.Get(i).ECMCode);
                // The reply stream is disposed once its entries are read, even when reading
                // throws; an exception for one code ends the whole search, and files gathered for
                // earlier codes are not returned.
                using (Stream stream = Downloader.Search(request))
                {
                    files.AddRange(ReadCalibrations(request, stream));
                }
            }
            return files;
        }

        /// <summary>
        /// For example, "  A12  " becomes "A12", while "   " or null becomes null, which lets the
        /// EcmCode fallback below take over.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ParseValue(string value)
        {
            // Blank text is no value.
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<ICalibrationFile> ReadCalibrations(EcmInfoDownloader.SearchRequest request, System.IO.Stream stream)
        {
            // Entries whose status is not success (an unknown ECM code, a refused sign-in) list no
            // calibration.
            List<ICalibrationFile> files = new List<ICalibrationFile>();
            // The whole stream is read as one JSON array whose objects match
            // CalibrationHistoryInfo's members; malformed JSON makes ReadObject throw.
            List<CalibrationHistoryInfo> history = (List<CalibrationHistoryInfo>)new DataContractJsonSerializer(typeof(List<CalibrationHistoryInfo>)).ReadObject(stream);
            foreach (CalibrationHistoryInfo entry in history)
            {
                if (entry.statusCode != StatusCodes.Success)
                {
                    continue;
                }
                // The entry's own ecmCode is used when it has text; otherwise the code that was
                // searched for names the file.
                CalibrationFileEntry file = new CalibrationFileEntry(new CalibrationFileInfo
                {
                    EcmCode = ParseValue(entry.ecmCode) ?? request.EcmCode,
                    Description = ParseValue(entry.DESCRIPTION),
                    RevisionDate = ParseValue(entry.REVISION_DATE),
                    EsnRange = ParseValue(entry.ESN_RANGE),
                    Warrantable = ParseValue(entry.WARRANTABLE),
                    CampaignNumber = ParseValue(entry.CAMPAIGN_NUMBER)
                });
                // Marking the entry loaded makes IsValid true for every file this search lists.
                file.SetLoaded(true);
                files.Add(file);
            }
            return files;
        }
    }
}
