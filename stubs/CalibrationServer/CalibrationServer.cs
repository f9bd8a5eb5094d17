// Stand-in for the calibration web service that the calibration provider (145, EcmInfoDownloader)
// asks: it signs clients in (client credentials, bearer tokens) and answers an ECM code's newest
// calibration revision, its calibration history and its download check in JSON, looked up in a
// catalogue file (one calibration revision a line, see Calibrations.txt). Each answer carries the
// status code the client checks ("200", "401" unsigned, "404" unknown ECM code). Serves on a
// loopback address, e.g. new CalibrationServer("http://127.0.0.1:8145/", file, id, secret).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Torlalor.Stubs
{
    public sealed class CalibrationServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string[]> catalogue = new List<string[]>();
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly string clientId;
        private readonly string clientSecret;

        public CalibrationServer(string prefix, string catalogueFile, string clientId, string clientSecret)
        {
            foreach (string line in File.ReadAllLines(catalogueFile))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    catalogue.Add(line.Split('|').Select(field => field.Trim()).ToArray());
                }
            }
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, new Dictionary<string, object> { { "statusCode", "500" }, { "error", e.Message } });
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (path.EndsWith("/token") && request.HttpMethod == "POST")
            {
                SignIn(context);
                return;
            }
            string ecmCode = request.QueryString["ecmCode"] ?? string.Empty;
            bool history = path.EndsWith("/calibration/history");
            if (!history && !path.EndsWith("/calibration/revision") && !path.EndsWith("/calibration/downloadcheck"))
            {
                Write(context.Response, 404, new Dictionary<string, object> { { "statusCode", "404" }, { "error", "no such service: " + path } });
                return;
            }

            Dictionary<string, object> status = new Dictionary<string, object> { { "ecmCode", ecmCode } };
            string authorization = request.Headers["Authorization"] ?? string.Empty;
            bool signedIn;
            lock (tokens)
            {
                signedIn = authorization.StartsWith("Bearer ") && tokens.Contains(authorization.Substring(7));
            }
            // Revisions of the ECM code, newest first.
            List<string[]> revisions = catalogue.Where(row => string.Equals(row[0], ecmCode, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(row => int.Parse(row[1])).ToList();
            int code = !signedIn ? 401 : revisions.Count == 0 ? 404 : 200;
            status["statusCode"] = code.ToString();
            if (code != 200)
            {
                Write(context.Response, code, history ? (object)new[] { status } : status);
            }
            else if (history)
            {
                Write(context.Response, 200, revisions.Select(row => new Dictionary<string, object>
                {
                    { "statusCode", "200" },
                    { "ecmCode", row[0] },
                    { "REVISION_DATE", row[2] },
                    { "DESCRIPTION", row[3] },
                    { "ESN_RANGE", row[4] },
                    { "WARRANTABLE", row[5] },
                    { "CAMPAIGN_NUMBER", row[6] }
                }).ToArray());
            }
            else
            {
                string[] newest = revisions[0];
                status["ecmCode"] = newest[0];
                if (path.EndsWith("/calibration/revision"))
                {
                    status["revisionNumber"] = newest[1];
                }
                else
                {
                    status["fileId"] = newest[0] + "_" + newest[1];
                }
                Write(context.Response, 200, status);
            }
        }

        /// <summary>
        /// Client credentials grant: a form post of grant_type, client_id and client_secret.
        /// </summary>
        private void SignIn(HttpListenerContext context)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                foreach (string pair in reader.ReadToEnd().Split('&'))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : string.Empty;
                }
            }
            string grant, id, secret;
            form.TryGetValue("grant_type", out grant);
            form.TryGetValue("client_id", out id);
            form.TryGetValue("client_secret", out secret);
            if (grant != "client_credentials" || id != clientId || secret != clientSecret)
            {
                Write(context.Response, 401, new Dictionary<string, object> { { "error", "invalid_client" } });
                return;
            }
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            lock (tokens)
            {
                tokens.Add(token);
            }
            Write(context.Response, 200, new Dictionary<string, object> { { "access_token", token }, { "token_type", "bearer" } });
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static void Write(HttpListenerResponse response, int statusCode, object answer)
        {
            byte[] body = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(answer));
            response.StatusCode = statusCode;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
