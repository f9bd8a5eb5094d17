// Stand-in for the update server that the Update Manager downloads definitions and updates from:
// it serves the files of one folder over HTTP (GET, with Range for resumed downloads) on a
// loopback address. Usage: UpdateServer.exe <folder> [http://127.0.0.1:8088/]
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Torlalor.Stubs
{
    public sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;

        public UpdateServer(string folder, string prefix)
        {
            root = Path.GetFullPath(folder);
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <folder> [http://127.0.0.1:8088/]");
                Environment.Exit(2);
            }
            using (new UpdateServer(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8088/"))
            {
                Console.WriteLine("Serving " + args[0] + "; press Enter to stop.");
                Console.ReadLine();
            }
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
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string path = Path.GetFullPath(Path.Combine(root, relative));
            if (!path.StartsWith(root, StringComparison.Ordinal) || !File.Exists(path))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            int offset = 0;
            string range = context.Request.Headers["Range"];
            if (range != null && range.StartsWith("bytes=", StringComparison.Ordinal))
            {
                string start = range.Substring(6).Split('-')[0];
                if (int.TryParse(start, out offset) && offset > 0 && offset < data.Length)
                {
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + offset + "-" + (data.Length - 1) + "/" + data.Length);
                }
                else
                {
                    offset = 0;
                }
            }
            response.ContentType = "application/octet-stream";
            response.Headers[HttpResponseHeader.LastModified] = File.GetLastWriteTimeUtc(path).ToString("R");
            response.ContentLength64 = data.Length - offset;
            if (context.Request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(data, offset, data.Length - offset);
            }
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
