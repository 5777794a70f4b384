/*
 * fetches named files from one server through a shared HttpClient, each request on a worker task.
 * Its outcome is a DownloadStatus, queued under a lock together with its callback. Update, called
 * on the owner's thread, drains that queue and runs the callbacks there, never on the worker.
 * Download calls Start itself when no client exists yet.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Horizon
{
public class DownloadException : Exception
{
    public DownloadException(string message) : base(message) { }
}
} // namespace Horizon

namespace Horizon.Net
{
public class DownloadMgrConfig
{
    // the address of the resource server, files are fetched from <server_url>/<name>
    public string server_url = string.Empty;

    // seconds before a download is given up
    public int timeout = 30;
}

public class DownloadStatus
{
    // 0: finished, -1: cancelled, -2: failed
    public int status;
    public byte[] result;
    public DownloadException error;
}

public delegate void DownloadCallback(string name, DownloadStatus st);

// downloads files from the resource server on worker threads, the callbacks
// are evocated in Update() on the caller's thread
public class DownloadMgr
{
    private DownloadMgrConfig conf = new DownloadMgrConfig();
    private HttpClient client;
    private Queue<KeyValuePair<DownloadCallback, KeyValuePair<string, DownloadStatus>>> finished =
        new Queue<KeyValuePair<DownloadCallback, KeyValuePair<string, DownloadStatus>>>();

    public string ServerUrl
    {
        get { return conf.server_url; }
    }

    public void Start(DownloadMgrConfig config)
    {
        if(config != null)
            conf = config;
        client = new HttpClient();
        // a zero or negative timeout falls back to 30 seconds; a request that runs out ends in a
        // TaskCanceledException and so in status -1.
        client.Timeout = TimeSpan.FromSeconds(conf.timeout > 0 ? conf.timeout : 30);
    }

    public void Download(string name, DownloadCallback func)
    {
        if(client == null)
            Start(conf);

        // trailing slashes of the server url are trimmed so exactly one joins it to the name, e.g.
        // "srv/res/" and "a.bin" give "srv/res/a.bin".
        string url = conf.server_url.TrimEnd('/') + "/" + name;
        Task.Run(async () =>
        {
            DownloadStatus st = new DownloadStatus();
            try
            {
                HttpResponseMessage resp = await client.GetAsync(url);
                if(resp.IsSuccessStatusCode)
                {
                    st.result = await resp.Content.ReadAsByteArrayAsync();
                }
                else
                {
                    // a non-success reply leaves result null and puts the numeric status code into
                    // the error text.
                    st.status = -2;
                    st.error = new DownloadException(url + ": " + (int)resp.StatusCode);
                }
            }
            catch(TaskCanceledException e)
            {
                st.status = -1;
                st.error = new DownloadException(url + ": " + e.Message);
            }
            catch(Exception e)
            {
                st.status = -2;
                st.error = new DownloadException(url + ": " + e.Message);
            }

            // the queue is shared with Update on another thread, so each access to it holds this
            // lock.
            lock(finished)
            {
                finished.Enqueue(new KeyValuePair<DownloadCallback, KeyValuePair<string, DownloadStatus>>(
                    func, new KeyValuePair<string, DownloadStatus>(name, st)));
            }
        });
    }

    public void Update()
    {
        while(true)
        {
            KeyValuePair<DownloadCallback, KeyValuePair<string, DownloadStatus>> item;
            lock(finished)
            {
                if(finished.Count == 0)
                    return;
                item = finished.Dequeue();
            }
            // the callback runs outside the lock, so it may start another download without
            // blocking; a null callback just drops the result.
            if(item.Key != null)
                item.Key(item.Value.Key, item.Value.Value);
        }
    }
}
} // namespace Horizon.Net
