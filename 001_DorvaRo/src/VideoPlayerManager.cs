#define VERBOSE

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AlvoMex;

public class VideoPlayerManager : MonoBehaviour {
    private const float SwitchDruration = 1.3f;

    protected BFPlayerManager _playerManager;
    protected BFScreenManager _screenManager;
    protected IBFScreen _curScreen;

    // top bottom 模式需要, 左右模式只要设置left
    public GameObject _leftmesh;
    public GameObject _rightmesh;

    //common
    protected VideoPlayStatus _status;
    protected string _playUrl;
    protected string _title;
    protected string _quality;
    protected Video3DType _video3D;
    protected int _startTime;
    
    private string _SubTitleText;

    public VideoModelType mModelType = VideoModelType.Mode_Rect;

    [HideInInspector]
    public bool LiveMode = false;

    public Action PauseCallback;
    public Action ContinueCallback;
    public Action<int, object> VideoInfoCallback;
    public Action<int> VideoErrorCallback;
    public Action VideoEndCallback;
    public Action VideoStartCallback;
    public Action VideoSeekEndCallback;
    public Action<VideoPlayStatus> ChangeStatusCallback;
    public Action<bool> QuitCallBack;
    public Action<VideoTipsType, string> ShowTipsCallback;
    public Action<string> SubtitleTextCallback;
    public Action SubtitleInitCallback;
    public Action PreparedCallback;

    protected int _CurrentSeekPos = 0;
    protected int _Duration = 0;
    public BFPlayerType DecodeType { get; protected set; }
    public Video3DType Video3dMode { get { return _video3D; } }
    public bool IsSoftPlay { get { return DecodeType == BFPlayerType.CPU_PLAYER; } }

    //others
    protected bool _IsBlueToothContent;
    private int m_tarSeekPos;
    private int m_tarSwitchPos;
    protected bool _LocalPause = false;
    public bool IsPauseState { get { return _LocalPause; } }

    protected int m_curSubtitleIndex = 0;
    protected int _audioSteamIndex = 0;

    //Scene Background Color
    public bool IsAnimatingBackground { get; private set; }
    private bool _isDark;
    private float _theaterModeLerpPercentage = 0.0f;
    public MeshRenderer BackgroundRenderer;
    public Texture2D[] m_TheatreTextures;
    private Color m_Begincolor = Color.white;
    private Color m_EndColor = Color.black;
    public static TheaterModeType TheaterMode;
    protected BrightnessType m_LastBrightnessType = BrightnessType.None;

    protected int m_roundId;        // 本次播放ID标识
    bool isSuccess = true;
    private bool isManual;
    private int m_curScreenAngle;

    protected virtual void Awake() {
        _playerManager = BFPlayerManager.Instance;
    }

    private void Update()
    {
        UpdateSceneBrightness();
    }
    
    //大部分手机都不支持播放过程中去挂起播放
    //会crash 部分机型会禁止播放		底层的问题
	protected virtual void OnApplicationPause(bool paused)	{
#if !UNITY_WEBPLAYER
		if (paused) {
			Pause ();
		} else {
		}
#endif
	}

	public virtual void Init(){
        _LocalPause = true;
        //create media controller
        InitMediaController();
	}

    public virtual void Quit(bool isEnd)
	{
        SwitchSceneBrightness(BrightnessType.White, true);

		if (QuitCallBack != null)
			QuitCallBack (isEnd);

        isManual = false;
        DebugHelper.Log("stop video, set isManual=" + isManual);

        if (_playerManager != null)		{
            _CurrentSeekPos = GetCurrentPosition();
			StopPlayer();
			_playerManager = null;
		}

        if( _screenManager != null )
        {
            GameObject.DestroyImmediate(_screenManager.gameObject, false);
            _screenManager = null;
        }
	}
    IEnumerator DelayQuit(bool isEnd)
    {
        yield return 0;

        if (TheaterMode != TheaterModeType.AutoGray && _isDark)
        {
            SwitchSceneBrightness(BrightnessType.White);
            yield return new WaitForSeconds(2.5f);
        }

        if (QuitCallBack != null)
            QuitCallBack(isEnd);

        isManual = false;
    }
    
    private void OnFirstVideoFrame() {
    }

    private void OnSubtitleCallBack() {
        BFPlayerCommon.Log("OnSubtitleCallBack");

        if(_playerManager != null)
            _playerManager.InitSubTitle();
        List<SubTitleUtils.SubTitleData> subtitleList = SubTitleUtils.Instance.GetSubTitleList();
        if (subtitleList.Count > 1) {
            int index = 1;
            if (m_curSubtitleIndex != 0) {
                index = m_curSubtitleIndex;
            }
            SetSubtitleIndex(index);
        }

        if (SubtitleInitCallback != null)
            SubtitleInitCallback();

    }

    public int GetSubtitleNum(){
        List<SubTitleUtils.SubTitleData> subtitleList = SubTitleUtils.Instance.GetSubTitleList();
        return subtitleList.Count;
    }

    public int GetSubtitleIndex(){
        return m_curSubtitleIndex;
    }

    /// <summary>
    /// 选中某个字幕
    /// </summary>
    /// index 1开始
    public void SetSubtitleIndex(int index) {
        m_curSubtitleIndex = index;
        DebugHelper.Log(">subTitle index: " + m_curSubtitleIndex);
        if (_playerManager != null) {
            _playerManager.SetSubTitleIndex(index);
        }
    }

    protected void OnUpdateSubtitleTextCallBack(string text) {
        Loom.QueueOnMainThread(() =>
        {
            _SubTitleText = text;
            if (SubtitleTextCallback != null)
                SubtitleTextCallback(_SubTitleText);
        });
    }

    protected virtual void OnContinueCallback() {
        Loom.QueueOnMainThread(() =>
        {
            if (ContinueCallback != null)
                ContinueCallback();
            ChangeStatus(VideoPlayStatus.Playing);
        });

    }

    protected virtual void OnPauseCallback() {
        Loom.QueueOnMainThread(() =>
        {
            if (PauseCallback != null)
                PauseCallback();
            ChangeStatus(VideoPlayStatus.Paused);
        });

    }

    protected virtual void OnPlayStart(){
        m_tarSeekPos = -1;
        m_tarSwitchPos = -1;

        DebugHelper.Log("Player Start:  ");
        if (TheaterMode != TheaterModeType.AutoGray && !_isDark)
        {
            SwitchSceneBrightness(BrightnessType.Gray);
        }
        ChangeStatus(VideoPlayStatus.Start);
        ChangeStatus(VideoPlayStatus.Playing);
        isSuccess = true;
        DebugHelper.Log("OnPlayStart:" + isSuccess);
        Loom.QueueOnMainThread(() => {
			if (VideoStartCallback != null)
				VideoStartCallback();
			
            if (_LocalPause){
				Pause(false);
			}
        });
    }

    protected virtual void OnPlayEnd() {
        Loom.QueueOnMainThread(() => {
            OnUpdateSubtitleTextCallBack("");
            Debug.LogWarning("OnPlayEnd");
            ChangeStatus(VideoPlayStatus.End);
            if (VideoEndCallback != null)
                VideoEndCallback();
        });

    }
    protected virtual void OnPlayError(int code) {
        if (code == 0 || code == -38 || code == 100)
            return;

        Loom.QueueOnMainThread(() => {
            DebugHelper.LogWarning("OnPlayError " + code + "  _status "+ _status);
            DebugHelper.LogWarning("_MediaController.GetDecodeType()=" + DecodeType);
            if (DecodeType == BFPlayerType.GPU_PLUS_PLAYER || DecodeType == BFPlayerType.GPU_PLAYER)
            {
                DebugHelper.Log(">>>>>>>>> Playerror ============================== ");
                SwitchPlayer(BFPlayerType.CPU_PLAYER);
            }
            else
            {
                PlayFailed(code);
            }
        });
    }

    #region GetMethods

    public virtual int[] GetSliceQualitys() {
        if (!IsStarted()) {
			return null;
		}
        DebugHelper.Log(">Slice GetSliceQualitys");
        if (_playerManager == null) {
            return null;
        }
        return _playerManager.GetSliceQualitys();
    }

    public virtual void SetSliceQuality(int quality) {
        if (!IsStarted()) {
			return;
		}
        DebugHelper.Log(">Slice SetSliceQuality" + quality);
        if (_playerManager != null) {
            _playerManager.SetSliceQuality(quality);
        }

    }

    public virtual string GetVideoDetialInfo() {
        if (_playerManager != null && _playerManager.GetCurPlayer() != null){
            return _playerManager.GetCurPlayer().GetVideoDetialInfo();
        }
        return null;
    }

    public virtual void SetAudioStream(int index) {
        if (_playerManager != null && _playerManager.GetCurPlayer() != null) {
            _audioSteamIndex = index;
            _playerManager.GetCurPlayer().SetAudioStream(index);
        }
    }

    public void SwitchPlayer(BFPlayerType type) {
        if (type == DecodeType) {
            return;
        }
        cleanSubTitle();
        DecodeType = type;

        if (_playerManager) {
            int pos = _playerManager.GetSeekPosition();
            if (pos <= 0 && m_tarSwitchPos > 0) {
                pos = m_tarSwitchPos;
            } else {
                m_tarSwitchPos = pos;
            }
            _playerManager.Play(type, _playUrl, pos, m_roundId);
        }
        OnUpdateSubtitleTextCallBack("");
    }

    private void cleanSubTitle() {
        List<SubTitleUtils.SubTitleData> subtitleList = SubTitleUtils.Instance.GetSubTitleList();
        if (subtitleList == null) {
            return;
        }
        while (subtitleList.Count > 1) {
            subtitleList.RemoveAt(1);
        }
        Loom.QueueOnMainThread(() => {
            if (SubtitleInitCallback != null)
                SubtitleInitCallback();
        });
    }

    #endregion

    #region inner

    protected virtual void PlayFailed(int code) {
        ChangeStatus(VideoPlayStatus.Failed);
        if (VideoErrorCallback != null)
            VideoErrorCallback(code);

        StopPlayer();
    }

    private void OnSeekComplate() {
        Loom.QueueOnMainThread(() => {
            DebugHelper.Log(">Seek complate..");
            m_tarSeekPos = -1;

            if (VideoSeekEndCallback != null)
                VideoSeekEndCallback();

            if (_LocalPause) {
                Continue(false);
            }
            if( !IsStarted())
            {
                DebugHelper.Log(">Video NOT started When Seek complate.");
            }
        });

    }

    protected virtual void OnInfoCallBack(int i, object obj) {
        Loom.QueueOnMainThread(() => {
            if (VideoInfoCallback != null)
                VideoInfoCallback(i, obj);
        });
    }
    #endregion
    #region Request
    public void Pause(bool checkStatu = false) {
        DebugHelper.Log(">Pause");
        if (_playerManager != null) {
            m_tarSeekPos = _playerManager.GetSeekPosition();
            _playerManager.Pause();
        }
        _LocalPause = true;
        if (_status == VideoPlayStatus.Playing)
        {
            OnPauseCallback();
        }
    }

    public void Continue(bool checkStatu = false) {
        _playerManager.Resume();
        _LocalPause = false;
        m_tarSeekPos = -1;
        if (_status == VideoPlayStatus.Paused)
        {
            OnContinueCallback();
        }

    }

    public bool IsPlaying() {
		if(_status == VideoPlayStatus.Playing || _status == VideoPlayStatus.Start)
			return true;
		else
			return false;
	}

    public bool IsStarted() {
        if (_status == VideoPlayStatus.Paused || _status == VideoPlayStatus.Playing || _status == VideoPlayStatus.Start) {
            return true;
        } else
            return false;
    }

    public bool IsLoaded(){
        if (_playerManager == null)
            return false;
        return _playerManager.IsLoaded();
    }

    public void StartPlay(BFPlayerType decodeType, string strUrl, Video3DType video3D, int startTime)
	{
        _CurrentSeekPos = startTime;
        ChangeStatus (VideoPlayStatus.Preparing);

        DebugHelper.Log(" >>>StartPlay " + strUrl + " startTime " + startTime + " decodeType " + decodeType);

        cleanSubTitle();

        DecodeType = decodeType;
		_playUrl = strUrl;
		_startTime = startTime;

        _LocalPause = false;
        m_tarSeekPos = -1;
        m_tarSwitchPos = _startTime;

        if (_screenManager == null) {
            InitMediaController();
        }
        SetScreenMode(video3D);
        System.Random ran = new System.Random();
        m_roundId = ran.Next(int.MinValue, int.MaxValue);
        DebugHelper.Log(">setVideoID roundid: " + m_roundId);

        _playerManager.Stop();
        _playerManager.UnLoad();
        _playerManager.Play(decodeType, strUrl, startTime, m_roundId);

        if (PreparedCallback != null)
            PreparedCallback();
    }

    /// <summary>
    /// 创建BF播放器逻辑层实例
    /// 创建Screen实例
    /// 设置三个组件的回调函数
    /// </summary>
	private void InitMediaController()
	{
        if (_screenManager != null)
            return;
        _playerManager = BFPlayerManager.Instance;
        _screenManager = BFScreenManager.Instance;
        
        IBFScreen screen;

        //创建播放器视频渲染MESH
        MeshFilter lfilter = this._leftmesh.GetComponent<MeshFilter>();
        MeshFilter rfilter = null;
        if (this._rightmesh != null) {
            rfilter = this._rightmesh.GetComponent<MeshFilter>();
        }
        
        if (this._leftmesh.GetComponent<SphereMeshCreater>() != null || this._leftmesh.GetComponent<CustomUVS>() != null) {
            screen = _screenManager.CreateScreen(typeof(BFScreenPanomara));
            screen.SetScreenMesh(lfilter, rfilter);
        }
        else if(lfilter != null && rfilter != null) {
            screen = _screenManager.CreateScreen(typeof(BFScreenCommon));
            screen.SetScreenMesh(lfilter, rfilter);
            screen.SetPlayMode(Video3DType.Video2D);
        }else {
            screen = _screenManager.CreateScreen(typeof(BFScreenRawImage));
            screen.SetScreenObj(this._leftmesh, this._rightmesh);
            screen.SetPlayMode(Video3DType.Video2D);
        }
        _curScreen = screen;

        m_curScreenAngle = 0;
        _curScreen.FlipByAngle(0);

        _playerManager.OnEndCallBack = OnPlayEnd;
        _playerManager.OnInfoCallBack = OnInfoCallBack;
        _playerManager.OnVideoFirstFrameReadyCallBack = CallOnPlayStart;
        _playerManager.OnErrorCallback = OnPlayError;
        _playerManager.OnSubtitleCallBack = OnSubtitleCallBack;
        _playerManager.OnUpdateSubtitleTextCallBack = OnUpdateSubtitleTextCallBack;
        _playerManager.OnSeekComplateCallBack = OnSeekComplate;
    }

    public void StopPlayer()
	{
        ChangeStatus(VideoPlayStatus.None);
        if (_playerManager) {
            _playerManager.Stop();
            _playerManager.UnLoad();
        }
	}

    public int GetSpeed() {
        if (AlvoMex.IP2PServices.Instance.P2PActive()) {
            return AlvoMex.IP2PServices.Instance.P2PGetSpeed();
        } 
        return -1;
    }

    public virtual void SetSeekPos(int pos) {
        DebugHelper.Log(">seek: setPos: " + pos);
        if (IsStarted()) {
            m_tarSeekPos = pos;
            _playerManager.SeekTo(pos);
        }
        else {
            DebugHelper.Log(">video NOT started, can NOT seek.");
        }
    }

    public virtual void Seek(float sec) {
        DebugHelper.Log(">seek sec: " + sec);

        m_tarSeekPos = GetCurrentPosition() + (int)(sec * 1000);
        int duration = GetDuration();
        if (m_tarSeekPos < 0) {
            m_tarSeekPos = 0;
        } else if( m_tarSeekPos > duration) {
            m_tarSeekPos = duration;
        }

        _playerManager.Seek(sec);
    }

    public int GetDuration() {
        return _playerManager.GetDuration();
    }

    public int GetCurrentPosition() {
        if (m_tarSeekPos >= 0) {
            DebugHelper.Log(">seek curTarPos: "+m_tarSeekPos);
            return m_tarSeekPos;
        }
        if (_playerManager == null)
            return 0;
        return _playerManager.GetSeekPosition();
    }

    private void CallOnPlayStart()
    {
        Loom.QueueOnMainThread(() => {
            OnPlayStart();
        });
    }

    protected virtual void ChangeStatus(VideoPlayStatus status)
	{
		this._status = status;

		if (ChangeStatusCallback != null)
			ChangeStatusCallback (status);
	}
    #endregion

    public void ScreenTurn(int angle) {
        m_curScreenAngle = m_curScreenAngle + angle;
        if( m_curScreenAngle < 0 ) {
            m_curScreenAngle = m_curScreenAngle + 360;
        }
        if( m_curScreenAngle > 360 ) {
            m_curScreenAngle = m_curScreenAngle - 360;
        }

         if( _curScreen as UnityEngine.Object ) {
            _curScreen.FlipByAngle(m_curScreenAngle);
        }
    }

    public void SetScreenMode(Video3DType v3dMode) {
        DebugHelper.Log(">3dType : "+v3dMode);
        this._video3D = v3dMode;
        
        // 如果是普通调用, 则需要针对v3dMode进行处理, 是全景调用的话, 不需要设置model
        if( _curScreen is BFScreenPanomara ) {
            DorvaRo.Singleton<DorvaRo.PlayViewDataController>.Instance.VideoParameter.Video3DType = _video3D;
            (_curScreen as BFScreenPanomara).SetVideoModelType(v3dMode, mModelType);
        }
        
        _curScreen.SetPlayMode(v3dMode);
    }

    public void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh) {
        if(_curScreen is BFScreenPanomara) {
            (_curScreen as BFScreenPanomara)._leftMesh = leftMesh;
            (_curScreen as BFScreenPanomara)._rightMesh = rightMesh;
        }
    }
    public Texture GetTexture() {
        if( _curScreen is BFScreenPanomara) {
            return (_curScreen as BFScreenPanomara).TextureInstance;
        }
        return null;
    }

    public void TrunVideoScreen() {

    }
    #region Theater Mode

    private void UpdateSceneBrightness()
    {
        if (IsAnimatingBackground){
            _theaterModeLerpPercentage += Time.deltaTime / SwitchDruration;
            BackgroundRenderer.material.color = Color.Lerp(m_Begincolor, m_EndColor, _theaterModeLerpPercentage);

            if (_theaterModeLerpPercentage >= 1){
                _theaterModeLerpPercentage = 0;
                _isDark = !_isDark;
                IsAnimatingBackground = false;
            }
        }
    }

    public void SwitchSceneBrightness(BrightnessType type, bool force = false)
    {
        if (BackgroundRenderer == null || m_LastBrightnessType == type)
            return;

        m_LastBrightnessType = type;
        switch (type)
        {
            case BrightnessType.White:
                m_EndColor = Color.white;
                break;
            case BrightnessType.Gray:
                m_EndColor = new Color32(76, 76, 76, 255);
                break;
            case BrightnessType.Black:
                m_EndColor = Color.black;
                break;
                
            default:
                IsAnimatingBackground = false;
                break;
        }

        if (force)
        {
            BackgroundRenderer.material.color = m_EndColor;
        }
        else
        {
            m_Begincolor = BackgroundRenderer.material.color;
            IsAnimatingBackground = true;
        }

        
    }

    public void SwitchSceneTheater(TheaterModeType type, bool force = false)
    {
        if (type == TheaterModeType.LockBlack){
            SwitchSceneBrightness(BrightnessType.Black);
            return;
        }

        if (TheaterMode == type)
            return;

        if (force)
        {
            BackgroundRenderer.material.mainTexture = m_TheatreTextures[(int)type];
        }else
        {
            Horizon.Coroutines.Run(DoTheaterChange(type));
        }
    }

    private IEnumerator DoTheaterChange(TheaterModeType type)
    {
        SwitchSceneBrightness(BrightnessType.Black);

        yield return new WaitForSeconds(SwitchDruration);

        BackgroundRenderer.material.mainTexture = m_TheatreTextures[(int)type];
        SwitchSceneBrightness(BrightnessType.White);
    }

    #endregion
    public enum BrightnessType
    {
        None,
        White,
        Gray,
        Black,
    }
}
