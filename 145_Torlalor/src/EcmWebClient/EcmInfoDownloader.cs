using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using Torlalor.INSITE.CNL.CalibrationProvider;
using Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers;

namespace EcmWebClient
{
    /// <summary>
    /// Client of the calibration service: signs in with the request's client credentials and asks
    /// for an ECM code's calibration revision, history and download check. Every answer is JSON
    /// and carries the service's own status code, refusals included.
    /// </summary>
    internal class EcmInfoDownloader
    {
        private readonly string serviceAddress;

        private readonly CalibrationRequest request;

        private string accessToken;

        /// <summary>
        /// One calibration search: the ECM code whose calibrations are listed.
        /// </summary>
        internal class SearchRequest
        {
            public SearchRequest(string ecmCode)
            {
                EcmCode = ecmCode;
            }

            public string EcmCode { get; }
        }

        /// <param name="serviceAddress">Base address of the calibration service, a setting of the host.</param>
        /// <param name="request">The client credentials.</param>
        public EcmInfoDownloader(string serviceAddress, CalibrationRequest request)
        {
            this.serviceAddress = serviceAddress.EndsWith("/") ? serviceAddress : serviceAddress + "/";
            this.request = request;
        }

        /// <summary>
        /// Signs in (client credentials grant). Returns the access token, or null when the service
        /// refuses the credentials.
        /// </summary>
        public string GetAccessToken()
        {
            using (HttpClient client = new HttpClient())
            {
                FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", request.ClientId },
                    { "client_secret", request.ClientSecret }
                });
                HttpResponseMessage response = client.PostAsync(serviceAddress + "token", content).Result;
                AccessTokenInfo token = Read<AccessTokenInfo>(new MemoryStream(response.Content.ReadAsByteArrayAsync().Result));
                accessToken = response.IsSuccessStatusCode ? token?.access_token : null;
                return accessToken;
            }
        }

        /// <summary>
        /// The newest calibration revision of an ECM code.
        /// </summary>
        public CalibrationRevisionInfo GetCalibrationRevision(string ecmCode)
        {
            return Read<CalibrationRevisionInfo>(Get("calibration/revision", ecmCode));
        }

        /// <summary>
        /// Whether the ECM code's calibration may be downloaded, and the id of its file.
        /// </summary>
        public CalibrationDownloadCheckInfo CheckDownload(string ecmCode)
        {
            return Read<CalibrationDownloadCheckInfo>(Get("calibration/downloadcheck", ecmCode));
        }

        /// <summary>
        /// The calibration history of the searched ECM code, as the service's JSON list.
        /// </summary>
        public Stream Search(SearchRequest searchRequest)
        {
            return Get("calibration/history", searchRequest.EcmCode);
        }

        /// <summary>
        /// Signs in first when no token is held; without one the request goes out unsigned and the
        /// service answers with its refusal.
        /// </summary>
        private Stream Get(string path, string ecmCode)
        {
            if (accessToken == null)
            {
                GetAccessToken();
            }
            using (HttpClient client = new HttpClient())
            {
                if (accessToken != null)
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                }
                HttpResponseMessage response = client.GetAsync(serviceAddress + path + "?ecmCode=" + System.Uri.EscapeDataString(ecmCode ?? string.Empty)).Result;
                return new MemoryStream(response.Content.ReadAsByteArrayAsync().Result);
            }
        }

        /// <summary>
        /// Reads one JSON answer; an empty answer gives null.
        /// </summary>
        private static T Read<T>(Stream stream) where T : class
        {
            using (stream)
            {
                if (stream.Length == 0)
                {
                    return null;
                }
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
