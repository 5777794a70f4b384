/*
 * Runs the video player screen. It links OLVideoPlayerManager callbacks to the UI: the bottom
 * control bar, the left settings menus, the episode list and timed status tips. OnCreateView
 * registers the player, power-save and network callbacks, Init builds the UI, and OnOpen restores
 * brightness and the saved theater mode. Callers set m_olData, m_localData or m_param and then
 * call StartPlayOLVideo, StartPlayLocalVideo or StartLive; player events come back through
 * OnPlayStart, OnPause, OnContinue, OnPlayEnd and the subtitle callbacks. Update polls progress
 * and download speed every half second and runs the control-bar and tip timers; OnClose quits the
 * player and restores skin, brightness and zoom.
 */
#define VERBOSE
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using System.Linq;
using DorvaRo;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class VideoPlayerView : BaseView
{
    /// <summary>
    /// PlayerPrefs key holding the last theater mode as an int; 0 or a missing key is read back as
    /// BigScreen in OnOpen.
    /// </summary>
    private const string TheaterTypeKey = "VideoPlayerTheater";
    /// <summary>
    /// PlayerPrefs key holding the user's brightness as a 0–100 percent, converted to and from the
    /// 0–255 scale used by the brightness service.
    /// </summary>
    private const string BrightnessKey = "brightness";
    /// <summary>
    /// PlayerPrefs key that, once present, stops the lock guide from being shown again on entering
    /// BigScreen.
    /// </summary>
    private const string LockGuideKey = "PlayerLockGuide";

    public OLVideoPlayerManager m_videoPlayMgr;
    public GameObject m_leftMenu;
    public GameObject m_bottomPanel;
    public GameObject m_rightList;
    public GameObject m_PopTips;
    public List<GameObject> m_Tips;
    public List<Transform> m_localMenus;
    public GroupMenuPanel m_setGroup;
    public VolumePopView m_volumePanel;
    public AdManager m_adMgr;

    private BFProgressBar m_progressBar;
	private Text m_titleText;
	private Text m_curTimeText;
	private Text m_totalTimeText;
    private Text m_subtitleText;
	private Text m_loadingText;
	/// <summary>
	/// Either the "livePanel" or the "commonPanel" child of m_bottomPanel, chosen by InitBottom;
	/// show, hide, quality and volume lookups all go through whichever one is current.
	/// </summary>
	private GameObject m_controlPanel;
	private GameObject m_curTips;
    private bool m_localVideo = false;
    /// <summary>
    /// When true, Update counts m_autoHidTime down and hides the control panel once it drops below
    /// zero.
    /// </summary>
    private bool m_autoHidControl = false;
    private float m_autoHidTime = 0f;
	/// <summary>
	/// Seconds between progress and loading-speed refreshes in Update.
	/// </summary>
	private float m_interval = 0.5f;
    /// <summary>
    /// Set when subtitle index 0 is chosen so later subtitle text from the player is dropped;
    /// OnInitSubtitle clears it for a new video.
    /// </summary>
    private bool m_disableSubtitle = false;

    public DetailMoviePageVO m_olData = null;
    public LocalData m_localData = null;
    public VideoViewparam m_param;
    public GameObject m_replayPanel;
	private BFButton m_replayBtn;

    private TheaterModeType m_curTheater;
    private bool m_remoteControl;
    private bool m_lockView = false;
    private VideoBrightness m_brightness = VideoBrightness.Normal;
    private VideoQuality m_curQuality;
    private VideoScreenSize m_curScreenSize;
    private VideoSubtitleType m_subtitleType;
    private AlvoMex.BFPlayerType m_decodeType;
    private Video3DType m_3dType;
    private VideoTipsType m_TipsType;
	/// <summary>
	/// Skin index captured in OnOpen and sent back through the "SkinPeeler" notification in
	/// OnClose, because OnSceneChange sends the theater mode as the skin while the player is open.
	/// </summary>
	private int CurSkinIndex;
	/// <summary>
	/// Countdown for the half-second refresh; it starts at 0, so the first Update refreshes at
	/// once.
	/// </summary>
	private float m_tTime;
	/// <summary>
	/// True while the live bottom panel is active; UpdateProgress leaves the progress bar alone in
	/// that mode.
	/// </summary>
	private bool m_curLiveMode = false;
	/// <summary>
	/// System brightness saved by ResetBright(true) so ResetBright(false) can put it back when the
	/// view closes.
	/// </summary>
	private int SystemBright;
	private BFButton m_screenMask;
	private GameObject m_lockGuide;

	/// <summary>
	/// Looks up the bottom-bar widgets and hooks every OLVideoPlayerManager callback to this view.
	/// It also subscribes to power-save and network events, which OnClose removes. The main canvas
	/// and its starting z are stored so updateZoomValue can scale from that fixed base instead of
	/// from the current position.
	/// </summary>
	public override void OnCreateView()
	{
		base.OnCreateView();
		m_progressBar = GetChildWight<BFProgressBar>("progressSlider",m_bottomPanel);
		m_titleText = GetChildWight<Text>("nameText",m_bottomPanel);
		m_curTimeText = GetChildWight<Text>("timeText",m_bottomPanel);
		m_totalTimeText = GetChildWight<Text>("totalTimeText",m_bottomPanel);
		// The subtitle text is looked up on the whole view, not under m_bottomPanel, so it stays
		// visible when the control panel hides.
		m_subtitleText = GetChildWight<Text>("subTitleText");
		m_replayBtn = GetChildWight<BFButton>("bgBtn",m_replayPanel);
		// The replay panel starts hidden; OnPlayEnd shows it and its button restarts the current
		// video.
		m_replayBtn.onClick = OnReplayClick;
		m_replayPanel.SetActive(false);
		// Drags on the progress bar arrive as a 0–1 fraction and are turned into a seek position
		// by OnProgressHit.
		m_progressBar.ChangeProgress = OnProgressHit;

		m_videoPlayMgr.mModelType = VideoModelType.Mode_Rect;
		m_videoPlayMgr.ShowTipsCallback = PlayTipsCallback;
		m_videoPlayMgr.VideoStartCallback = OnPlayStart;
		m_videoPlayMgr.ContinueCallback = OnContinue;
		m_videoPlayMgr.PauseCallback = OnPause;
		m_videoPlayMgr.SubtitleInitCallback = OnInitSubtitle;

		m_videoPlayMgr.SubtitleTextCallback = OnSubtitleText;
		m_videoPlayMgr.VideoEndCallback = OnPlayEnd;
        m_videoPlayMgr.PreparedCallback = OnPlayPrepared;
		m_videoPlayMgr.ChangeQualityCallback = ChangeQualityCallback;
		GALVETIXInputManager.SavePowerCallback += OnSavePower;

		AndroidCallback.Instance.NetworkCallback += OnNetworkChange;
		// Loom must be initialized before StartPlayLocalVideo queues work on the main thread
		// through it.
		Loom.Initialize();

        _mainCanvas = GameObject.Find("MainCanvas");
        _cameraZ = SettingController.canvasInitPos.z;
    }

    /// <summary>
    /// Builds the menus and panels after the base init; widget state depends on the fields at that
    /// moment, such as m_olData for the quality button.
    /// </summary>
    public override void Init (bool isAnimShow = true, bool isShowBlock = true, string actionName = null)
	{
		base.Init (isAnimShow, isShowBlock, actionName);
		InitUI ();
	}

	/// <summary>
	/// Registers the VideoPlayerAction by its type name so the action system can reach this view.
	/// </summary>
	public override void ViewBind ()
	{
		base.ViewBind ();
		RegisterAction (typeof(VideoPlayerAction).Name);
	}

	/// <summary>
	/// Tears playback down before unlocking the view and hiding the screen mask, then saves the
	/// theater mode, restores the skin index taken in OnOpen, and removes the power and network
	/// subscriptions. Finally it restores system brightness and the canvas zoom base (a zoom value
	/// of 1 puts the canvas back at its stored z).
	/// </summary>
	public override void OnClose ()
	{
		base.OnClose ();
		m_param = null;
		DebugHelper.Log (">View onclose..");
		ClosePlayer ();
        OnScreenMask(false);
        SetViewLock(false);
		PlayerPrefs.SetInt (TheaterTypeKey, (int)m_curTheater);
		PlayerPrefs.Save ();
		App.Notifier.SendNotification ("SkinPeeler", (object)(this.CurSkinIndex));

        GALVETIXInputManager.SavePowerCallback -= OnSavePower;

        AndroidCallback.Instance.NetworkCallback -= OnNetworkChange;
        ResetBright (false);
        App.Notifier.SendNotification("InputJoystickConnect");
        updateZoomValue(1f);
    }

    /// <summary>
    /// Power-save events are ignored while the view is inactive. Entering power save pauses
    /// playback; leaving it shows the control panel with auto-hide.
    /// </summary>
    public void OnSavePower (bool onSave)
    {
		DebugHelper.Log (">save :" + onSave);
		if (!this.isActiveAndEnabled) {
			return;
		}
		if (onSave) {
			if (m_videoPlayMgr != null) {
				m_videoPlayMgr.Pause (false);
			}
		} else {
            ShowControlPanel(true);
		}
    }

    /// <summary>
    /// Runs when the fade-out started by OnBackClick finishes: it closes this view and then fades
    /// the camera back in for the next view.
    /// </summary>
    private void FadeOutFinish()
    {
        App.UIMgr.CloseView();
        CameraFadeInOut.Instance.FadeIn(null);
    }

    // Fix for alrolia ark view
    private float _cameraZ;
    private GameObject _mainCanvas = null;
    /// <summary>
    /// Moves the main canvas along z to the stored base divided by val, so larger values bring it
    /// closer along that axis. For example, a base of 6 with val 1.2 gives 5, and val 1 restores 6.
    /// Nothing happens when "MainCanvas" was not found.
    /// </summary>
    private void updateZoomValue(float val)
    {
        float cameraZ = _cameraZ / val;

        if (null != _mainCanvas)
        {
            var mainCanvasPosition = _mainCanvas.transform.position;
            mainCanvasPosition.z = cameraZ;

            _mainCanvas.transform.position = mainCanvasPosition;
        }
    }

    /// <summary>
    /// Applies the player brightness, remembers the current skin and restores the saved theater
    /// mode. Going through OnSceneChange also sets the view lock, menus, ads and skin for that
    /// mode. On Mojing5 glasses the canvas is zoomed by 1.2 until OnClose resets it.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();

		m_replayPanel.SetActive (false);

		ResetBright (true);
		CurSkinIndex = PlayerData.CurrentSkinIndex;
		int mode = PlayerPrefs.GetInt (TheaterTypeKey, 0);
		if (mode == 0) {
			m_curTheater = TheaterModeType.BigScreen;
		} else {
			m_curTheater = (TheaterModeType)mode;
		}
        OnSceneChange (m_curTheater);

		if (BFMJVRHeadManager.Instance.IsMojing5Glasses()) {
			updateZoomValue(1.2f);
		}
    }

	/// <summary>
	/// Clears the episode list, quits the player and drops both data sources. OnReplayClick and the
	/// delayed local load check these fields, so nulling them stops later restarts.
	/// </summary>
	private void ClosePlayer()
	{
		DebugHelper.Log ("======== Onclose -- ");
		m_setGroup.Clear ();
		m_videoPlayMgr.Quit (false);
		m_olData = null;
		m_localData = null;
	}

    /// <summary>
    /// Every 0.5 seconds it refreshes progress and loading speed, rather than on every frame. Every
    /// frame it runs the control-panel auto-hide countdown and the tip timer.
    /// </summary>
    private void Update()
    {
		m_tTime -= Time.deltaTime;
		if (m_tTime <= 0f) {
			m_tTime = m_interval;
			UpdateProgress ();
			UpdateLoading ();
		}

        if (m_autoHidControl)
        {
            m_autoHidTime -= Time.deltaTime;
            if (m_autoHidTime < 0f)
            {
                m_autoHidControl = false;
                HidControlPanel();
            }
        }

        UpdateTips();
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method unless UNITY_EDITOR is defined. The
    /// Q, W and E keys feed OnNetworkChange with None, Wifi and ForthG to simulate network changes.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void UpdateEditorTest()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            OnNetworkChange(NetworkType.None);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            OnNetworkChange(NetworkType.Wifi);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            OnNetworkChange(NetworkType.ForthG);
        }
    }

	/// <summary>
	/// Applies a 0–255 value to the brightness service and stores it as a percent using integer
	/// math; for example, 200 becomes 200*100/255 = 78.
	/// </summary>
	private void SetPlayerBright(int bright)
	{
		DebugHelper.Log (">light set : " + bright);
		Services.PublicService.SetBrightnessUser (bright);
		bright = bright * 100 / 255;
		PlayerPrefs.SetInt (BrightnessKey, bright);
	}

	/// <summary>
	/// With true, it saves the current system brightness and applies the stored percent scaled back
	/// to 0–255 (78 becomes 78*255/100 = 198), or the system value if nothing is stored. It also
	/// derives the matching VideoBrightness for the menu. With false, it restores the saved system
	/// value, so the false call relies on an earlier true call.
	/// </summary>
	private void ResetBright(bool player)
	{
		if (player) {
			SystemBright = Services.PublicService.GetBrightnessUser ();
			int brightLevel;
			if (PlayerPrefs.HasKey (BrightnessKey)) {
				brightLevel = PlayerPrefs.GetInt (BrightnessKey);
				brightLevel = brightLevel*255/100;
			} else {
				brightLevel = SystemBright;
			}
			Services.PublicService.SetBrightnessUser (brightLevel);
			DebugHelper.Log (">light resetPlayer : " + brightLevel);
            m_brightness = VideoDataUtils.GetBrightType(brightLevel);
        } else {
			DebugHelper.Log (">light reset : " + SystemBright);
			Services.PublicService.SetBrightnessUser (SystemBright);
		}
	}

	/// <summary>
	/// Shows the lock guide under the bottom panel for three seconds; OnSceneChange starts it at
	/// most once per install.
	/// </summary>
	private IEnumerator StartLockGuide()
	{
		m_lockGuide = GetChild ("LockGuide", m_bottomPanel);
		m_lockGuide.SetActive (true);
		yield return new WaitForSeconds (3);
		m_lockGuide.SetActive (false);
	}

	/// <summary>
	/// Builds the left menus, then the non-live bottom bar, then the tips, and wires the screen
	/// mask. Focus on the mask hides the center cross and losing focus shows it again.
	/// </summary>
	private void InitUI()
	{
		InitLeftMenu ();
		InitBottom (false);
        InitPopTips ();
		m_screenMask = GetChildWight<BFButton>("screenMask");
		if (m_screenMask != null) {
			m_screenMask.ShowWaiting = false;
			m_screenMask.getFocus = delegate {
				m_screenMask.ShowWaiting = false;
				OnScreenMask(true);
			};
            m_screenMask.lostFocus = delegate
            {
                m_screenMask.ShowWaiting = false;
                OnScreenMask(false);
            };
		}
	}

	/// <summary>
	/// Makes either the live or the common panel the current m_controlPanel and hides the other
	/// one. It then binds the shared back button and rebuilds the theater menu inside the chosen
	/// panel, which is why the theater menu is rebuilt on every panel switch.
	/// </summary>
	private void InitBottom(bool live)
	{
		m_curLiveMode = live;
		if (m_curLiveMode) {
			m_controlPanel = GetChild ("livePanel",m_bottomPanel);
			m_controlPanel.gameObject.SetActive (true);
			InitLiveBottom(m_controlPanel);
			GameObject common = GetChild ("commonPanel", m_bottomPanel);
			common.SetActive (false);
		} else {
			m_controlPanel = GetChild ("commonPanel",m_bottomPanel);
			m_controlPanel.gameObject.SetActive (true);
			InitVideoBottom (m_controlPanel);
			GameObject common = GetChild ("livePanel", m_bottomPanel);
			common.SetActive (false);
		}
		BFButton backBtn = GetChildWight<BFButton> ("BackButton", m_bottomPanel);
		backBtn.onClick = OnBackClick;
		InitThreaterMenu ();
	}

	/// <summary>
	/// Sets up the live panel: focusing it keeps the controls visible, and leaving it restarts
	/// auto-hide. The time text is rebound to the live panel's copy and the lock icons start in the
	/// unlocked state.
	/// </summary>
	private void InitLiveBottom(GameObject panelObj)
	{
		BFButton panelBtn = panelObj.GetComponent<BFButton>();
		panelBtn.getFocus = delegate {
			ShowControlPanel(false);
		};
		panelBtn.lostFocus = delegate {
			ShowControlPanel(true);
		};
		SetBtnClickMethod ("RefreshBtn",panelObj,OnRefreshBtn);

		m_curTimeText = GetChildWight<Text>("timeText",panelObj);
		m_curTimeText.text = "00:00";
		m_subtitleText.text = "";

		bool lockState = false;
		GameObject lockIcon = GetChild("lockBtn/lockIcon",panelObj);
		lockIcon.SetActive(lockState);
		lockIcon = GetChild ("lockBtn/unLockIcon", panelObj);
		lockIcon.SetActive(!lockState);
	}

	/// <summary>
	/// Resets the common panel for a new video: empty title, zeroed times, play icon shown. The
	/// time text is rebound to the bottom-panel copy. Brightness nodes 1–3 map to VideoBrightness
	/// values 1–3, with the current m_brightness selected. The quality button is hidden when there
	/// is no online data.
	/// </summary>
	private void InitVideoBottom(GameObject panelObj)
	{
		BFButton panelBtn = panelObj.GetComponent<BFButton>();
		panelBtn.getFocus = delegate {
			ShowControlPanel(false);
		};
		panelBtn.lostFocus = delegate {
			ShowControlPanel(true);
		};
		SetBtnClickMethod ("PlayBtn",panelObj,OnPlayBtn);
        m_curTimeText = GetChildWight<Text>("timeText",m_bottomPanel);
        m_progressBar.SetValue(0);
		m_titleText.text = "";
        m_curTimeText.text = "00:00";
        m_totalTimeText.text = "/00:00";
        m_subtitleText.text = "";
        GameObject playbtn = GetChild("PlayBtn/playIcon",panelObj);
        playbtn.SetActive(true);
        playbtn = GetChild("PlayBtn/pauseIcon",panelObj);
        playbtn.SetActive(false);

        GameObject brightTrans = GetChild("BrightBtn", panelObj);
        for (int i = 1; i < 4; i++)
        {
			BFButton node = GetChildWight<BFButton>("node" + i, brightTrans);
            // Each loop pass declares its own type variable, so every click delegate captures its
            // own brightness value instead of the loop counter's last value.
            VideoBrightness type = (VideoBrightness)i;
			if(type == m_brightness)
			{
				node.SetSelectable();
			}else{
				node.SetNormal();
			}
			node.ClickAgain = false;
            node.onClick = delegate {
                OnBrightness(type);
            };
        }
        GameObject qualityBtn = GetChild("QualityBtn",panelObj);
        if(this.m_olData == null) {
            qualityBtn.SetActive(false);
        } else {
            qualityBtn.SetActive(true);
        }
        
    }

    /// <summary>
    /// The left settings menu is shown only for local videos and only outside BigScreen mode;
    /// OnSceneChange applies the same rule when the mode changes.
    /// </summary>
    private void SelectMenu(bool olVideo)
    {
        m_localVideo = !olVideo;
		m_leftMenu.SetActive (m_localVideo && !(m_curTheater == TheaterModeType.BigScreen));
    }

    /// <summary>
    /// Builds the fixed left menus. Screen size nodes 1–3 map to VideoScreenSize values, and three
    /// placeholder subtitle entries are created until OnInitSubtitle supplies the real count.
    /// Subtitle size defaults to option 2 (font size 38), and the two rotate nodes turn the screen
    /// by +90 or −90 degrees. In the 360-player menu, node0 switches players and node1 is marked as
    /// the current one.
    /// </summary>
    private void InitLeftMenu()
    {
        GameObject menu = GetChild("MenuQuality",m_leftMenu);

		menu = GetChild("MenuSize",m_leftMenu);
		for(int i=1;i<4;i++){
			BFButton node = GetChildWight<BFButton>("node"+i,menu);
			VideoScreenSize type = (VideoScreenSize)i;
			if(type == m_curScreenSize)
			{
				node.SetSelectable();
			}else{
				node.SetNormal();
			}
			node.ClickAgain = false;
			node.onClick = delegate {OnScreneSize(type);};
		}

		// Subtitle size starts at option 2, and node2 is preselected below to match it.
		InitSubtitleMenu (3);
		OnSubtitleSize (2);
		menu = GetChild ("MenuSubtitleSize", m_leftMenu);
		for (int i = 1; i < 4; i++) {
			BFButton node = GetChildWight<BFButton> ("node" + i, menu);
			int type = i;
			if (type == 2) {
				node.SetSelectable ();
			} else {
				node.SetNormal ();
			}
			node.ClickAgain = false;
			node.onClick = delegate {
				OnSubtitleSize (type);
			};
		}

        InitDecodeMenu();
        InitScreenMenu();
        menu = GetChild ("MenuRotate", m_leftMenu);
		for (int i = 0; i < 2; i++) {
			BFButton node = GetChildWight<BFButton> ("node" + i, menu);
			bool uper = (i == 0);
			node.SetNormal ();
			// ClickAgain is true here, unlike the other menus, so the same rotate button can be
			// pressed repeatedly to keep turning.
			node.ClickAgain = true;
			node.onClick = delegate {
				OnScreenTurn (uper);
			};
		}
		menu = GetChild ("MenuTo360Player", m_leftMenu);
		for (int i = 0; i < 2; i++) {
			BFButton node = GetChildWight<BFButton> ("node" + i, menu);
			if (i == 0) {
				node.SetNormal ();
				node.onClick = Goto360Player;
			} else {
				node.SetSelectable ();
			}
		}
    }

    /// <summary>
    /// Syncs m_param with the player's current 3D type using a fixed mapping: 2D to Mode_Rect,
    /// left-right 3D to Mode_Sphere180, and anything else to up-down 3D with Mode_Sphere360. It
    /// then binds nodes 0–2 to Video3DType values 0–2. A click applies the mode to the player,
    /// writes the same mapping into m_param and saves play history.
    /// </summary>
    private void InitScreenMenu()
    {
		GameObject menu = GetChild("Menu3DType", m_leftMenu);
		if (m_param != null) {
			// On refresh, 2D maps to Mode_Rect here, the same as clicking the 2D node.
			if (m_3dType == Video3DType.Video2D) {
				m_param.mVideo3DType = Video3DType.Video2D;
				m_param._videoModelType = VideoModelType.Mode_Rect;
			} else if (m_3dType == Video3DType.VideoLR3D) {
				m_param.mVideo3DType = Video3DType.VideoLR3D;
				m_param._videoModelType = VideoModelType.Mode_Sphere180;
			} else {
				m_param.mVideo3DType = Video3DType.VideoUD3D;
				m_param._videoModelType = VideoModelType.Mode_Sphere360;
			}
		}
		for (int i = 0; i < 3; i++) {
			BFButton node = GetChildWight<BFButton> ("node" + i, menu);
			Video3DType type = (Video3DType)i;
			if (type == m_3dType) {
				node.SetSelectable ();
			} else {
				node.SetNormal ();
			}
			node.ClickAgain = false;
			node.onClick = delegate {
				On3DType (type);
				if (m_param != null) {
					if (type == Video3DType.Video2D) {
						m_param.mVideo3DType = Video3DType.Video2D;
						m_param._videoModelType = VideoModelType.Mode_Rect;
					} else if (type == Video3DType.VideoLR3D) {
						m_param.mVideo3DType = Video3DType.VideoLR3D;
						m_param._videoModelType = VideoModelType.Mode_Sphere180;
					} else {
						m_param.mVideo3DType = Video3DType.VideoUD3D;
						m_param._videoModelType = VideoModelType.Mode_Sphere360;
					}
				}
                m_videoPlayMgr.SavePlayHistory(false,true);
			};
		}
    }

	/// <summary>
	/// Nodes 1–4 map to TheaterModeType values 1–4. The selected node's label is copied to the menu
	/// title, both at build time and on each click.
	/// </summary>
	private void InitThreaterMenu()
	{
		VideoPlayerMenu threaterMenu = GetChildWight<VideoPlayerMenu>("SceneBtn",m_controlPanel);
		for(int i=1;i<=4;i++){
			MenuSubItem node = GetChildWight<MenuSubItem>("node"+i,threaterMenu.gameObject);
			TheaterModeType type = (TheaterModeType)i;
			if(type == m_curTheater)
			{
				node.SetSelectable();
				threaterMenu.m_title.text = node.m_titleText.text;
			}else{
				node.SetNormal();
			}
			node.ClickAgain = false;
			node.onClick = delegate {
				OnSceneChange(type);
				threaterMenu.m_title.text = node.m_titleText.text;
			};
		}
	}

	/// <summary>
	/// Decode nodes 1–3 map to BFPlayerType values 1–3, with the player's current decoder selected;
	/// a click switches the player's decoder.
	/// </summary>
	private void InitDecodeMenu()
	{
		GameObject menu = GetChild("MenuDecode",m_leftMenu);
		for(int i=1;i<4;i++){
			BFButton node = GetChildWight<BFButton>("node"+i,menu);
			AlvoMex.BFPlayerType type = (AlvoMex.BFPlayerType)i;
			if(type == m_decodeType)
			{
				node.SetSelectable();
			}else{
				node.SetNormal();
			}
			node.ClickAgain = false;
			node.onClick = delegate {OnDecodeType(type);};
		}
	}

	/// <summary>
	/// Waits half a second after start so the player can report stream details, then parses the
	/// audio streams. If no stream is chosen yet (index −1), the first parsed stream's index is
	/// applied. Menu entries are reused from existing children or cloned from the template. Extra
	/// children are removed, and DestroyImmediate matters here: a deferred Destroy would not lower
	/// childCount, and the while loop would never end.
	/// </summary>
	private IEnumerator InitAudioStream()
	{
		yield return new WaitForSeconds (0.5f);
		string videoInfo = m_videoPlayMgr.GetVideoDetialInfo ();
		DebugHelper.Log (">audio " + videoInfo);
		VideoDataUtils.AudioSteamInfo[] steams = VideoDataUtils.ParseVideoSteamInfo (videoInfo);

		int steamSize = 0;
		if (steams != null && steams.Length > 0) {
			steamSize = steams.Length;
			int curIndex = m_videoPlayMgr.AudioSteamIndex;
			// −1 from the player means no audio stream has been chosen yet.
			if (curIndex == -1) {
				curIndex = steams [0].index;
			}
			m_videoPlayMgr.SetAudioStream (curIndex);
		}
		VideoPlayerMenu aMenu = GetChildWight<VideoPlayerMenu> ("MenuAudio", m_leftMenu);
		GameObject template = GetChild ("nodeTemplate", aMenu.gameObject);
		RectTransform cList = GetChild ("subList", aMenu.gameObject).GetComponent<RectTransform> ();
		for (int i=0; i<steamSize; i++) {
			VideoDataUtils.AudioSteamInfo steam = steams [i];
			MenuSubItem node;
			if (cList.childCount <= i) {
				node = GameObject.Instantiate (template).GetComponent<MenuSubItem> ();
				RectTransform cTrans = node.GetComponent<RectTransform> ();
				cTrans.SetParent (cList, false);
				node.parentPanel = aMenu;
				aMenu.items.Add (node);
				aMenu.AddSubItem (node);
			} else {
				node = cList.transform.GetChild (i).GetComponent<MenuSubItem> ();
			}
			node.gameObject.SetActive (true);
			Text menuTitle = GetChildWight<Text> ("text", node.gameObject);
			menuTitle.text = steam.handler_name;
			DebugHelper.Log (">audio menu: " + steam.index + "/ " + menuTitle.text);
			int steamIndex = steam.index;
			if (steamIndex == m_videoPlayMgr.AudioSteamIndex) {
				node.SetSelectable ();
			} else {
				node.SetNormal ();
			}
			// The stream's own index is boxed into actionData, and OnAudioSteamIndex unboxes it
			// when the entry is clicked.
			node.actionData = steamIndex;
			node.onClickCallBack = OnAudioSteamIndex;
		}

		while (cList.childCount > steamSize) {
			GameObject tObj = cList.GetChild (steamSize).gameObject;
			BFButton iButton = tObj.GetComponent<BFButton> ();
			aMenu.items.Remove (iButton);
			DestroyImmediate (tObj);
		}
	}

    /// <summary>
    /// Makes the subtitle menu hold exactly size entries, reusing or cloning nodes and destroying
    /// extras. Entry 0 turns subtitles off and entries from 1 up are numbered tracks. The entry
    /// whose index equals the player's current subtitle index is selected; with size 0 every entry
    /// is removed.
    /// </summary>
    private void InitSubtitleMenu(int size)
    {
        VideoPlayerMenu sMenu = GetChildWight<VideoPlayerMenu>("MenuSubtitle",m_leftMenu);
        GameObject template = GetChild("nodeTemplate",sMenu.gameObject);
        RectTransform cList = GetChild("subList",sMenu.gameObject).GetComponent<RectTransform>();
        for(int i=0;i<size;i++){
            MenuSubItem node;
            if (cList.childCount <= i) {
                node = GameObject.Instantiate(template).GetComponent<MenuSubItem>();
                RectTransform cTrans = node.GetComponent<RectTransform>();
                cTrans.SetParent(cList,false);
                node.parentPanel = sMenu;
                sMenu.items.Add(node);
                sMenu.AddSubItem(node);
            } else {
                node = cList.transform.GetChild(i).GetComponent<MenuSubItem>();
            }
            node.gameObject.SetActive(true);
            Text menuTitle = GetChildWight<Text>("text",node.gameObject);
            if(i == 0) {
                menuTitle.text = "无字幕";
            } else {
				menuTitle.text = "字幕" + i;
            }
            int subTitleIndex = i;
			if(subTitleIndex == m_videoPlayMgr.GetSubtitleIndex())
            {
                node.SetSelectable();
            }else{
                node.SetNormal();
            }
            // Subtitle entries use onClick with a captured copy of the index, while audio entries
            // pass their index through actionData.
            node.onClick = delegate {OnSubtitleIndex(subTitleIndex);};
        }
        
        while (cList.childCount > size) {
            GameObject tObj = cList.GetChild(size).gameObject;
            BFButton iButton = tObj.GetComponent<BFButton>();
            sMenu.items.Remove(iButton);
            DestroyImmediate(tObj);
        }
    }

	/// <summary>
	/// Only online videos get a quality menu. For slice playback it lists the parsed slice
	/// qualities and adds QAuto if it is missing. Otherwise it lists each quality that has a
	/// matching album entry, excluding Q240P. Nodes node1–node6 map to VideoQuality values 6 down
	/// to 1 (node i gets 7 − i), so with size 7, node2 is quality 5. Nodes without an available
	/// quality are hidden, and the node whose label matches the player's current quality is
	/// selected.
	/// </summary>
	private void UpdateQualityMenu()
	{
        if (m_olData == null) {
            return;
        }
		int size = 7;
		List<VideoQuality> platLevels = new List<VideoQuality>();
		int[] curQuality = m_videoPlayMgr.GetSliceQualitys();
		if (m_videoPlayMgr.IsPlaySliceVideo && curQuality != null) {
			DebugHelper.Log (">UpdateQualityMenu branch 1");
			List<VideoSliceQuality> qualitys = VideoDataUtils.ParseSliceQualitys(curQuality);
			bool hasAuto = false;
			foreach(VideoSliceQuality item in qualitys) {
				platLevels.Add(item.mQuality);
				if(!hasAuto && item.mQuality == VideoQuality.QAuto) {
					hasAuto = true;
				}
			}
			if(!hasAuto) {
				platLevels.Add(VideoQuality.QAuto);
				DebugHelper.Log (">UpdateQualityMenu: add `auto` to current quality list 1.");
			}
		}
		else {
			DebugHelper.Log (">UpdateQualityMenu branch 2");
			bool hasAuto = false;
			for(int i=1;i<size;i++){
				VideoQuality type = (VideoQuality)(size-i);
				string curItemStr = VideoDataUtils.GetQualityStr(type,false);
                // An album counts as available when its hdtype text equals the short quality label
                // for this type.
                DetailMovieAlbum curAlbum = m_olData.data.albums.FirstOrDefault(p=>p.hdtype.Equals(curItemStr));
				if(type != VideoQuality.Q240P && curAlbum != null)
				{
					platLevels.Add(type);
					if(type == VideoQuality.QAuto)
					{
						hasAuto = true;
					}
				}
			}
		}

		GameObject menu = GetChild("QualityBtn",m_controlPanel);
        menu.gameObject.SetActive(true);
        DebugHelper.Log(">history cur quality : "+m_videoPlayMgr.CurQuality);
		for(int i=1;i<size;i++){
			BFButton node = GetChildWight<BFButton>("quality/node"+i,menu);
            VideoQuality type = (VideoQuality)(size-i);
			string name = VideoDataUtils.GetQualityStr(type,false);
			if(platLevels.Exists(p=>p == type))
			{
				node.gameObject.SetActive(true);
				node.ClickAgain = false;
				if(name.Equals(m_videoPlayMgr.CurQuality))
				{
					node.SetSelectable();
				}else{
					node.SetNormal();
				}
                node.onClick = delegate {
                    // The player's quality is changed first so that OnQulity, through
                    // OnVideoTitle, shows the new quality in the title.
                    m_videoPlayMgr.ChangeQuality(type);
                    OnQulity(type);
                };
			}else
				node.gameObject.SetActive(false);
		}
		// Applies the title and button label for the player's current quality after the nodes are
		// built.
		OnQulity (VideoDataUtils.GetQualityEnum (m_videoPlayMgr.CurQuality));
	}

    /// <summary>
    /// The loading tip, at index 0 of m_Tips, holds the speed text that UpdateLoading writes; every
    /// tip starts hidden.
    /// </summary>
    private void InitPopTips()
    {
        this.m_loadingText = GetChildWight<Text>("text",m_Tips[0]);
        ShowTips(VideoTipsType.None);
    }

    /// <summary>
    /// The episode list appears only for online videos whose typeid is present, is not 1 and whose
    /// total is above 1. typeid must be numeric text, because int.Parse throws otherwise, and the
    /// method reads m_olData whenever olVideo is true. In every other case the title is blanked and
    /// the list cleared.
    /// </summary>
    private void InitRightPanle(bool olVideo)
    {
		Text titleText = GetChildWight<Text>("TitleText",m_rightList);
		if(olVideo && 
		   !string.IsNullOrEmpty(m_olData.data.typeid) &&
		   int.Parse(m_olData.data.typeid)!=1 &&
		   m_olData.data.total > 1) {
			titleText.text = "剧集列表";
        	m_setGroup.SetNumericMenu(m_olData.data.total,OnSetChange);
		} else {
			titleText.text = string.Empty;
			m_setGroup.Clear();
		}
    }

	/// <summary>
	/// Network events are ignored while the view is not in the hierarchy. Losing the network shows
	/// the blocking no-network tip and pauses playback. A connection clears that tip, and a
	/// non-Wi-Fi connection pauses playback with the no-Wi-Fi tip.
	/// </summary>
	private void OnNetworkChange(NetworkType type)
    {
		// Network changes are ignored for local videos.
		if (m_videoPlayMgr.CurVideoType == OLVideoPlayerManager.VIDEO_TYPE.PlayLocalVideo) {
			return;
		}
        DebugHelper.Log(">Network : "+type);
        if(this.gameObject.activeInHierarchy)
        {
            if(type == NetworkType.None)
            {
                ShowTips(VideoTipsType.NoNetwork);
                m_videoPlayMgr.Pause(false);
            }else{
                if(m_TipsType == VideoTipsType.NoNetwork)
                {
                    ShowTips(VideoTipsType.None);
                }
                if(type != NetworkType.Wifi)
                {
                    ShowTips(VideoTipsType.NoWifi);
                    m_videoPlayMgr.Pause(false);
					// This is set after ShowTips, because showing a tip clears m_nextTips. Set
					// here, it makes the pause tip appear once the five-second no-Wi-Fi tip times
					// out.
					m_nextTips = VideoTipsType.PauseState;
                }
            }
        }
    }
	/// <summary>
	/// A tip held back until the current auto-hiding tip ends; UpdateTips shows it and then clears
	/// it.
	/// </summary>
	private Nullable<VideoTipsType> m_nextTips;

    /// <summary>
    /// Runs when playback starts: it hides the replay panel and enables seeking against the new
    /// duration. It reloads the decoder and 3D type from the player and rebuilds their menus and
    /// the quality menu. It then reads audio streams on a coroutine.
    /// </summary>
    private void OnPlayStart()
    {
		m_replayPanel.SetActive (false);
        UpdatePlayBtn();
        this.m_progressBar.CanSeek = true;
        this.m_progressBar.TotalTime = m_videoPlayMgr.GetDuration();
        m_decodeType = m_videoPlayMgr.DecodeType;
        m_3dType = m_videoPlayMgr.Video3dMode;
        InitDecodeMenu();
        InitScreenMenu();
		UpdateQualityMenu ();
		Horizon.Coroutines.Run (InitAudioStream ());
    }

	private void ChangeQualityCallback(string quality)
	{
	}

    /// <summary>
    /// On pause the control panel stays up with no auto-hide and the pause tip is requested; under
    /// a no-Wi-Fi tip, ShowTips defers it.
    /// </summary>
    private void OnPause()
    {
        ShowControlPanel(false);
        ShowTips(VideoTipsType.PauseState);
        UpdatePlayBtn();
    }

    /// <summary>
    /// Resuming restarts auto-hide and clears the pause tip, but only if the pause tip is the one
    /// showing.
    /// </summary>
    private void OnContinue()
    {
		DebugHelper.Log (">Seek OnContinue..");
        ShowControlPanel(true);
		if(m_TipsType == VideoTipsType.PauseState) {
			ShowTips(VideoTipsType.None);
		}
        UpdatePlayBtn();
    }

    /// <summary>
    /// Applies a theater mode. It sends the mode as the skin index, locks the view only in
    /// BigScreen, hides the side panels in BigScreen, and starts ad slot 1 for Theater or 2 for
    /// HomeTheater, hiding ads otherwise. The key is written before the guide coroutine starts, so
    /// the guide shows only the first time BigScreen is entered.
    /// </summary>
    private void OnSceneChange(TheaterModeType theater)
    {
        DebugHelper.Log("OnSceneChange > "+theater.ToString());
        m_curTheater = theater;
        App.Notifier.SendNotification("SkinPeeler", (object)((int)theater));
		SetViewLock (theater == TheaterModeType.BigScreen);
		m_leftMenu.SetActive (m_localVideo && !(m_curTheater == TheaterModeType.BigScreen));
		m_rightList.SetActive (!(m_curTheater == TheaterModeType.BigScreen));

		switch (theater) {
		case TheaterModeType.Theater:
			m_adMgr.StartVideoPlayerAd(1);
			break;
		case TheaterModeType.HomeTheater:
			m_adMgr.StartVideoPlayerAd(2);
			break;
		default:
			m_adMgr.HidAd();
			break;
		}
		if (theater == TheaterModeType.BigScreen
		    && !PlayerPrefs.HasKey(LockGuideKey)) {
			PlayerPrefs.SetInt (LockGuideKey,1);
			Horizon.Coroutines.Run (StartLockGuide ());
		}
    }

    /// <summary>
    /// Converts the chosen brightness level to a 0–255 value and applies and stores it through
    /// SetPlayerBright.
    /// </summary>
    private void OnBrightness(VideoBrightness bright)
    {
        DebugHelper.Log("OnBrightness > "+bright.ToString());
        m_brightness = bright;
		SetPlayerBright (VideoDataUtils.GetBrightValue (bright));
    }

    /// <summary>
    /// Rebuilds the title, which includes the quality, and sets the quality button label to the
    /// long quality text when that label exists.
    /// </summary>
    private void OnQulity(VideoQuality quality)
    {
        this.OnVideoTitle();
        Text titleText = GetChildWight<Text>("QualityBtn/Title",m_controlPanel);
        if(titleText != null)
        {
            titleText.text = VideoDataUtils.GetQualityStr(quality, true);
        }
    }

    private void OnScreneSize(VideoScreenSize quality)
    {
    }

    private void OnSubtitle(VideoSubtitleType type)
    {
        
    }

    private void OnScreenMask(bool focus)
    {
		CenterCross.Instance.SetVisible (!focus);
    }

	/// <summary>
	/// Playback is closed before the fade starts; FadeOutFinish closes the view once the fade
	/// completes.
	/// </summary>
	private void OnBackClick()
	{
		ClosePlayer ();
        CameraFadeInOut.Instance.FadeOut(FadeOutFinish);
	}

	/// <summary>
	/// Acts only when the requested state differs from the view manager's current lock. The lock
	/// itself is applied half a second later by DelayLock, while the report is sent at once. In the
	/// report, lock_type is "0" for locking and "1" for unlocking, and is_ol is "1" when online
	/// data is loaded.
	/// </summary>
	private void SetViewLock(bool lockView)
	{
		if (lockView != GALVETIXViewManager.Instance.IsLock) {
			Horizon.Coroutines.Run (DelayLock (lockView));
			// LogReport
			Dictionary<string, string> map = new Dictionary<string, string>();
			map ["pagetype"] = "screenlock";
			map ["lock_type"] = lockView ? "0" : "1";
			map ["is_ol"] = m_olData == null ? "0" : "1";
			Services.PublicService.ReportMsg (map);
		}
	}

	private IEnumerator DelayLock(bool mLock)
	{
		yield return new WaitForSeconds (0.5f);
		if (mLock) {
			GALVETIXViewManager.Instance.LockView ();
		} else {
			GALVETIXViewManager.Instance.UnlockView ();
		}
	}

    private void OnAudioSteamIndex(BFFocusNavigation element)
    {
        if(element.actionData != null)
        {
            int data = (int)element.actionData;
            m_videoPlayMgr.SetAudioStream(data);
        }
    }

    /// <summary>
    /// Index 0 or below clears the on-screen text before setting the disable flag, because
    /// OnSubtitleText ignores text once the flag is set. Positive indices turn subtitles back on
    /// and select that track in the player.
    /// </summary>
    private void OnSubtitleIndex(int index)
    {
        DebugHelper.Log(">>curSubtitleIndex : "+index);
        if (index <= 0) {
            OnSubtitleText(string.Empty);
            m_disableSubtitle = true;
        } else {
            m_disableSubtitle = false;
            m_videoPlayMgr.SetSubtitleIndex(index);
        }
    }

    private void OnDecodeType(AlvoMex.BFPlayerType type)
    {
        m_videoPlayMgr.SwitchPlayer(type);
    }

    /// <summary>
    /// Records the chosen 3D type in m_param, when present, and sets the player's screen mode.
    /// </summary>
    private void On3DType(Video3DType type)
    {
        DebugHelper.Log(">> 3DType : "+type);
        if(m_param != null) {
            m_param.mVideo3DType = type;
        }
        m_videoPlayMgr.SetScreenMode(type);
    }

    private void PlayTipsCallback(VideoTipsType type,string text)
    {
        ShowTips(type, text);
    }

    /// <summary>
    /// Seconds left before the current auto-hiding tip is cleared.
    /// </summary>
    private float m_tipsTime = 0f;
    private bool m_autoHidTip = false;
    /// <summary>
    /// When an auto-hiding tip's time runs out, the tip is cleared and any deferred tip in
    /// m_nextTips is shown in its place. The no-network tip never sets m_autoHidTip, so it stays
    /// until a network change clears it.
    /// </summary>
    private void UpdateTips()
    {
        if(m_autoHidTip){
            m_tipsTime -= Time.deltaTime;
            if(m_tipsTime<0f)
            {
                ShowTips(VideoTipsType.None);
                if(m_nextTips != null) {
                    var nextType = (VideoTipsType) m_nextTips;
                    m_nextTips = null;
                    ShowTips(nextType);
                }
            }
        }
    }

    /// <summary>
    /// Switches the single visible tip. Repeating the current tip does nothing. While the
    /// no-network tip shows, only None can replace it. HidLoading clears the tip only when Loading
    /// is showing. A pause tip under a no-Wi-Fi tip is deferred. Otherwise every tip is hidden, and
    /// the one whose enum value is its index in m_Tips is shown; None or values from Max upward
    /// leave all hidden.
    /// </summary>
    public void ShowTips(VideoTipsType type,string text = null)
    {
        if(m_TipsType == type)
        {
            return;
        }
        if(m_TipsType == VideoTipsType.NoNetwork && type != VideoTipsType.None)
        {
            return;
        }
        if(type == VideoTipsType.HidLoading) {
            if(m_TipsType == VideoTipsType.Loading) {
                type = VideoTipsType.None;
            } else {
                return;
            }
        }
        if(type == VideoTipsType.PauseState && m_TipsType == VideoTipsType.NoWifi) {
            m_nextTips = type;
            return;
        }

        m_TipsType = type;
        foreach (GameObject obj in m_Tips)
        {
            obj.SetActive(false);
        }
        m_curTips = null;
        m_autoHidTip = false;
        // The enum value is used directly as an index into m_Tips, so the list order must follow
        // VideoTipsType up to Max.
        if(type == VideoTipsType.None || type >= VideoTipsType.Max) {
            return;
        }

        m_curTips = m_Tips[(int)type];
        m_curTips.SetActive(true);
        // Any deferred tip is dropped once a new tip is shown, so callers that defer a tip must
        // set m_nextTips after calling this.
        m_nextTips = null;
        switch (type)
        {
            case VideoTipsType.Loading:
                UpdateLoading();
                break;
            case VideoTipsType.PlayContinue:
                Text continueText = GetChildWight<Text>("text",m_curTips);
                // The resume tip inserts the given position text into its message and hides after
                // three seconds.
                continueText.text = string.Format("从{0}续播",text);
                m_autoHidTip = true;
                m_tipsTime = 3f;
                break;
			case VideoTipsType.ChangeQuality:
				// Only the first four children of the change-quality tip are checked; the child
				// whose name equals the given text is shown.
				for (int i = 0; i < 4; i++) {
					Transform vObj = m_curTips.transform.GetChild (i);
					vObj.gameObject.SetActive (vObj.name.Equals (text));
				}
				m_autoHidTip = true;
				m_tipsTime = 3f;
				break;
            case VideoTipsType.NoWifi:
                m_autoHidTip = true;
                m_tipsTime = 5f;
                break;
            case VideoTipsType.NoNetwork:
                m_autoHidTip = false;
                m_tipsTime = 3f;
                break;
            case VideoTipsType.PlayAutoNext:
            case VideoTipsType.ToHot:
            case VideoTipsType.LockView:
            case VideoTipsType.UnlockView:
            case VideoTipsType.BatteryLow:
                m_autoHidTip = true;
                m_tipsTime = 3f;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Online titles add the quality and a " | 3D" mark inside a grey rich-text color tag. The
    /// quality is normalized by converting the player's string to the enum and back to its long
    /// text. Local videos show only their name, and with no data the title is empty.
    /// </summary>
    private void OnVideoTitle()
    {
        string title = "";
		string curQuality = m_videoPlayMgr.CurQuality;
		curQuality = VideoDataUtils.GetQualityStr (VideoDataUtils.GetQualityEnum (curQuality), true);
        if(m_olData != null)
        {
			title += m_olData.data.title;
            title += "<color=#AAAAAAFF> | "+curQuality;
            if(m_olData.data.is_3d != 0)
            {
                title += " | 3D";
            }
            title += "</color>";
        }
        else if(m_localData != null)
        {
            title += m_localData.name;
        }
        this.m_titleText.text = title;
    }

    /// <summary>
    /// Episode menu entries are numbered from 1 and the player counts sets from 0, so entry 3
    /// becomes ChangeSet(2); OnPlayPrepared adds the 1 back to select the entry.
    /// </summary>
    private void OnSetChange(object setIndex)
    {
		var index = (int)setIndex;
		DebugHelper.Log("====== curSet: " + index);
        this.m_videoPlayMgr.ChangeSet(index-1);
    }

    /// <summary>
    /// The play icon shows while paused and the pause icon while playing; both are looked up under
    /// the bottom panel.
    /// </summary>
    private void UpdatePlayBtn()
    {
		bool pause = m_videoPlayMgr.IsPauseState;
		DebugHelper.Log (">Seek pause: "+pause);
        GameObject play = GetChild("PlayBtn/playIcon",m_bottomPanel);
        play.SetActive(pause);
        play = GetChild("PlayBtn/pauseIcon",m_bottomPanel);
        play.SetActive(!pause);
    }

    /// <summary>
    /// Clicks before the video has loaded are ignored; after that it toggles between continue and
    /// pause and refreshes the icon.
    /// </summary>
    private void OnPlayBtn()
    {
        if(!m_videoPlayMgr.IsLoaded())
        {
            return;
        }
		bool pause = m_videoPlayMgr.IsPauseState;
        if(pause)
        {
            m_videoPlayMgr.Continue(false);
        }else{
            m_videoPlayMgr.Pause(false);
        }
        UpdatePlayBtn();
    }

    private void OnRefreshBtn()
    {

    }

    /// <summary>
    /// A sound value above 0 shows the sound-on icon; 0 or below shows the sound-off icon.
    /// </summary>
    private void OnSoundBtn(int sound)
    {
        GameObject play = GetChild("soundBtn/soundOnIcon",m_controlPanel);
        play.SetActive(sound>0);
        play = GetChild("soundBtn/soundOffIcon",m_controlPanel);
        play.SetActive(sound<=0);
    }

	private void SetCurTimeText(string str)
	{
		m_curTimeText.text = str;
	}

	private void SetTotalTimeText(string str)
	{
		m_totalTimeText.text = "/"+str;
	}

	/// <summary>
	/// A new video's subtitles start enabled. The subtitle menu is resized to the track count the
	/// player reports, including entry 0 for no subtitles.
	/// </summary>
	private void OnInitSubtitle()
    {
        m_disableSubtitle = false;
        this.OnVideoTitle();
        DebugHelper.Log("==== subtitleInit : " + m_videoPlayMgr.GetSubtitleNum());
        InitSubtitleMenu(m_videoPlayMgr.GetSubtitleNum());
    }

    /// <summary>
    /// At the end of playback the player quits and seeking is turned off, and the replay panel
    /// offers a restart.
    /// </summary>
    private void OnPlayEnd()
    {
        m_videoPlayMgr.Quit(true);
        if(m_progressBar != null)
        {
            m_progressBar.CanSeek = false;
        }
        m_replayPanel.SetActive(true);
    }

    /// <summary>
    /// Restarts online videos from set 0 and local videos from their stored data; if both data
    /// fields were cleared, only the panel is hidden.
    /// </summary>
    private void OnReplayClick()
    {
        m_replayPanel.SetActive(false);
        if(m_olData != null)
        {
            StartPlayOLVideo(0);
        }
        else if(m_localData != null)
        {
            StartPlayLocalVideo();
        }
    }

    private void OnPlayPrepared()
    {
		this.m_setGroup.SetMenuSelect(m_videoPlayMgr.CurPlaySetIndex+1);
        OnQulity(VideoDataUtils.GetQualityEnum(m_videoPlayMgr.CurQuality));
    }

    private void OnSubtitleText(string text)
    {
        if (m_disableSubtitle) {
            return;
        }
        if(m_subtitleText != null) {
            m_subtitleText.text = text;
        }
    }

    /// <summary>
    /// Size option 1 is the largest font at 46, option 2 is 38 and option 3 is 30; any other value
    /// leaves the font unchanged.
    /// </summary>
    private void OnSubtitleSize(int type)
    {
        if(m_subtitleText == null) {
            return;
        }
        if(type == 1) {
            m_subtitleText.fontSize = 46;
        } else if(type == 2) {
            m_subtitleText.fontSize = 38;
        } else if(type == 3) {
            m_subtitleText.fontSize = 30;
        }
    }

    private void OnScreenTurn(bool toUper)
    {
        m_videoPlayMgr.ScreenTurn(toUper?90:-90);
    }

    /// <summary>
    /// Only local videos can move to the panorama player; the local data and m_param are sent
    /// together as one object array.
    /// </summary>
    private void Goto360Player()
    {
        DebugHelper.Log(">> Goto360Player "+(m_localData != null));
        if(m_localData != null)
        {
            App.Notifier.SendNotification("OpenPanoramaVideoPlayView", new object[]{m_localData, m_param});
        }
    }

    /// <summary>
    /// Converts the bar fraction into a position in the duration's units; for example, 0.25 of a
    /// 120000 duration seeks to 30000.
    /// </summary>
    private void OnProgressHit(float value)
    {
        if (m_videoPlayMgr != null)
        {
            int duration = m_videoPlayMgr.GetDuration();
            m_videoPlayMgr.SetSeekPos((int)(value * duration));
        }
        else
        {
            DebugHelper.Log(">OnProgressHit, m_videoPlayMgr is null.");
        }
    }

    /// <summary>
    /// Always shows the panel. With autoHid true, the panel hides after three seconds; with false,
    /// it stays until a later call turns auto-hide on.
    /// </summary>
    public void ShowControlPanel(bool autoHid)
    {
        DebugHelper.Log(">control show auto: " + autoHid);
        m_controlPanel.SetActive(true);
        m_autoHidControl = autoHid;
        if (autoHid)
        {
            m_autoHidTime = 3.0f;
        }
    }

    /// <summary>
    /// A paused video keeps its controls visible, so the panel is hidden only during playback.
    /// </summary>
    private void HidControlPanel()
    {
        if(m_videoPlayMgr.IsPauseState) {
            return;
        }
        m_controlPanel.SetActive(false);
        m_autoHidControl = false;
    }

    /// <summary>
    /// Live mode and unloaded videos are skipped. A duration of 0 or below shows zeros, and a
    /// negative position leaves the display as it was. Otherwise the bar is set to position over
    /// duration; for example, 30000 of 120000 gives 0.25.
    /// </summary>
    private void UpdateProgress()
    {
        if (m_videoPlayMgr.IsLoaded())
        {
			var curDuration = m_videoPlayMgr.GetDuration();
            var curProgress = 	m_videoPlayMgr.GetCurrentPosition();
            if(m_curLiveMode) {
                // do nothing.
            } else {
                if(curDuration<=0)
                {
                    this.m_progressBar.SetValue(0f);
                    this.SetCurTimeText(BFProgressBar.FormatIntToTimeStr(0));
                    this.SetTotalTimeText(BFProgressBar.FormatIntToTimeStr(0));
                }
                else if(curProgress >= 0)
                {
                this.m_progressBar.SetValue((float)curProgress/curDuration);
                this.SetCurTimeText(BFProgressBar.FormatIntToTimeStr(curProgress));
                this.SetTotalTimeText(BFProgressBar.FormatIntToTimeStr(curDuration));
                }
            }
        }
    }

    /// <summary>
    /// Runs only while the loading tip is shown. The speed is shifted right by 10, dividing by
    /// 1024, so 204800 shows as "200kb/s"; 0 or below blanks the text.
    /// </summary>
    private void UpdateLoading()
    {
        if(m_TipsType == VideoTipsType.Loading)
        {
			int curSpeed = m_videoPlayMgr.GetSpeed();
			if(curSpeed <= 0)
			{
				m_loadingText.text = "";
			}else{
				m_loadingText.text = string.Format("{0}kb/s",curSpeed >> 10);
			}
        }
    }

	/// <summary>
	/// The volume panel is looked up again in the current control panel on each call, because
	/// m_controlPanel changes between the live and common panels.
	/// </summary>
	public void UpdateVolume()
	{
		DebugHelper.Log (">volume ...");
		m_volumePanel = GetChildWight<VolumePopView> ("AudioButton", m_controlPanel);
		if (this.isActiveAndEnabled && m_volumePanel != null) {
			m_volumePanel.FreshImage ();
		}
	}

	/// <summary>
	/// While seeking, the controls stay up without auto-hide; StopSeek turns auto-hide back on when
	/// the seek ends.
	/// </summary>
	public void StartSeek(bool forward)
	{
		ShowControlPanel(false);
		m_videoPlayMgr.StartSeekRepick(forward);	
	}

	public void StopSeek()
	{
		ShowControlPanel(true);
		m_videoPlayMgr.StopSeekRepick();
	}

    /// <summary>
    /// Starts online playback from m_olData, which must be set, because InitRightPanle and
    /// DecodeDetail read it. The bottom bar, episode list, menus and title are reset before the
    /// movie loads. Seeking stays off until OnPlayStart enables it. A null setIndex is passed on to
    /// LoadMovie to choose the set.
    /// </summary>
    public void StartPlayOLVideo(int? setIndex = null)
    {
		DebugHelper.Log (">play OVVideo set: " + setIndex);
        m_videoPlayMgr.SetExtraData (this.m_param);
        InitBottom (false);
        InitRightPanle (true);
        SelectMenu (true);
        OnVideoTitle ();
        ShowControlPanel (true);
        OLVideoDetail curDetail = VideoDataUtils.DecodeDetail (m_olData);
        this.m_videoPlayMgr.LoadMovie (curDetail, setIndex);
        UpdatePlayBtn ();
				UpdateQualityMenu ();
        this.m_progressBar.CanSeek = false;
    }

    /// <summary>
    /// Starts local playback from m_localData, with the 3D type taken from m_param when it has one.
    /// For sourceType 1, the UI reset and load are queued through Loom with a three-second delay.
    /// The queued work checks m_localData again, so a close in the meantime skips the load.
    /// </summary>
    public void StartPlayLocalVideo()
    {
        this.m_videoPlayMgr.SetExtraData(this.m_param);
        LocalVideoDetail curDetail = VideoDataUtils.DecodeLocalDetail(m_localData);
		if(m_param != null && m_param.mVideo3DType != null) {
			curDetail.video3Dtype = m_param.mVideo3DType.Value;
		}
        this.m_progressBar.CanSeek = false;
		float delay = 0;
		if (curDetail.sourceType == 1) {
			delay = 3.0f;
		}
		Loom.QueueOnMainThread(()=>{
        if(m_localData != null)
		{
            InitBottom(false);
            InitRightPanle(false);
            SelectMenu(false);
            OnVideoTitle();
            ShowControlPanel(true);
            this.m_videoPlayMgr.LoadLocalMovie(curDetail);
            UpdatePlayBtn();
		}
		},delay);
    }

	/// <summary>
	/// Switches the bottom bar to the live panel and registers the live-info callback before
	/// loading, so the player can report back during LoadLive.
	/// </summary>
	public void StartLive()
	{
		m_videoPlayMgr.SetExtraData (this.m_param);
		InitBottom (true);
		this.m_videoPlayMgr.LiveInfoCallback = OnRequestLiveInfo;
		this.m_videoPlayMgr.LoadLive ();
	}

	private void OnRequestLiveInfo()
	{

	}

	private void OnLiveSteamInfo(LiveSteamInfo info)
	{
		
	}

    /// <summary>
    /// Fixed stream address used only by TestPlay.
    /// </summary>
    private string tUrl = "qstp://qkvp/pGp/bmxleqg/qey:XDXZ.s?jp=GGJ&jd=CT0CEQACAWXBE1WEGEGC0WJDFCWEQDGQTWXF1CEW&vd=DCBBBFMTQCW0DWG1DD1FBETDJXQFW1ZDC0Q1QQQW&lh=MFWCXECE&fz=JGGBTT&pi=DT&pr=DCAXWX&pps=A&ppk=A&pyp=MFWCXEBX&blzd=WQTM&pah=GBE1TX1DGFMFMAE1TJDCMCWAJBCA0MZM&ped=pov";
	/// <summary>
	/// Starts the fixed test stream after a five-second delay and fills the episode menu with 616
	/// numbered entries.
	/// </summary>
	public void TestPlay()
	{
		StartCoroutine (DelayPlay(tUrl));
		m_setGroup.SetNumericMenu (616, OnSetChange);
	}

    /// <summary>
    /// Plays the URL on the CPU player as 2D video with a final argument of 0.
    /// </summary>
    private IEnumerator DelayPlay(string url)
	{
		yield return new WaitForSeconds (5.0f);
		m_videoPlayMgr.StartPlay (AlvoMex.BFPlayerType.CPU_PLAYER,url,Video3DType.Video2D,0);
	}

}
