/*
 * Plays local files, online episodic videos and live streams on top of VideoPlayerManager by
 * picking a URL, a decoder type and a 3D layout and then calling StartPlay. Each Load method first
 * sets the mode through SetPlayMode and restarts first-start timing. Online videos then read saved
 * history and flow through OnHistoryReady, OnDetailReady, StartPlayVideo and PlayMovie. Live modes
 * wait for OnLiveSteamInfo to pick a quality URL. Repeating CheckStuck or CheckLiveStuck timers
 * watch playback progress until Quit cancels them, saves history, reports and marks the instance
 * Destoryed. The chosen episode index is kept in a static field, so every instance shares it.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class OLVideoPlayerManager : VideoPlayerManager
{
    /// <summary>
    /// The mode recorded by SetPlayMode; playLive and partnerLive turn on live handling, and
    /// Destoryed is set by Quit so that a second Quit returns at once.
    /// </summary>
    public enum VIDEO_TYPE
    {
        PlayLocalVideo,
        PlayOLVideo,
        playLive,
        partnerLive,
        partnerVideo,
        Destoryed,
    }
    

    /// <summary>
    /// These strings are the keys matched against album HdType and live QualityList entries, so
    /// they must equal the server values exactly, "4k" included.
    /// </summary>
    public const string LowQuality = "240";
    public const string NormalQuality = "480";
    public const string HighQuality = "720";
    public const string SuperQuality = "1080";
    public const string Quality4K = "4k";

    /// <summary>
    /// Only changes which id and type keys ReportLog uses for online videos.
    /// </summary>
    public bool IsPanoramaPlayer;
    

    private int _movieId;
    /// <summary>
    /// Static, so it is shared by every instance; null means no episode was requested, and
    /// StartPlayVideo assigns it before playback so later calls that read .Value find it set.
    /// </summary>
    private static int? _currentSetIndex;
    /// <summary>
    /// Set by every loader and cleared in OnPlayStart, so the first-start report goes out once per
    /// load.
    /// </summary>
    private bool _isFirstVideo;
    /// <summary>
    /// Time of the load call, used for the ltime field of report type 2.
    /// </summary>
    private float _FirstShowTime;
    /// <summary>
    /// Set on first start or first failure and used for the utime3 field of report type 7 at quit.
    /// </summary>
    private float _playStartTime;

    /// <summary>
    /// Seconds played since _startPoistion, refreshed only by UpdateMovieTime.
    /// </summary>
    private float _movieTime;
    /// <summary>
    /// Start offset in milliseconds passed to StartPlay; ChangeStatus also copies it into
    /// _stuckPosition.
    /// </summary>
    private int _startPoistion;
    /// <summary>
    /// Shared by CheckStuck and CheckLiveStuck and reset by every ChangeStatus, so each timeout
    /// counts from the latest position change or status change.
    /// </summary>
    private float _stuckStartTime;
    private int _stuckPosition;
    /// <summary>
    /// Last live refresh time; CheckLiveStuck requests new stream info once 20 seconds have passed.
    /// </summary>
    private float _livePollTime;

    /// <summary>
    /// While true, StartPlayVideo updates quality and episode but stops before PlayMovie;
    /// CheckNetwork and NetWorkReTry clear it.
    /// </summary>
    private bool _NetWorkStop;
    private bool _LiveMode;
    /// <summary>
    /// When true, SavePlayHistory does nothing and ChangeQuality returns before restarting
    /// playback.
    /// </summary>
    private bool _ScanPlayMode;

    private OLVideoDetail _detail;
    private LocalVideoDetail _localData;
    /// <summary>
    /// Last applied live stream info; OnLiveSteamInfo compares new info with it, and setting it to
    /// null forces the next info to restart playback.
    /// </summary>
    private LiveSteamInfo _LiveSteam;

    private HistoryData _olHistory;
    private HistoryData _localHistory;
    

    private string _currentQuality;

    /// <summary>
    /// LiveRefreshSteam invokes it on every refresh; the manager acts only on live info passed into
    /// OnLiveSteamInfo.
    /// </summary>
    public Action LiveInfoCallback;
    public Action<string> ChangeQualityCallback;
    /// <summary>
    /// Copied from the current episode's IsSlice in StartPlayVideo; in slice mode a quality change
    /// goes through SetSliceQuality instead of restarting the stream.
    /// </summary>
    public bool IsPlaySliceVideo;
    private string _scliceQuality;

    /// <summary>
    /// First fallback in GetCurQuality and getLiveQualityUrl when _currentQuality matches nothing.
    /// </summary>
    public string DefaultQuality = HighQuality;


    /// <summary>
    /// SetExtraData replaces null with NoneValue, so ReportLog and SavePlayHistory can read its
    /// fields without a null check.
    /// </summary>
    public VideoViewparam m_param = VideoViewparam.NoneValue;

    public OLVideoPlayerManager.VIDEO_TYPE CurVideoType { get; protected set; }

    public float MovieTime
    {
        get { return _movieTime; }
    }

    public int AudioSteamIndex
    {
        get { return _audioSteamIndex; }
    }

    public string CurQuality
    {
        // In slice mode the getter returns _scliceQuality while the setter writes only
        // _currentQuality, so a value set here may not be read back.
        get
		{
			return IsPlaySliceVideo ? _scliceQuality : _currentQuality;
		}
        set
        {
            _currentQuality = value;
        }
    }

    public int CurPlaySetIndex
    {
        // Reports 0 while no episode has been chosen.
        get { return _currentSetIndex == null ? 0 : _currentSetIndex.Value; }
    }

    protected override void Awake()
    {
        base.Awake();
    }


	protected override void OnApplicationPause(bool paused)
	{
        base.OnApplicationPause(paused);
        // Saves when the app goes to the background, as not finished and without ignoreTime, so
        // positions under 1000 ms are not stored.
        if (paused)
        {
            SavePlayHistory(false, false);
        }
		
	}



	void SetPlayMode(OLVideoPlayerManager.VIDEO_TYPE videoType)
    {
        Debug.Log(">play mode " + videoType);
        this.CurVideoType = videoType;
        // Only the two live types count as live; this flag drives retry, resume and the P2P
        // callback.
        _LiveMode = videoType == OLVideoPlayerManager.VIDEO_TYPE.partnerLive || videoType == OLVideoPlayerManager.VIDEO_TYPE.playLive;
    }



    protected override void OnPlayStart()
    {
        // Clears any subtitle left over from the previous stream before base handling.
        OnUpdateSubtitleTextCallBack(string.Empty);
        base.OnPlayStart();
        // The first start of a load is reported as type 2, with load-to-start time from
        // _FirstShowTime.
        if (_isFirstVideo)
        {
            _isFirstVideo = false;
            _playStartTime = Time.time;
			ReportLog(2);
		}

		// The new stream starts without the chosen slice quality, so it is applied again here.
		if (IsPlaySliceVideo)
		{
			ChangeQuality(_scliceQuality);
		}
	}
    protected override void PlayFailed(int code)
	{
        // Code 10200 pauses and shows the no-network tip through ShowErrorWindow; a failure on the
        // first attempt is also reported as type 3.
        if (code == 10200)
        {
            if (_LiveMode)
            {
                ShowErrorWindow();
            }
			else
			{
                ShowErrorWindow();
			}
		}
		if (_isFirstVideo)
		{
			_playStartTime = Time.time;
			ReportLog(3);
		}

        base.PlayFailed(code);
    }

	public void SetExtraData(VideoViewparam data)
	{
        if (data == null)
        {
            m_param = VideoViewparam.NoneValue;
            return;
        }
        m_param = data;
	}

    /// <summary>
    /// SetPlayMode must run before OnLiveSteamInfo, which ignores info unless the mode is live;
    /// clearing _LiveSteam makes the given room count as new so playback starts.
    /// </summary>
    public void LoadPartnerLive(LiveSteamInfo steam)
    {
        _movieId = steam.RoomId;
        SetPlayMode(OLVideoPlayerManager.VIDEO_TYPE.partnerLive);
        AlvoMex.IP2PServices.Instance.P2PInit();
        _CurrentSeekPos = 0;

        _isFirstVideo = true;
        _FirstShowTime = Time.time;

        CheckNetwork();
        // Live progress is checked once a second until Quit calls CancelInvoke.
        InvokeRepeating("CheckLiveStuck", 0, 1);

        _livePollTime = Time.time;
        _LiveSteam = null;
        OnLiveSteamInfo(steam);
    }


    /// <summary>
    /// Always requests episode 0 and, unlike LoadMovie, keeps the previous _currentQuality and
    /// IsPlaySliceVideo; PrepareData then reloads history by id.
    /// </summary>
    public void LoadPartnerVideo(OLVideoDetail detail)
    {
		SetPlayMode(OLVideoPlayerManager.VIDEO_TYPE.partnerVideo);

        _movieId = detail.Id;
        _CurrentSeekPos = 0;


        _isFirstVideo = true;
        _FirstShowTime = Time.time;
        _olHistory = null;
        _LocalPause = false;

        PrepareData(detail.Id, detail, 0);

    }
    //! 设定集数
    public void LoadMovie(OLVideoDetail detail, int? setIndex = null)
    {
		// A null setIndex lets saved history choose the episode and position; a value forces that
		// episode.
		SetPlayMode(OLVideoPlayerManager.VIDEO_TYPE.PlayOLVideo);

        IsPlaySliceVideo = false;
        _CurrentSeekPos = 0;

        _isFirstVideo = true;
        _FirstShowTime = Time.time;
        // Empty, so quality comes from history or from GetCurQuality's fallbacks.
        _currentQuality = string.Empty;
        _LocalPause = false;

		PrepareData(detail.Id, detail, setIndex);

	}

	public void LoadLocalMovie(LocalVideoDetail localData)
	{
		SetPlayMode(OLVideoPlayerManager.VIDEO_TYPE.PlayLocalVideo);

        // -1 until local history restores a saved audio track.
        _audioSteamIndex = -1;
        _CurrentSeekPos = 0;

        _localData = localData;


		_isFirstVideo = true;
		_FirstShowTime = Time.time;
        _LocalPause = false;

		// Local history is keyed by file path and read synchronously, and OnLocalHistory starts
		// playback before the type 1 report below.
		HistoryData localHistory = Services.HistoryService.ReadLocalHistoryByName(_localData.videoPath);

        OnLocalHistory(localHistory);


        ReportLog(1);
	}

	public void LoadLive()
	{
		SetPlayMode(VIDEO_TYPE.playLive);

        // Clears _LiveSteam and asks for stream info; nothing plays until that info reaches
        // OnLiveSteamInfo.
        LiveRefreshSteam(true);
		_CurrentSeekPos = 0;

		_isFirstVideo = true;
		_FirstShowTime = Time.time;
		CheckNetwork();
		InvokeRepeating("CheckLiveStuck", 0, 1);

		_livePollTime = Time.time;

    }

    private void PrepareData(int movieId, OLVideoDetail detail, int? setIndex)
    {
		// History is read synchronously, so OnHistoryReady and possibly playback run before this
		// method returns, and CheckStuck starts afterwards.
		ChangeStatus(VideoPlayStatus.LoadingDetail);


		this._movieId = movieId;
		this._detail = detail;
        // May be null; OnHistoryReady and OnDetailReady use null to mean "follow history".
        _currentSetIndex = setIndex;

        CheckNetwork();
        HistoryData history = Services.HistoryService.ReadOnlineHistoryById(_movieId.ToString());
        DebugHelper.Log(">>history : " + (history == null));
        OnHistoryReady(history);

        InvokeRepeating("CheckStuck", 0, 1);
	}

    private void CheckNetwork()
    {
		_NetWorkStop = false;
		// No network shows the error window; any other type goes to OnNetworkStatusChanged, which
		// pauses and warns for everything except Wifi.
		NetworkType networkType = Services.PublicService.GetNetworkType();

		if (networkType == NetworkType.None)
		{
			ShowErrorWindow();
		}
		else
		{
			OnNetworkStatusChanged(networkType);
		}
	}

	//! 直播url
	private string getLiveQualityUrl(LiveSteamInfo steam)
    {
        // Tries the current quality, then DefaultQuality, 720, 1080, 4k and 480; 240 is never
        // picked. With only "480" listed and an empty current quality it returns the 480 URL, and
        // it returns null when steam is null or nothing matches.
        if (steam == null) return null;

        LiveSteamQuality quality = steam.QualityList.FirstOrDefault(p => p.Quality == _currentQuality);
        if (quality == null)
        {
            quality = steam.QualityList.FirstOrDefault(p => p.Quality == DefaultQuality);
        }
        if (quality == null)
        {
            quality = steam.QualityList.FirstOrDefault(p => p.Quality == HighQuality);
        }
        if (quality == null)
        {
            quality = steam.QualityList.FirstOrDefault(p => p.Quality == SuperQuality);
        }
        if (quality == null)
        {
            quality = steam.QualityList.FirstOrDefault(p => p.Quality == Quality4K);
        }
        if (quality == null)
        {
            quality = steam.QualityList.FirstOrDefault(p => p.Quality == NormalQuality);
        }
        if(quality == null)
        {
            return null;
        }
        return quality.SteamUrl;
    }

    public void OnLiveSteamInfo(LiveSteamInfo steam)
    {
        // Only playLive and partnerLive are handled here.
        if (CurVideoType != OLVideoPlayerManager.VIDEO_TYPE.playLive && CurVideoType != OLVideoPlayerManager.VIDEO_TYPE.partnerLive) return;

        string url = getLiveQualityUrl(steam);
        // A missing room, RoomStatus of 2 or more, or no usable URL pauses and shows the live
        // stream error tip.
        if (steam == null || steam.RoomStatus >= 2 || string.IsNullOrEmpty(url))
        {
            OnLiveRoomErrorExit();
            return;
        }
        string localUrl = getLiveQualityUrl(_LiveSteam);

        // Playback restarts only for a new room or a changed URL; because of the || order,
        // localUrl is not touched when _LiveSteam is null.
        if (_LiveSteam == null || steam.RoomId != _LiveSteam.RoomId || !localUrl.Equals(url))
		{
            DebugHelper.Log(">Live steamInfo " + url + " steam null? " + (_LiveSteam == null) + "cur roomId: " + steam.RoomId);
            _LiveSteam = steam;

			// rtmp URLs play directly and .m3u8 URLs get the "m3u8live:" prefix; any other URL
			// goes to P2PStartPlay, where -100 is not logged as an error.
			if (url.StartsWith("rtmp://"))
			{
				PlayLive(url);
			}
			else if (url.EndsWith(".m3u8"))
			{
                string u = "m3u8live:" + url;
				PlayLive(u);
			}
			else
			{
				int error = AlvoMex.IP2PServices.Instance.P2PStartPlay(url);
				if (error < 0 && error != -100)
				{
					Debug.Log(">p2p error flag : " + error);
				}
			}
		}
	}

	void OnLiveRoomErrorExit()
	{
        Pause(false);
        if (ShowTipsCallback != null)
            ShowTipsCallback(VideoTipsType.LiveSteamError, null);
	}

	#region 播放

	/// <summary>
	/// Resumes at the saved position unless it equals the total, which means finished, so 30000 of
	/// 60000 ms starts at 30000 while 60000 of 60000 starts at 0.
	/// </summary>
	private void OnLocalHistory(HistoryData history)
	{
		DebugHelper.Log("> history " + (history == null));
		int startPos = 0;
		this._localHistory = history;

		AlvoMex.BFPlayerType playerType = AlvoMex.BFPlayerType.GPU_PLUS_PLAYER;
		Video3DType type = _localData.video3Dtype;
		if (history != null)
		{
			if (history.playDuration == history.totalDuration)
			{
				startPos = 0;
			}
			else
			{
				startPos = history.playDuration;
			}

			// A saved decoder type above 0 overrides the GPU_PLUS default, and the 3D type and
			// audio track come from history when there is one.
			if (history.playType > 0)
			{
				playerType = (AlvoMex.BFPlayerType)history.playType;
			}
			type = VideoDataUtils.HistoryTo3DType(history.video3dType);
			_audioSteamIndex = history.audioTrack;
		}
        // sourceType 1 forces the CPU player whatever history says.
        if (_localData.sourceType == 1)
        {
            playerType = AlvoMex.BFPlayerType.CPU_PLAYER;
        }
		StartPlay(playerType, _localData.videoPath, type, startPos);
	}



	private void OnHistoryReady(HistoryData onlineVideoPlayHistory)
	{
		// An inactive object stops here, so no detail handling or playback happens.
		if (!this.gameObject.activeInHierarchy)
			return;

		this._olHistory = onlineVideoPlayHistory;
        if (_olHistory != null || _detail != null) {
            ResetReportStatus();
        }
		if (this._olHistory != null)
		{
            DebugHelper.Log(">>>> getHistory " + this._olHistory.playDuration 
                            + " history/selectSet:  " + this._olHistory.lastSetIndex + " / " + _currentSetIndex);
            //在读取历史记录时，检查对应视频是否播放过（某一集album是否checked等）.如果没有找到，就不读取历史记录了
			if (_currentSetIndex.HasValue)
			{
                int? setNum = _currentSetIndex;
                if (setNum != this._olHistory.lastSetIndex || !setNum.HasValue)
				{
					DebugHelper.Log(">>>> getHistory fail > null");
					this._olHistory = null;
				}
			}
		}
		// Without detail data, playback waits for a later OnDetailReady call.
		if (this._detail == null)
		{
			DebugHelper.Log(">>>> play detail info > null");
			return;
		}
		OnDetailReady(_detail);
	}


	public void OnDetailReady(OLVideoDetail onlineVideoDetail)
	{
		// Null detail marks loading as failed and shows the error window; detail for another movie
		// id is ignored.
		if (onlineVideoDetail == null)
		{
			ChangeStatus(VideoPlayStatus.LoadDetailFailed);
			ShowErrorWindow();
			return;
		}
		if (this._movieId != onlineVideoDetail.Id)
			return;

		this._detail = onlineVideoDetail;
		// Fills episode gaps across quality albums before any album is indexed by episode.
		this.CleanUpAlbums();
		int setIndex = 0;
		int startPos = 0;

        if (this._olHistory != null)
		{
            DebugHelper.Log(">history ready" + this._olHistory.lastSetIndex + "/" + this._detail.TotalSet + " == " + this._olHistory.playDuration + " - " + this._olHistory.totalDuration);
            DebugHelper.Log(">history quality : " + this._olHistory.videoClarity);
            // Saved quality is restored except for panorama videos on devices without HD ability.
            if (!Services.PublicService.GetHDAbility() && onlineVideoDetail.isPano) { }
            else
            {
                this._currentQuality = this._olHistory.videoClarity;
            }
            // A requested episode resumes only when it matches history and was not finished;
            // otherwise it starts at 0.
            if (_currentSetIndex.HasValue)
            {
                setIndex = _currentSetIndex.Value;
                if (this._olHistory.playDuration == this._olHistory.totalDuration)
                {
                    startPos = 0;
                }
                else if (setIndex == this._olHistory.lastSetIndex)
                {
                    startPos = this._olHistory.playDuration;
                }
                else
                {
                    startPos = 0;
                }
            }
            else
            {
                // Without a requested episode, a finished one moves on: lastSetIndex 1 of TotalSet
                // 5 plays episode 2 from 0, while finished episode 4 of 5 wraps to episode 0.
                if (this._olHistory.playDuration == this._olHistory.totalDuration)
                {
                    if (this._olHistory.lastSetIndex + 1 < this._detail.TotalSet)
                    {
                        setIndex = this._olHistory.lastSetIndex + 1;
                        startPos = 0;
                    }
                    else
                    {
                        setIndex = 0;
                        startPos = 0;
                    }
                } 
                else
                {
                    setIndex = this._olHistory.lastSetIndex;
                    startPos = this._olHistory.playDuration;
                }
            }
            Debug.Log(">> ready to > " + setIndex + " > " + startPos);
        }
        else if (_currentSetIndex.HasValue)
		{
            setIndex = _currentSetIndex.Value;
        }
		ChangeStatus(VideoPlayStatus.HistoryReady);

		StartPlayVideo(setIndex, startPos);
        // Runs after StartPlayVideo because that call sets IsPlaySliceVideo from the episode data;
        // slice quality prefers history, else the automatic quality string.
        if (IsPlaySliceVideo)
        {
            if (_olHistory != null && !string.IsNullOrEmpty(_olHistory.videoClarity))
            {
                _scliceQuality = _olHistory.videoClarity;
            }
            else
            {
                _scliceQuality = VideoDataUtils.GetQualityStr(VideoQuality.QAuto);
			}
        }
	}

	/// <summary>
	/// Changes albums in place so each album can serve every episode, appending the j-th entry from
	/// the first other album that has one, in the order 720, 480, 1080, 4k, 240. With TotalSet 5, a
	/// 1080 album of 3 entries and a 720 album of 5, the 1080 album gains the 720 entries 3 and 4.
	/// </summary>
	private void CleanUpAlbums()
	{
		AlbumData lowAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == LowQuality);
		AlbumData hightAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == HighQuality);
		AlbumData normalAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == NormalQuality);
		AlbumData superAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == SuperQuality);
		AlbumData ultraAlbum = _detail.Albums.FirstOrDefault(p => p.HdType == Quality4K);
		for (int i = 0; i < _detail.Albums.Count; ++i)
		{
			var album = _detail.Albums[i];

			for (int j = 0; j < _detail.TotalSet; j++)
			{
				if (album.VideoDatas.Count > j)
					continue;

				if (hightAlbum != null && hightAlbum.VideoDatas.Count > j)
					album.VideoDatas.Add(hightAlbum.VideoDatas[j]);
				else if (normalAlbum != null && normalAlbum.VideoDatas.Count > j)
					album.VideoDatas.Add(normalAlbum.VideoDatas[j]);
				else if (superAlbum != null && superAlbum.VideoDatas.Count > j)
					album.VideoDatas.Add(superAlbum.VideoDatas[j]);
				else if (ultraAlbum != null && ultraAlbum.VideoDatas.Count > j)
					album.VideoDatas.Add(ultraAlbum.VideoDatas[j]);
				else if (lowAlbum != null && lowAlbum.VideoDatas.Count > j)
					album.VideoDatas.Add(lowAlbum.VideoDatas[j]);

			}
		}
	}

	private void ResetReportStatus()
	{
	}

	private void PlayLive(string url)
	{
		// Always uses GPU_PLUS_PLAYER from position 0 and reads _LiveSteam, which OnLiveSteamInfo
		// sets before calling here.
		Debug.Log(">Live Play " + url + " . " + LiveMode);

        Video3DType type = _LiveSteam.Is3D;
        // Partner live streams in any 3D format are played as VideoLR3DNoZoom.
        if(type != Video3DType.Video2D && CurVideoType == OLVideoPlayerManager.VIDEO_TYPE.partnerLive)
        {
            type = Video3DType.VideoLR3DNoZoom;
        }
        StartPlay(AlvoMex.BFPlayerType.GPU_PLUS_PLAYER, url, type, 0);
	}

    public void LiveRefreshSteam(bool force)
    {
        DebugHelper.Log(">Live refresh : " + force);
        // A forced refresh drops the cached info, so the next info restarts playback even if its
        // URL is unchanged, and shows the loading status meanwhile.
        if (force)
        {
            _LiveSteam = null;
            ChangeStatus(VideoPlayStatus.LoadingDetail);
        }
        if (LiveInfoCallback != null)
        {
            LiveInfoCallback();
        }
    }

    private void OnP2PState(int state, string url)
    {
        // Only state 2 counts as success; any other state shows the error window.
        if (state != 2)
        {
            Debug.Log(">p2p P2PStart error: " + state);
            ShowErrorWindow();
            return;
        }
        Debug.Log(">p2p state ============= " + url);
        // Playback is queued onto the main thread, where Unity calls must run, and goes to
        // PlayLive or PlayMovie according to live mode.
        Loom.QueueOnMainThread(()=>{
			if (_LiveMode)
			{
				PlayLive(url);
			}
			else
			{
				PlayMovie(url);
			}
		});
    }

	/// <summary>
	/// Runs every second. While playing it tracks position changes and refreshes live info every 20
	/// seconds without forcing; while preparing or loading it shows the error window after 60
	/// seconds. Unlike CheckStuck, it shows no loading tip when a playing stream stalls.
	/// </summary>
	void CheckLiveStuck()
	{
		float time = Time.time;
		if (_status == VideoPlayStatus.Playing)
		{
			int curPos = GetCurrentPosition();
			if (curPos != _stuckPosition)
			{
				_stuckPosition = curPos;
				_stuckStartTime = time;
				ShowLoadingTip(false);
			}
			else
			{
			}

			if (time - _livePollTime > 20)
			{
				_livePollTime = Time.time;
				LiveRefreshSteam(false);
			}
		}
        else if (_status == VideoPlayStatus.Preparing || _status == VideoPlayStatus.LoadingDetail)
        {
            if (Time.time - _stuckStartTime > 60)
            {
                ShowErrorWindow();
                _stuckStartTime = Time.time;
                Debug.Log(">> CheckStuck  Preparing");
            }
        }
    }


	public string GetCurQuality()
	{
		// Keeps the current quality only if an album has it; otherwise tries DefaultQuality, 720,
		// 1080, 480, 4k and then the first album, returning 720 when there is no detail. With
		// current "4k", albums 480 and 1080 and default 720, it returns 1080.
		if (string.IsNullOrEmpty(this._currentQuality) || this._detail == null || !this._detail.Albums.Exists(p => p.HdType == _currentQuality))
		{
			if (_detail == null) return HighQuality;
			AlbumData album = this._detail.Albums.FirstOrDefault(p => p.HdType == this.DefaultQuality);
			if (album == null)
			{
				album = this._detail.Albums.FirstOrDefault(p => p.HdType == HighQuality);
			}
			if (album == null)
			{
				album = this._detail.Albums.FirstOrDefault(p => p.HdType == SuperQuality);
			}
			if (album == null)
			{
				album = this._detail.Albums.FirstOrDefault(p => p.HdType == NormalQuality);
			}
			if (album == null)
			{
				album = this._detail.Albums.FirstOrDefault(p => p.HdType == Quality4K);
			}
			if (album == null)
			{
				album = this._detail.Albums[0];
			}
			return album.HdType;
		}
		return this._currentQuality;
	}

	private void StartPlayVideo(int setIndex, int startTime, string quality = null)
    {
        if (this._detail == null)
            return;
        if (quality == null)
        {
            quality = this.GetCurQuality();
        }

		// Status becomes Preparing first, so an early return below leaves Preparing, and
		// CheckStuck raises the error window after 90 seconds.
		ChangeStatus(VideoPlayStatus.Preparing);
		this._startPoistion = startTime;

		DebugHelper.Log(">>> _detail.Albums size : " + _detail.Albums.Count);

		AlbumData album = this._detail.Albums.FirstOrDefault(p => p.HdType == quality);
		if (album == null)
		{
			DebugHelper.Log(">>> no cur Quality: " + quality);
			return;
		}
		this._currentQuality = quality;
		DebugHelper.Log(">>> curIndex : " + setIndex);

		// An out-of-range episode falls back to 0: asking for 7 of 5 episodes plays episode 0.
		if (setIndex < 0 || setIndex >= album.VideoDatas.Count)
		{
			setIndex = 0;
		}
		_currentSetIndex = setIndex;
        
		VideosData data = album.VideoDatas[setIndex];
        // Slice mode follows the episode, so switching episodes can turn it on or off.
        IsPlaySliceVideo = data.IsSlice;
		string url = data.PlayUrl;
		if (string.IsNullOrEmpty(url))
		{
			Debug.LogError("cur quality " + quality + " play url is null !");
			return;
		}

        Debug.Log((string.Format(">>>start play:{0},{1},{2},{3},{4}", url, setIndex, startTime, quality, IsPlaySliceVideo)));

		// Quality and episode are already recorded here, so NetWorkReTry can restart from them.
		if (_NetWorkStop)
		{
			return;
		}
		PlayMovie(url);
		if (_isFirstVideo)
		{
			ReportLog(1);
		}
	}

    /// <summary>
    /// Reads _detail and _startPoistion, so StartPlayVideo or a previous load must have set them.
    /// </summary>
    public void PlayMovie(string url)
    {
        
		Video3DType type = _detail.video3DType;
		if (type != Video3DType.Video2D && CurVideoType == VIDEO_TYPE.partnerVideo)
		{
			type = Video3DType.VideoLR3DNoZoom;
		}
		AlvoMex.BFPlayerType playType = AlvoMex.BFPlayerType.GPU_PLUS_PLAYER; 

		// Plain .mp4 URLs not using qstp get GPU_PLAYER and others stay GPU_PLUS_PLAYER; .m3u8
		// URLs get the "m3u8:" prefix, not the "m3u8live:" used for live.
		if (!url.StartsWith("qstp://") && url.EndsWith(".mp4"))
		{
			playType = AlvoMex.BFPlayerType.GPU_PLAYER;
		}

		if (url.EndsWith(".m3u8"))
		{
			url = "m3u8:" + url;
		}
        StartPlay(playType, url, type, this._startPoistion);
    }

    void UpdateMovieTime()
    {
        // Position minus start offset in seconds: at 95000 ms after starting from 30000 ms this
        // gives 65.
        _movieTime = (GetCurrentPosition() - _startPoistion) / 1000f;
    }

	public void ChangeSet(int setIndex)
    {
        Debug.Log(">>>ChangeSet: " + setIndex);
        // Captures play time of the old episode before the new one starts at 0 in the current
        // quality.
        this.UpdateMovieTime();
        this.StartPlayVideo(setIndex, 0, _currentQuality);

    }

    /// <summary>
    /// 获取视频的所有轨道信息
    /// </summary>
    /// <returns></returns>
    public override string GetVideoDetialInfo()
    {
        // Track info is available only for local videos with an active player, and null is
        // returned otherwise.
        if(CurVideoType == VIDEO_TYPE.PlayLocalVideo && _playerManager != null && _playerManager.GetCurPlayer() != null)
        {
            return this._playerManager.GetCurPlayer().GetVideoDetialInfo();
        }
        return null;
    }

    /// <summary>
    /// 设置选中的音频流（音轨）
    /// </summary>
    /// <param name="index">音频流的下标</param>
    public override void SetAudioStream(int index)
    {
        DebugHelper.Log(">audio setIndex: " + index);
        // The index is stored only when applied, and SavePlayHistory later writes it to local
        // history.
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo && _playerManager != null && _playerManager.GetCurPlayer() != null)
        {
			_audioSteamIndex = index;
            this._playerManager.GetCurPlayer().SetAudioStream(index);
        }
    }
	public override int[] GetSliceQualitys()
	{
		// Slice quality calls reach the base player only in slice mode.
		if (!IsPlaySliceVideo)
			return null;

		return base.GetSliceQualitys();
    }

	public override void SetSliceQuality(int quality)
	{
		if (!IsPlaySliceVideo)
			return;

		base.SetSliceQuality(quality);

	}


    public void ChangeQuality(VideoQuality quality)
    {
        string q = VideoDataUtils.GetQualityStr(quality);
        // Qualities with no string form are ignored.
        if (String.IsNullOrEmpty(q)) return;

        ChangeQuality(q);
    }

	/// <summary>
	/// 切换清晰度
	/// </summary>
	public void ChangeQuality(string quality)
	{
		// Local files have a single quality, so the call is ignored.
		if (CurVideoType == VIDEO_TYPE.PlayLocalVideo) return;

        // Live: the cached info is replayed with _LiveSteam cleared so OnLiveSteamInfo restarts on
        // the new quality URL; with no info yet, the quality is only stored for the next info.
        if (CurVideoType == VIDEO_TYPE.playLive)
        {
             _currentQuality = quality;
             if (_LiveSteam == null) return;
             DebugHelper.Log(">Live ChangeQuality : " + quality);

             LiveSteamInfo steam = _LiveSteam;
             _LiveSteam = null;
             OnLiveSteamInfo(steam);
        }
        else if (IsPlaySliceVideo)
        {
            _scliceQuality = quality;
            _currentQuality = quality;
            int[] qualitys = null;

            qualitys = GetSliceQualitys();
            // ParseSliceBits turns the quality into a value for SetSliceQuality, and results of 0
            // or below are sent as -1.
            int moudle = VideoDataUtils.ParseSliceBits(qualitys, quality);
            if (moudle <= 0)
            {
                SetSliceQuality(-1);
            }
            else
            {
                SetSliceQuality(moudle);
            }
        }
        else
        {
			if (_detail == null) return;

			//由onlineVideoDetail获取当前清晰度的视频信息
			AlbumData album = this._detail.Albums.FirstOrDefault(p => p.HdType == quality);

            if (!IsPlaySliceVideo && album == null)
            {
                DebugHelper.Log("> changeQuality no cur Quality: " + quality);
                return;
            }
            this.UpdateMovieTime();
			int startPos = GetCurrentPosition();
			if (this._ScanPlayMode)
			{
                Debug.LogWarning(">scan change" + quality);
				return;
			}
			DebugHelper.Log(">quality pos: " + startPos);

			StartPlayVideo(_currentSetIndex.Value, startPos, quality);
		}

        if (ChangeQualityCallback != null)
        {
            ChangeQualityCallback(quality);
        }
    }

    /// <summary>
    /// Replaces detail only for the same movie id and restarts the current episode at the current
    /// position with GetCurQuality's choice.
    /// </summary>
    private void OnScaneInfo(OLVideoDetail onlineVideoDetail)
    {
        Debug.LogWarning(">scan Info" + onlineVideoDetail.Id);
        if (this._movieId != onlineVideoDetail.Id)
            return;

        this._detail = onlineVideoDetail;

        this.UpdateMovieTime();
        int startPos = GetCurrentPosition();

        StartPlayVideo(_currentSetIndex.Value, startPos);
    }

    /// <summary>
    /// Runs every second. While playing, no progress for over 1 second shows the loading tip and
    /// over 60 seconds shows the error window, with the timer reset so it repeats at most every 60
    /// seconds. Preparing or loading for over 90 seconds also shows the error window.
    /// </summary>
    void CheckStuck()
    {
        if (_status == VideoPlayStatus.Playing)
        {
            int curPos = GetCurrentPosition();
            if (curPos != _stuckPosition)
            {
                _stuckPosition = curPos;
                _stuckStartTime = Time.time;
                ShowLoadingTip(false);
            }
            else
            {
                if (Time.time - _stuckStartTime > 1)
                {
                    ShowLoadingTip(true);
                }

                if (Time.time - _stuckStartTime > 60)
                {
                    ShowErrorWindow();
                    _stuckStartTime = Time.time;
                    Debug.Log(">> CheckStuck");
                }
            }
        }
        else if (_status == VideoPlayStatus.Preparing || _status == VideoPlayStatus.LoadingDetail)
        {
            if (Time.time - _stuckStartTime > 90)
            {
                ShowErrorWindow();
                _stuckStartTime = Time.time;
                Debug.Log(">> CheckStuck  Preparing");
            }
        }
    }

	public void SavePlayHistory(bool isEnd, bool ignoreTime = false)
	{
		// Nothing is saved in scan mode, without a player, or for playLive; a zero duration or,
		// unless ignoreTime, a position under 1000 ms also skips saving.
		if (_ScanPlayMode || _playerManager == null || CurVideoType == VIDEO_TYPE.playLive) return;

		int duration = this.GetDuration();
		if (duration == 0) return;

		int curPos = GetCurrentPosition();
        Debug.Log(" >>> Save == " + curPos);
		if (!ignoreTime && curPos < 1000) return;

        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            if (_localData == null) return;
			if (this._localHistory == null)
			{
				this._localHistory = new HistoryData(0);

				this._localHistory.videoTitle = _localData.name;
				this._localHistory.videoPlayUrl = _localData.videoPath;
			}
			_localHistory.videoType = (int)this.mModelType;
			_localHistory.playType = (int)this.DecodeType;
            this._localHistory.totalDuration = duration;

			// isEnd stores the full duration, which the next load reads as finished, so local
			// files restart at 0 and online series move to the next episode.
			if (isEnd)
			{
				this._localHistory.playDuration = duration;
			}
			else
			{
				this._localHistory.playDuration = curPos;
			}

            this._localHistory.video3dType = VideoDataUtils.ToHistory3DType(_video3D);
			this._localHistory.audioTrack = _audioSteamIndex;

            Services.HistoryService.WriteLocalHistory(this._localHistory);
        }
        else
        {
            if (this._detail == null) return;
			if (this._olHistory == null)
			{
				this._olHistory = new HistoryData(1);

				this._olHistory.videoId = this._detail.Id.ToString();
				this._olHistory.videoTitle = this._detail.Name;
				this._olHistory.videoImg = this._detail.hpic;
			}
			// Without an album for the current quality, the first album is accepted only in slice
			// mode; otherwise nothing is saved.
			AlbumData albumData = this._detail.Albums.FirstOrDefault(p => p.HdType == _currentQuality);
			if (albumData == null)
			{
				albumData = this._detail.Albums[0];
                if (!IsPlaySliceVideo || albumData == null)
                {
                    DebugHelper.LogError("save history non cur quality: " + _currentQuality);
                    return;
                }
            }
			this._olHistory.videoType = (int)this.mModelType;
			this._olHistory.totalDuration = duration;
			this._olHistory.videoSet = albumData.SetCount;

			this._olHistory.video3dType = VideoDataUtils.ToHistory3DType(_detail.video3DType);

			this._olHistory.videoClarity = this.CurQuality;
			// resType is 1 for Mode_Rect and 4 for every other model type.
			this._olHistory.resType = mModelType == VideoModelType.Mode_Rect ? 1 : 4;
			this._olHistory.detailUrl = this.m_param.detailUrl;
            
			if (isEnd)
			{
				this._olHistory.playDuration = this._olHistory.totalDuration;
			}
			else
			{
				this._olHistory.playDuration = curPos;
			}

			// An index out of range is saved as 0, and the play URL is recorded only when the
			// index names an existing entry.
			if (_currentSetIndex.Value < 0 || _currentSetIndex.Value > albumData.VideoDatas.Count)
			{
				this._olHistory.lastSetIndex = 0;
			}
			else
			{
				this._olHistory.lastSetIndex = _currentSetIndex.Value;
                int playIndex = this._olHistory.lastSetIndex;
                if (playIndex >= 0 && playIndex < albumData.VideoDatas.Count)
                {
                    this._olHistory.videoPlayUrl = albumData.VideoDatas[playIndex].PlayUrl;
                }
			}
            this._olHistory.playFinished = isEnd ? 1 : 0;
			DebugHelper.Log(">history == " + this._olHistory.playDuration + " -- " + this._olHistory.videoClarity);


			Services.HistoryService.WriteOnlineHistroy(this._olHistory);
        }
    }




    /// <summary>
    /// Report types used here are 1 at load or start, 2 at first start, 3 at first failure and 7 at
    /// quit. Local reports return without sending when _localData is null, online reports when
    /// _detail is null, and other types send only the shared fields.
    /// </summary>
    private void ReportLog(int type)
    {
        Dictionary<string, string> msg = new Dictionary<string, string>();
        msg["etype"] = "vv";
        msg["vvtype"] = type.ToString();
        msg["tpos"] = this.m_param.mTpos.ToString();
        msg["pagetype"] = this.m_param.pageType;
        msg["is_ol"] = CurVideoType == VIDEO_TYPE.PlayLocalVideo ? "0" : "1";
        msg["roundid"] = this.m_roundId.ToString();

        if (type == 2)
        {
			// The cast applies before multiplying, so 2.7 seconds reports 2000.
			int ltime = (int)(Time.time - _FirstShowTime) * 1000;
			msg["ltime"] = ltime.ToString();
        }
        else if (type == 7)
		{
            int utime = (int)(Time.time - _playStartTime) * 1000;
			msg["utime3"] = utime.ToString();
		}

        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            if (_localData == null) return;
            msg["title"] = _localData.name;
            msg["filepath"] = _localData.videoPath;

			int duration = this.GetDuration();
            if (duration > 0)
            {
                // Milliseconds to minutes: 5400000 ms reports 90.
                float filetime = duration / 60000.0f;
                msg["filetime"] = filetime.ToString();
            }
        }
		else if (CurVideoType == VIDEO_TYPE.PlayOLVideo)
		{
            if (_detail == null) return;
            msg["title"] = _detail.Name;

			string idKey = "movieid";
			string typeKey = "movietypeid";
			// The panorama player reports under different id and type keys.
			if (IsPanoramaPlayer)
			{
				idKey = "videoid";
				typeKey = "typeid";
			}
			msg[idKey] = _detail.Id.ToString();
			if (!string.IsNullOrEmpty(_detail.MovieTypeId))
			{
				msg[typeKey] = _detail.MovieTypeId;
			}
		}

		Services.PublicService.ReportMsg(msg);
    }

	#endregion 播放

	#region 回调

	protected override void OnPlayEnd()
	{
        OnUpdateSubtitleTextCallBack(string.Empty);
        Debug.LogWarning("OnPlayEnd");
		ChangeStatus(VideoPlayStatus.End);

		UpdateMovieTime();

        // Local files quit at their end and run VideoEndCallback, with no auto-advance.
        if (CurVideoType == VIDEO_TYPE.PlayLocalVideo)
        {
            Quit(true);
            if (this.VideoEndCallback != null)
            {
                VideoEndCallback();
            }
            return;
        }

        // Saves the episode as finished, then advances on the main thread if episodes remain: with
        // TotalSet 3, episode 1 moves to 2 and episode 2 quits.
        SavePlayHistory(true);
        Debug.Log(">>>OnPlayEnd " + _currentSetIndex.Value + " / " + this._detail.TotalSet);

        if (_currentSetIndex.Value < this._detail.TotalSet - 1)
        {
            Loom.QueueOnMainThread(() => {
                this.ChangeSet(_currentSetIndex.Value + 1);
            });
        }
        else
        {
            Quit(true);
            if (this.VideoEndCallback != null)
            {
                VideoEndCallback();
            }
        }
	}

	public void OnNetworkStatusChanged(NetworkType networkStatus)
    {
        Debug.Log(string.Format("net work changed:{0}----------", networkStatus));
        // None and Wifi do nothing here; any other network type pauses and shows the no-Wifi tip.
        switch (networkStatus)
        {
            case NetworkType.None:
            case NetworkType.Wifi:
                break;
            default:
                Pause(false);
                ShowNetworkTipWindow();
                break;
        }
    }

    public override void Quit(bool isEnd)
    {
        // Destoryed makes repeat calls harmless. CancelInvoke stops every repeating check,
        // including stuck detection and seek retry.
        if (CurVideoType == VIDEO_TYPE.Destoryed) return;
        this.StopSeekRepick();
        CancelInvoke();

        this.UpdateMovieTime();

        // History and the type 7 report run before base.Quit, and the mode becomes Destoryed only
        // afterwards, so ReportLog still sees the real video type.
        this.SavePlayHistory(isEnd);
		ReportLog(7);
        base.Quit(isEnd);

		SetPlayMode(VIDEO_TYPE.Destoryed);
        
        IsPlaySliceVideo = false;
    }

    protected override void OnContinueCallback()
    {
        base.OnContinueCallback();
        // Resuming a live stream forces a refresh, so playback restarts from fresh stream info.
        if (_LiveMode)
        {
            LiveRefreshSteam(true);
        }
    }

	protected override void OnPauseCallback()
	{
		base.OnPauseCallback();
	}

	public override void SetSeekPos(int pos)
	{
		// playLive cannot seek, so seek requests are ignored.
		if (CurVideoType == VIDEO_TYPE.playLive) return;

        base.SetSeekPos(pos);
	}

	public override void Seek(float sec)
	{
        Debug.Log(">> Seek: " + sec);
		if (CurVideoType == VIDEO_TYPE.playLive) return;

		base.Seek(sec);
	}

    //跳转错误重试
    private int _seekRepickTime;
    /// <summary>
    /// Signed seek value in seconds, ±5 at start and grown by SeekRepick.
    /// </summary>
    private float _seekTime;

    public void StartSeekRepick(bool forward)
    {
        _seekRepickTime = 0;
        _seekTime = forward ? 5 : -5;
        DebugHelper.Log(">seekRepick >>> start " + _seekTime);
        // Seeks every half second until StopSeekRepick or Quit cancels it.
        InvokeRepeating("SeekRepick", 0, 0.5f);
    }

    public void StopSeekRepick()
    {
        CancelInvoke("SeekRepick");
        _seekTime = 0;
        DebugHelper.Log(">seekRepick <<< stop ");
    }

    private void SeekRepick()
    {
        // From the seventh call the value grows 1.5 times on every other call: calls 0 to 5 use 5,
        // calls 6 and 7 use 7.5, and call 8 uses 11.25.
        if (_seekRepickTime >= 6 && _seekRepickTime % 2 == 0)
        {
            _seekTime *= 1.5f;
        }

        Seek(_seekTime);
        _seekRepickTime++;
    }
		

    private void RetryCallback()
    {
        Debug.Log(">> retry: " + _status);
        // Live retry forces a refresh; other retries depend on status, and statuses not listed do
        // nothing.
        if (_LiveMode)
        {
            LiveRefreshSteam(true);
            return;
        }
        switch (_status)
        {
            case VideoPlayStatus.LoadDetailFailed:
                ChangeStatus(VideoPlayStatus.LoadingDetail);
                break;
            case VideoPlayStatus.Preparing:
            case VideoPlayStatus.Playing:
            case VideoPlayStatus.Failed:
            case VideoPlayStatus.Paused:
                if (_detail == null)
                {
                    Debug.Log(">> retry: none detail");
                    ChangeStatus(VideoPlayStatus.LoadingDetail);
                }
                else
                {
                    // A playing player restarts the episode at its current position; otherwise the
                    // episode restarts from 0.
                    if (_playerManager.IsPlaying())
                    {
						StartPlayVideo(_currentSetIndex.Value, GetCurrentPosition(), _currentQuality);
					}
                    else
                    {
                        StartPlayVideo(_currentSetIndex.Value, 0, _currentQuality);
                    }
                }
                break;
        }
    }


	private void ChangeSetCallback(bool next)
	{
        int i;
        // No bounds check here: StartPlayVideo turns an out-of-range index into 0, so stepping
        // back from episode 0 plays episode 0.
        if (next)
        {
            i = _currentSetIndex.Value + 1;
        }
        else
        {
            i = _currentSetIndex.Value - 1;
        }
        ChangeSetCallback(i);
	}

    void ChangeSetCallback(int i)
	{
        ChangeSet(i);
        // Saves after the switch so history records the newly chosen episode index.
        SavePlayHistory(false);
	}

  #endregion

	private void ShowErrorWindow()
	{
        Debug.Log(">>> ShowErrorWindow ");
        // Always pauses; local videos show no tip.
        Pause(false);

        if (CurVideoType != VIDEO_TYPE.PlayLocalVideo && ShowTipsCallback != null)
            ShowTipsCallback(VideoTipsType.NoNetwork, null);
	}

	private void ShowNetworkTipWindow()
	{
		ShowLoadingTip(false);
        if (CurVideoType != VIDEO_TYPE.PlayLocalVideo && ShowTipsCallback != null)
			ShowTipsCallback(VideoTipsType.NoWifi, null);
	}

	private void NetWorkStop()
	{
		Pause(false);
		// Pauses and makes StartPlayVideo stop short of starting playback until NetWorkReTry.
		_NetWorkStop = true;
	}

	/// <summary>
	/// Clears the stop flag, resumes, then reloads detail or restarts the episode as RetryCallback
	/// does.
	/// </summary>
	private void NetWorkReTry()
	{
        _NetWorkStop = false;
        Continue(false);
		if (_detail == null)
        {
			Debug.Log(">> network retry: none detail");
			ChangeStatus(VideoPlayStatus.LoadingDetail);
		}
        else
        {
            if (_playerManager.IsPlaying())
            {
                StartPlayVideo(_currentSetIndex.Value, GetCurrentPosition(), _currentQuality);
            }
            else
            {
                StartPlayVideo(_currentSetIndex.Value, 0, _currentQuality);
            }

        }
	}



	protected override void ChangeStatus(VideoPlayStatus status)
	{
        Debug.Log(" player status: >" + status);
		base.ChangeStatus(status);
        // Every status change resets stuck tracking, so stuck timeouts count from entering the new
        // status.
        _stuckPosition = _startPoistion;
        _stuckStartTime = Time.time;

		switch (status)
        {
            case VideoPlayStatus.None:
                ShowLoadingTip(false);
                this.UpdateMovieTime();
                break;
            case VideoPlayStatus.Start:
                // A new start resets play time and shows loading until Playing hides it.
                this._movieTime = 0;
			    ShowLoadingTip(true);
                break;
            case VideoPlayStatus.HistoryReady:
				if (this._olHistory == null && _detail != null)
				{

				}
				break;
			case VideoPlayStatus.LoadingDetail:
				ShowLoadingTip(true);
				break;
            case VideoPlayStatus.LoadDetailFailed:
				ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Preparing:
				ShowLoadingTip(true);
                break;
            case VideoPlayStatus.Playing:
				ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Failed:
				ShowLoadingTip(false);
                break;
            case VideoPlayStatus.Paused:
				ShowLoadingTip(false);
                break;
			case VideoPlayStatus.End:
				ShowLoadingTip(false);
                break;
        }
	}

	protected override void OnInfoCallBack(int i, object obj)
	{
		base.OnInfoCallBack(i, obj);
		switch (i)
		{
			case 701:
			case 703:
				ShowLoadingTip(true);
				break;
			case 702:
			case 704:
				ShowLoadingTip(false);
				break;
		}
	}

    /// <summary>
    /// A local pause suppresses the loading tip, and hiding sends VideoTipsType.None.
    /// </summary>
    void ShowLoadingTip(bool show)
    {
        if (_LocalPause) show = false;
        if (ShowTipsCallback != null)
            ShowTipsCallback(show ? VideoTipsType.Loading : VideoTipsType.None , null);
    }

}
