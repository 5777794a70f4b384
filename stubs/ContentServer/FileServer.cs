// Stand-in for the portal's content server (a game's server, not rebuilt): serves the files of a folder over HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ContentServer
{
    /// <summary>
    /// GET and HEAD of /a/b answer the file a/b of the folder (a folder answers its index.json), with
    /// byte ranges for resumed downloads; anything else is 404. Queries are not read.
    /// </summary>
    public class FileServer : IDisposable
    {
        readonly string root;
        readonly HttpListener listener = new HttpListener();

        public string Url { get; private set; }

        public FileServer(string folder, int port = 0)
        {
            root = Path.GetFullPath(folder);
            if (port == 0)
                port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "FileServer" }.Start();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            try
            {
                // one request a connection: a pooled connection could outlive this server and its port
                ctx.Response.KeepAlive = false;
                string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
                if (Directory.Exists(path))
                    path = Path.Combine(path, "index.json");
                if (!path.StartsWith(root, StringComparison.Ordinal) || !File.Exists(path))
                {
                    ctx.Response.StatusCode = 404;
                    return;
                }

                byte[] data = File.ReadAllBytes(path);
                long from = 0, to = data.Length - 1;
                string range = ctx.Request.Headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    string[] parts = range.Substring(6).Split('-');
                    from = long.Parse(parts[0]);
                    if (parts.Length > 1 && parts[1].Length > 0)
                        to = Math.Min(to, long.Parse(parts[1]));
                    ctx.Response.StatusCode = 206;
                    ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + data.Length);
                }
                ctx.Response.ContentLength64 = Math.Max(0, to - from + 1);
                if (ctx.Request.HttpMethod != "HEAD" && to >= from)
                    ctx.Response.OutputStream.Write(data, (int)from, (int)(to - from + 1));
            }
            catch (Exception)
            {
                try { ctx.Response.StatusCode = 500; } catch (Exception) { }   // the server may be closed meanwhile
            }
            finally
            {
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
