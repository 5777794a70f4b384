/*
 * VideoParameter is a plain holder for a video's name, URL, start time, decoder, 3D type and model
 * type. PlayViewDataController holds playback state shared across views: callbacks, the video
 * player manager, a click flag, a 4K lock that starts true, and the current VideoParameter. It
 * also forwards volume and cache calls to the public service. Cache cleaning returns nothing here;
 * CacheDetailView learns the outcome through AndroidCallback.
 */
using System;
using DorvaRo;
using UnityEngine;
using AlvoMex;

namespace DorvaRo
{
public class VideoParameter
{
	private string name;
	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	private string url;
	public string Url {
		get {
			return url;
		}
		set {
			url = value;
		}
	}

	private int startTime;
	public int StartTime {
		get {
			return startTime;
		}
		set {
			startTime = value;
		}
	}

	private BFPlayerType decodeType;
	public BFPlayerType DecodeType {
		get {
			return decodeType;
		}
		set {
			decodeType = value;
		}
	}

	private Video3DType video3DType;
	public Video3DType Video3DType {
		get {
			return video3DType;
		}
		set {
			video3DType = value;
		}
	}

	private VideoModelType videoModelType;
	public VideoModelType VideoModelType {
		get {
			return videoModelType;
		}
		set {
			videoModelType = value;
		}
	}

}

public class PlayViewDataController : BaseDataController
{
	public Action BrightnessCallback;
	public Action ChangeCallback;
	public Action StateCallback;
	public Action<PanoramaDetailMoviePageVO> PanoramaDetailMoviePageVOCallBack;
	public Action<DetailLivePageVO> DetailLivePageVO;

	/// <summary>
	/// Name strings for the player bar's mute, sound-on, play and pause states.
	/// </summary>
	public const string playerbar_mute = "playerbar_mute";
	public const string playerbar_soundon = "playerbar_soundon";
	public const string playerbar_play = "playerbar_play";
	public const string playerbar_pause = "playerbar_pause";

	public const string strLeftMaskLayer = "layer_left";
	public const string strRightMaskLayer = "layer_right";
	/// <summary>
	/// Default is Unity's built-in layer name; the other two are custom layer names.
	/// </summary>
	public const string defaultMaskLayer = "Default";

	private OLVideoPlayerManager _videoPlayerManager;

	public OLVideoPlayerManager VideoPlayerManager {
		get {
			return _videoPlayerManager;
		}
		set {
			_videoPlayerManager = value;
		}
	}

    public int GetVolume()
    {
		// The service is queried twice: once for the log and once for the return value.
		DebugHelper.Log ("GetVolume" + Services.PublicService.GetVolumeCurrent ());
		return Services.PublicService.GetVolumeCurrent ();
    }

    public void SetVolume(int volume)
    {
		DebugHelper.Log ("SetVolume" + volume);
        Services.PublicService.SetVolumeCurrent(volume);
    }

	public string GetCache()
	{
		// Returns an already formatted string from the service, which CacheDetailView shows as it
		// is.
		return Services.PublicService.GetApplicationCacheSize();
	}

	public void ClearCache()
	{
		// The outcome is not returned here; it arrives through AndroidCallback's
		// CleanApplicationCacheCallback.
		Services.PublicService.CleanApplicationCache();
	}

	private bool isClick; 

	public bool IsClick {
		get {
			return isClick;
		}
		set {
			isClick = value;
		}
	}

	/// <summary>
	/// Starts locked.
	/// </summary>
	private bool isLock4K=true;

	public bool IsLock4K {
		get {
			return isLock4K;
		}
		set {
			isLock4K = value;
		}
	}
	private VideoParameter videoParameter;
	public VideoParameter VideoParameter {
		get {
			return videoParameter;
		}
		set {
			videoParameter = value;
		}
	}
}
}
