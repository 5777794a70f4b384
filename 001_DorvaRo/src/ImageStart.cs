/*
 * Loads one panorama image onto the play environment and drives a loading indicator while the
 * image arrives. Init must run first, because it clones the loading prefab held by
 * PicturePlayView's normal object and AddTexture then uses it. For an http URL, AddTexture uses a
 * file named after the URL's last path segment in the download folder when that file exists;
 * otherwise it downloads the image, saves the bytes under that name and shows the texture. A file
 * URL is read straight from disk. OnDownloadProgress feeds the indicator's fill, and OnDisable
 * destroys the indicator.
 */
using UnityEngine;
using System.IO;
using System;
using BestHTTP;
public class ImageStart : MonoBehaviour {   

    private Renderer m_AroundRenderer;

    /// <summary>
    /// Indicator instance created by Init.
    /// </summary>
    private GameObject Loading;

    public static ImageStart Instance;

    private float Progress;

    public void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () { DebugHelper.Log("-------------ImageStart"); }

    public void Init() {
        Loading = (GameObject)Instantiate(PicturePlayView.Instance.PicturePlayView_Normal.GetComponent<PictureAssetRegister>().MLoadingProgress);
        Loading.SetActive(true);
        DebugHelper.Log("Loading.SetActive:"+Loading.activeSelf);
    }
    public void DrawingPicture() {
        DebugHelper.Log("-------------DrawingPicture");
    }

    /// <summary>
    /// Reads the whole file into memory in a single Read call; FileMode.Open throws
    /// FileNotFoundException when the path is missing.
    /// </summary>
    private Byte[] ReadJPG(string path)
    {

        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        fs.Seek(0, SeekOrigin.Begin);
        var bytes = new Byte[fs.Length];
        fs.Read(bytes, 0, (int)fs.Length);
        fs.Close();
        fs.Dispose();
        fs = null;
        return bytes;
    }

    private Texture2D AddLocalTexture(string _mUrl)
    {
        Texture2D texture = null;
        Byte[] bytes = ReadJPG(_mUrl);

        // The 0x0 size is only a start; LoadImage replaces the size and format with those of the
        // decoded image, PNG as well as JPEG.
        texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
        texture.LoadImage(bytes);

        return texture;
    }

    public void AddTexture(string _mUrl,string LocalAddress ="")
    {
        DebugHelper.Log("-----------------------------------AddTexture----------------------------------------");
        if (string.IsNullOrEmpty(_mUrl))
        {
            Debug.LogError("Image url info is null !");
            return;
        }

        // This is a global switch for the HTTP library, so it affects every later request; caching
        // is done here by hand in the download folder instead.
        HTTPManager.IsCachingDisabled = true;
        // Any LocalAddress passed in is replaced by the folder from GetDownloadFolderPath(2) plus
        // a slash.
        LocalAddress = Services.DownloadService.GetDownloadFolderPath(2) + "/";
        DebugHelper.Log("LocalAddress:" + LocalAddress);
        if (_mUrl.StartsWith("http"))
        {
            // The cache name is the last path segment, e.g. a URL ending in /a/pano.jpg gives
            // folder + pano.jpg; a query string stays in the name, and two URLs that end in the
            // same file name share one cache file.
            string[] strArr = _mUrl.Split('/');
            LocalAddress += strArr[strArr.Length - 1].ToString();
            DebugHelper.Log("http:LocalAddress:" + LocalAddress);
            if (File.Exists(LocalAddress))
            {
                DebugHelper.Log("播放本地图片");
                Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
                PicturePlayView.Instance.AroundTextureSetting(AddLocalTexture(LocalAddress));
            }
            else
            {
                // The callback runs once the request ends, whatever the outcome; apart from the
                // successful case, the switch only logs.
                new HTTPRequest(new Uri(_mUrl), (req, resp) => 
                {
                    switch (req.State)
                    {
                        // The request finished without any problem.
                        case HTTPRequestStates.Finished:
                            if (resp.IsSuccess)
                            {
                                // The texture shown is decoded from the response bytes, not read
                                // back from the saved file.
                                if (!File.Exists(LocalAddress)) {
                                    DebugHelper.Log("首次，缓存本地");
                                    File.WriteAllBytes(LocalAddress, resp.Data);
                                    Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
                                    PicturePlayView.Instance.AroundTextureSetting(resp.DataAsTexture2D);
                                }
                            }
                            else // Something went wrong
                            {
                                Debug.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                                    resp.StatusCode,
                                    resp.Message,
                                    resp.DataAsText));
                            }
                            break;
                        case HTTPRequestStates.Error:
                            Debug.LogError("Request Finished with Error! " +
                                                    (req.Exception != null ?
                                                        (req.Exception.Message + "\n" + req.Exception.StackTrace) :
                                                        "No Exception"));
                            break;
                        case HTTPRequestStates.Aborted:
                            Debug.LogWarning("Request Aborted!");
                            break;
                        case HTTPRequestStates.ConnectionTimedOut:
                            Debug.LogError("Connection Timed Out!");
                            break;
                        case HTTPRequestStates.TimedOut:
                            Debug.LogError("Processing the request Timed Out!");
                            break;
                    }
                    // Hides the indicator for every outcome except a successful finish; resp is
                    // only read when the state is Finished, because && stops at the first false
                    // test.
                    if (Loading != null && !(req.State == HTTPRequestStates.Finished && resp.IsSuccess))
                        Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
                    return;
                }) { OnProgress = OnDownloadProgress }.Send();
            }
        }

        // A file URL is converted to its local path, and nothing happens when it is not
        // found.
        if (_mUrl.StartsWith("file"))
        {
            // LocalPath turns the file URI into a platform path and unescapes characters such as
            // %20.
            string localPath = new Uri(_mUrl).LocalPath;
            if (Loading != null)
                Loading.GetComponent<LoadingProgress>().HideLoadingProgress();
            if (File.Exists(localPath))
                PicturePlayView.Instance.AroundTextureSetting(AddLocalTexture(localPath));
        }
    }

    private void OnDownloadProgress(HTTPRequest request, int downloaded,int length)
    {
        if (Loading != null) {
            // e.g. 512 of 2048 bytes gives a fill of 0.25; a length of 0 gives Infinity or NaN.
            Progress = downloaded / (float)length;
            DebugHelper.Log("Progress=="+Progress);
            Loading.GetComponent<LoadingProgress>().UIRefreshSprite.fillAmount = Progress;
        }
    }

    public void OnDisable()
    {
        // PicturePlayView.OnClose destroys this component, and that calls OnDisable, which takes
        // the indicator away with it.
        Destroy(Loading);
    }
}
