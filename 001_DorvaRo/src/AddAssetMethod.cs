using UnityEngine;
using BestHTTP;

/// <summary>
/// 动态加载资源。
/// </summary>
public class AddAssetMethod : MonoBehaviour
{
    /// <summary>
    /// 资源类型
    /// </summary>
    public enum AssetType
    {
        TypeXML = 0,
        TypeHotSpotTexture = 1,
        TypeAroundTexture = 2,
        TypeVideo = 3,
        TypeAudio = 4,
        TypeJson = 5
    }

    // Use this for initialization
	void Start ()
    {
	   
	}

    /// <summary>
    /// 添加资源下载队列
    /// </summary>
    /// <param name="url">资源地址</param>
    public void AddAsset(string url)
    {
        // new Uri throws on a malformed or relative url before any request is made.
        HTTPRequest request = new HTTPRequest(new System.Uri(url), (req, resp) =>
        {
            // Failures are only logged; nothing is retried or reported to the caller.
            switch (req.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    // A success body is read here; status codes outside the success range fall
                    // through silently.
                    if (resp.IsSuccess)
                    {
                    }
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    Debug.LogError("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    Debug.LogWarning("Request Aborted!");
                    break;

                // Connecting to the server is timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    Debug.LogError("Connection Timed Out!");
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    Debug.LogError("Processing the request Timed Out!");
                    break;
            }
            return;
        }
        );
        request.Send();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
