// Stand-in for the CSS server that the secure CSS component (013, CssServerCommunicator) talks to.
// It keeps one tool account and the CSS job orders that remote users opened for tools
// (OpenJobOrder), and answers in the CSSResponseData JSON the component reads:
//   <prefix>auth  the sign-in post of the account's credentials (401 when they do not match);
//   <prefix>ack   a tool's acknowledgement of a job order (404 unknown job order, 403 another
//                 tool's or session's, 409 already acknowledged); an accepting code opens a
//                 temporary job whose id comes back in TempJobId;
//   <prefix>data  job data, a JSON object naming its job order in CSSJobOrderID (404 when that job
//                 order was not accepted); the data is kept for the job (JobData).
// Serves on a loopback address, e.g. new CssServer("http://127.0.0.1:8013/css/", ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Torlalor.Stubs
{
    public sealed class CssServer : IDisposable
    {
        private class JobOrder
        {
            public string SerialNumber;
            public string SessionId;
            public int? AckCode;
            public string TempJobId;
            public readonly List<string> Data = new List<string>();
        }

        // The acknowledge codes that take a job order up (Accepted, Accepted_NoWorkOrder).
        private static readonly int[] AcceptingCodes = { 0, 6 };

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, JobOrder> jobOrders = new Dictionary<string, JobOrder>();
        private readonly string[] account;
        private int lastJobOrder;

        public CssServer(string prefix, string apiKey, string userName, string password, string accsId)
        {
            account = new[] { apiKey, userName, password, accsId };
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Opens a job order for a tool in a remote user's session; returns its id.
        /// </summary>
        public string OpenJobOrder(string serialNumber, string sessionId)
        {
            lock (jobOrders)
            {
                string id = "JO" + (++lastJobOrder).ToString("D6");
                jobOrders[id] = new JobOrder { SerialNumber = serialNumber, SessionId = sessionId };
                return id;
            }
        }

        /// <summary>
        /// The data posts received for a job order, in order.
        /// </summary>
        public IList<string> JobData(string jobOrderId)
        {
            lock (jobOrders)
            {
                JobOrder job;
                return jobOrders.TryGetValue(jobOrderId, out job) ? job.Data.ToArray() : new string[0];
            }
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
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    Dictionary<string, object> message = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
                    string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                    if (message == null || context.Request.HttpMethod != "POST")
                    {
                        Write(context.Response, 400, "Failed", "400", "A JSON object is expected.", null);
                    }
                    else if (path.EndsWith("/auth"))
                    {
                        SignIn(context.Response, message);
                    }
                    else if (path.EndsWith("/ack"))
                    {
                        Acknowledge(context.Response, message);
                    }
                    else if (path.EndsWith("/data"))
                    {
                        ReceiveData(context.Response, message, body);
                    }
                    else
                    {
                        Write(context.Response, 404, "Failed", "404", "No such service: " + path, null);
                    }
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, "Failed", "500", e.Message, null);
                }
            }
        }

        private void SignIn(HttpListenerResponse response, Dictionary<string, object> message)
        {
            string[] given = { Text(message, "apikey"), Text(message, "username"), Text(message, "password"), Text(message, "accsid") };
            for (int i = 0; i < account.Length; i++)
            {
                if (given[i] != account[i])
                {
                    Write(response, 401, "Failed", "401", "The credentials do not match.", null);
                    return;
                }
            }
            Write(response, 200, "Authenticated", "0", string.Empty, null);
        }

        private void Acknowledge(HttpListenerResponse response, Dictionary<string, object> message)
        {
            string id = Text(message, "CSSJobOrderID");
            object codeValue;
            message.TryGetValue("CSSRequestAckCode", out codeValue);
            int code = Convert.ToInt32(codeValue ?? -1, CultureInfo.InvariantCulture);
            lock (jobOrders)
            {
                JobOrder job;
                if (id == null || !jobOrders.TryGetValue(id, out job))
                {
                    Write(response, 404, "Failed", "404", "Unknown job order " + id + ".", null);
                }
                else if (job.SerialNumber != Text(message, "SerialNumber") || job.SessionId != Text(message, "CSSSessionId"))
                {
                    Write(response, 403, "Failed", "403", "Job order " + id + " belongs to another tool or session.", null);
                }
                else if (job.AckCode != null)
                {
                    Write(response, 409, "Failed", "409", "Job order " + id + " is already acknowledged.", job.TempJobId);
                }
                else
                {
                    job.AckCode = code;
                    if (Array.IndexOf(AcceptingCodes, code) >= 0)
                    {
                        job.TempJobId = "TMP-" + id;
                        Write(response, 200, "Accepted", "0", string.Empty, job.TempJobId);
                    }
                    else
                    {
                        Write(response, 200, "NotAccepted", code.ToString(CultureInfo.InvariantCulture), "The tool did not take the job order up.", null);
                    }
                }
            }
        }

        private void ReceiveData(HttpListenerResponse response, Dictionary<string, object> message, string body)
        {
            string id = Text(message, "CSSJobOrderID");
            lock (jobOrders)
            {
                JobOrder job;
                if (id == null || !jobOrders.TryGetValue(id, out job) || job.TempJobId == null)
                {
                    Write(response, 404, "Failed", "404", "No accepted job order " + id + ".", null);
                    return;
                }
                job.Data.Add(body);
                Write(response, 200, "Received", "0", string.Empty, job.TempJobId);
            }
        }

        private static string Text(Dictionary<string, object> message, string key)
        {
            object value;
            return message.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Writes a CSSResponseData answer; TMS is the server's time stamp of the answer.
        /// </summary>
        private static void Write(HttpListenerResponse response, int statusCode, string status, string errorCode, string errorDescription, string tempJobId)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "Status", status },
                { "TMS", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) },
                { "Error_Code", errorCode },
                { "Error_Description", errorDescription },
                { "TempJobId", tempJobId }
            };
            byte[] bytes = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(answer));
            response.StatusCode = statusCode;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
