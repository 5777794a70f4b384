// Stand-in for BestHTTP (BestHTTP.HTTPManager): sends requests over HttpClient on worker threads and runs their callbacks from a hidden MonoBehaviour's Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly ConcurrentQueue<Action> _mainThreadQueue = new ConcurrentQueue<Action>();
        private static readonly object _lock = new object();
        private static HttpClient _client;
        private static HTTPUpdateDelegator _delegator;

        // Read when the first request is sent.
        public static byte MaxConnectionPerServer = 4;
        /// <summary>
        /// Nothing in this stub reads IsCachingDisabled because it keeps no response cache. In
        /// BestHTTP the flag switches off a real cache.
        /// </summary>
        public static bool IsCachingDisabled;

        // Creates the object whose Update delivers the callbacks; call it from the main thread.
        public static void Setup()
        {
            if (_delegator == null)
            {
                var go = new GameObject("HTTP Update Delegator");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _delegator = go.AddComponent<HTTPUpdateDelegator>();
            }
        }

        public static HTTPRequest SendRequest(HTTPRequest request)
        {
            Setup();
            var abort = new CancellationTokenSource();
            int run = Interlocked.Increment(ref request.runId);
            request.abortSource = abort;
            request.State = HTTPRequestStates.Queued;
            request.Exception = null;
            request.Response = null;
            Task.Run(() => Run(request, run, abort.Token));
            return request;
        }

        // Runs the queued callbacks; called every frame on the main thread.
        internal static void OnUpdate()
        {
            Action action;
            while (_mainThreadQueue.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }

        // Callbacks still queued are dropped with the object that would run them.
        internal static void OnDelegatorDestroyed(HTTPUpdateDelegator delegator)
        {
            if (_delegator != delegator)
                return;
            _delegator = null;
            Action dropped;
            while (_mainThreadQueue.TryDequeue(out dropped))
            {
            }
        }

        private static HttpClient Client
        {
            get
            {
                lock (_lock)
                {
                    if (_client == null)
                    {
                        // Every connection gets a fixed 20-second connect timeout, and the
                        // ConnectTimeout set on each request is never read. BestHTTP applies each
                        // request's own ConnectTimeout instead.
                        var handler = new SocketsHttpHandler
                        {
                            MaxConnectionsPerServer = Math.Max(1, (int)MaxConnectionPerServer),
                            ConnectTimeout = TimeSpan.FromSeconds(20),
                            AutomaticDecompression = System.Net.DecompressionMethods.All,
                        };
                        _client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    }
                    return _client;
                }
            }
        }

        // What a run shares with the callbacks it queues.
        private class RunState
        {
            public int downloaded;
            public int length;
            public int progressQueued;
            public int streamQueued;
        }

        private static async Task Run(HTTPRequest request, int run, CancellationToken abort)
        {
            var state = new RunState();
            using (var timeout = new CancellationTokenSource(request.Timeout))
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(abort, timeout.Token))
            {
                try
                {
                    request.State = HTTPRequestStates.Processing;
                    HTTPResponse response = request.Uri.IsFile
                        ? await ReadFile(request, run, state, linked.Token)
                        : await Download(request, run, state, linked.Token);
                    Post(request, run, () =>
                    {
                        request.Response = response;
                        request.State = HTTPRequestStates.Finished;
                        if (request.UseStreaming)
                            response.IsStreamingFinished = true;
                        if (request.Callback != null)
                            request.Callback(request, response);
                    });
                }
                catch (Exception e)
                {
                    HTTPRequestStates failed;
                    if (abort.IsCancellationRequested)
                        failed = HTTPRequestStates.Aborted;
                    else if (timeout.IsCancellationRequested)
                        failed = HTTPRequestStates.TimedOut;
                    else if (IsConnectTimeout(e))
                        failed = HTTPRequestStates.ConnectionTimedOut;
                    else
                        failed = HTTPRequestStates.Error;
                    Post(request, run, () =>
                    {
                        request.State = failed;
                        request.Exception = failed == HTTPRequestStates.Error ? e : null;
                        if (request.Callback != null)
                            request.Callback(request, request.Response);
                    });
                }
            }
        }

        private static async Task<HTTPResponse> Download(HTTPRequest request, int run, RunState state, CancellationToken token)
        {
            var method = request.MethodType == HTTPMethods.Head ? HttpMethod.Head : HttpMethod.Get;
            using (var message = new HttpRequestMessage(method, request.Uri))
            {
                foreach (KeyValuePair<string, string> header in request.headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                if (!request.IsKeepAlive)
                    message.Headers.ConnectionClose = true;

                using (HttpResponseMessage reply = await Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    var headers = new Dictionary<string, List<string>>();
                    AddHeaders(headers, reply.Headers);
                    AddHeaders(headers, reply.Content.Headers);
                    var response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, headers);
                    request.Response = response;
                    long? length = reply.Content.Headers.ContentLength;
                    state.length = length.HasValue ? (int)length.Value : -1;
                    using (Stream body = await reply.Content.ReadAsStreamAsync(token))
                        await ReadBody(request, run, state, response, body, token);
                    return response;
                }
            }
        }

        private static async Task<HTTPResponse> ReadFile(HTTPRequest request, int run, RunState state, CancellationToken token)
        {
            string path = request.Uri.LocalPath;
            if (!File.Exists(path))
            {
                var missing = new HTTPResponse(404, "Not Found", new Dictionary<string, List<string>>());
                missing.Data = new byte[0];
                return missing;
            }
            var response = new HTTPResponse(200, "OK", new Dictionary<string, List<string>>());
            request.Response = response;
            state.length = (int)new FileInfo(path).Length;
            using (Stream body = File.OpenRead(path))
                await ReadBody(request, run, state, response, body, token);
            return response;
        }

        // Reads the body; with UseStreaming it is cut into StreamFragmentSize fragments and the
        // callback is queued as they arrive, otherwise it becomes response.Data.
        private static async Task ReadBody(HTTPRequest request, int run, RunState state, HTTPResponse response, Stream body, CancellationToken token)
        {
            var buffer = new byte[64 * 1024];
            var pending = new MemoryStream();
            int fragmentSize = Math.Max(1, request.StreamFragmentSize);
            int read;
            while ((read = await body.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
            {
                pending.Write(buffer, 0, read);
                state.downloaded += read;
                if (request.UseStreaming && pending.Length >= fragmentSize)
                {
                    byte[] bytes = pending.ToArray();
                    int offset = 0;
                    for (; bytes.Length - offset >= fragmentSize; offset += fragmentSize)
                        response.AddFragment(new ArraySegment<byte>(bytes, offset, fragmentSize).ToArray());
                    pending = new MemoryStream();
                    pending.Write(bytes, offset, bytes.Length - offset);
                    QueueStreamCallback(request, run, state, response);
                }
                QueueProgress(request, run, state);
            }
            if (request.UseStreaming)
            {
                if (pending.Length > 0)
                    response.AddFragment(pending.ToArray());
            }
            else
            {
                response.Data = pending.ToArray();
            }
        }

        private static void QueueStreamCallback(HTTPRequest request, int run, RunState state, HTTPResponse response)
        {
            if (Interlocked.Exchange(ref state.streamQueued, 1) == 1)
                return;
            Post(request, run, () =>
            {
                Interlocked.Exchange(ref state.streamQueued, 0);
                if (request.Callback != null)
                    request.Callback(request, response);
            });
        }

        private static void QueueProgress(HTTPRequest request, int run, RunState state)
        {
            if (request.OnProgress == null || Interlocked.Exchange(ref state.progressQueued, 1) == 1)
                return;
            Post(request, run, () =>
            {
                Interlocked.Exchange(ref state.progressQueued, 0);
                int length = state.length >= 0 ? state.length : state.downloaded;
                if (request.OnProgress != null)
                    request.OnProgress(request, state.downloaded, length);
            });
        }

        // Queues an action for the main thread; it is dropped if the request was sent again meanwhile.
        private static void Post(HTTPRequest request, int run, Action action)
        {
            _mainThreadQueue.Enqueue(() =>
            {
                if (request.runId == run)
                    action();
            });
        }

        private static void AddHeaders(Dictionary<string, List<string>> target, System.Net.Http.Headers.HttpHeaders source)
        {
            foreach (KeyValuePair<string, IEnumerable<string>> header in source)
            {
                string key = header.Key.ToLowerInvariant();
                List<string> values;
                if (!target.TryGetValue(key, out values))
                    target[key] = values = new List<string>();
                values.AddRange(header.Value);
            }
        }

        private static bool IsConnectTimeout(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is TimeoutException)
                    return true;
                var socket = inner as SocketException;
                if (socket != null && socket.SocketErrorCode == SocketError.TimedOut)
                    return true;
            }
            return false;
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update()
        {
            HTTPManager.OnUpdate();
        }

        void OnDestroy()
        {
            HTTPManager.OnDelegatorDestroyed(this);
        }
    }
}
