// Stand-in for BestHTTP (BestHTTP.HTTPRequest): a request sent with HttpClient; its callbacks run on the engine's main thread.
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    /// <summary>
    /// Only Get and Head are defined in this stub, so only those two verbs can be sent. BestHTTP's
    /// HTTPMethods also has Post, Put, Delete, Patch and others.
    /// </summary>
    public enum HTTPMethods
    {
        Get,
        Head,
    }

    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut,
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);

    public class HTTPRequest
    {
        // Changes with every Send, so results of an earlier (aborted) run are dropped.
        internal int runId;
        internal System.Threading.CancellationTokenSource abortSource;
        internal readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, true, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
            : this(uri, methodType, true, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            IsKeepAlive = isKeepAlive;
            Callback = callback;
            State = HTTPRequestStates.Initial;
            StreamFragmentSize = 4 * 1024;
            ConnectTimeout = TimeSpan.FromSeconds(20);
            Timeout = TimeSpan.FromSeconds(60);
        }

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public bool IsKeepAlive { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; }
        /// <summary>
        /// DisableCache is stored but has no effect here, since this stub keeps no cache.
        /// </summary>
        public bool DisableCache { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public TimeSpan Timeout { get; set; }

        public HTTPRequestStates State { get; internal set; }
        public Exception Exception { get; internal set; }
        public HTTPResponse Response { get; internal set; }

        // Asks for bytes firstBytePos..lastBytePos (both included).
        public void SetRangeHeader(int firstBytePos, int lastBytePos)
        {
            headers["Range"] = "bytes=" + firstBytePos + "-" + lastBytePos;
        }

        public HTTPRequest Send()
        {
            return HTTPManager.SendRequest(this);
        }

        // Cancels a request in progress; its callback then gets the Aborted state.
        public void Abort()
        {
            var source = abortSource;
            if (source != null && (State == HTTPRequestStates.Queued || State == HTTPRequestStates.Processing))
                source.Cancel();
        }
    }
}
