/*
 * Drives a panoramic video player screen: StartPlay sorts the incoming notification data into
 * online panorama, live stream (a URL string) or local file, builds the sphere, half-sphere or
 * cube meshes that the player draws onto, and hands the video to OLVideoPlayerManager. The player
 * calls back into this view on start, pause, seek end, end and tips, and Update drives the control
 * panel's three-second auto-hide, the time and progress readouts, the loading indicator and a
 * 30-second HD capability test. Show stays inert until VideoStart clears the locked flag. Leaving
 * the screen goes through PreBack, which restores the canvas, brightness, scene particles and skin
 * that OnOpen changed; the isBack flag stops OnClose from running it a second time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AlvoMex;
using System.Linq;
using CurvedUI;

namespace DorvaRo
{
	public class PlayPanoramaView : BaseView
	{
		[SerializeField] private BFButton _closeSettingViewButton;
		[SerializeField] private UnityEngine.GameObject _panoSettingView;
		[SerializeField] private BFButton _refreshButton;
		[SerializeField] private BFButton _backButton;
		[SerializeField] private BFButton _showButton;
		[SerializeField] private BFButton _settingButton;

		[SerializeField] private RectTransform _allPanel;
		[SerializeField] private Text _timeText;
		[SerializeField] private Text _totalTimeText;
		[SerializeField] private OLVideoPlayerManager _videoPlayerManager;
		[SerializeField] private BFProgressBar _progressBar;
		[SerializeField] private BFSwitchButton _switchButton;
		[SerializeField] private SphereMeshCreater _sphereMeshCreater;
		[SerializeField] private RectTransform _onlinePanel;
		[SerializeField] private RectTransform definition;
		[SerializeField] private RectTransform _localPanel;
		[SerializeField] private Transform _buttonPanel;
		[SerializeField] private GameObject _mainCanvas;

		[SerializeField] private LightComponent lightComponent;
		[SerializeField] private DecodeComponent decodeComponent;
		[SerializeField] private PattrenComponent pattrenComponent;

		[SerializeField] private UnityEngine.GameObject _popTips;
		/// <summary>
		/// Tip objects indexed by the integer value of VideoTipsType in ShowTips, so the list order
		/// must match the enum values; InitPopTips reads its loading text and icon from element 0,
		/// and OnOpen takes the replay button from element 11.
		/// </summary>
		[SerializeField] private List<UnityEngine.GameObject> m_Tips;
		[SerializeField] private UnityEngine.GameObject normalObj;
		[SerializeField] private UnityEngine.GameObject liveObj;

		private BFSelectablePanel _parentPanel;
		private StringBuilder _timeStringBuilder;
		private PlayViewDataController _playViewDataController;
		private SettingDataController _settingDataController;

		private UnityEngine.GameObject _leftObj;
		private UnityEngine.GameObject _rightObj;
		private Texture _leftTexture;
		private Texture _rightTexture;
		private float _leftmeshY;
		private float _rightmeshY;
		private float _leftObjY;
		private float _rightObjY;

		/// <summary>
		/// Mirrors the play/pause icon state; the switch button toggles on it, so any path that
		/// pauses or resumes the player must also update it to keep the icon in step.
		/// </summary>
		private bool _isPlaying = true;
		private bool _isSeeking;
		private Vector3 _canvasPosition;
		private Vector3 _canvasEuler;
		private GameObject _quitButton;

		/// <summary>
		/// currentTime counts seconds since the control panel was last shown, for the auto-hide;
		/// time4K counts seconds of steady playback for the HD capability test.
		/// </summary>
		private float currentTime, time4K;
		/// <summary>
		/// isUpdate arms the three-second auto-hide in Update; isUpdate4K arms the 30-second HD
		/// test and is set only in VideoStart.
		/// </summary>
		private bool isUpdate, isUpdate4K;
		private readonly float totalTime4K = 30f;

		/// <summary>
		/// Guards the one-time part of Awake, which runs both from Unity and again from OnOpen.
		/// </summary>
		private bool _isStart;
		private bool isLoading;
		private GameObject m_curTips;
		private float m_tipsTime;
		private bool m_autoHidTip;
		private VideoTipsType m_TipsType;
		private float m_tTime;
		private float m_interval = 1f;
		private Text m_loadingText;
		private RectTransform icon;

		private PanoramaDetailMoviePageVO panoramaDetailMoviePageVO;
		private DetailLivePageVO detailLivePageVO;
		private bool isLive;
		private VideoViewparam _videoViewParam;
		private string url = string.Empty;
		/// <summary>
		/// Starts true so Show does nothing until VideoStart reports that playback has begun.
		/// </summary>
		private bool locked = true;

		#region SceneObject
		private GameObject _sceneObject;
		private GameObject _resetObject;
		private GameObject _particlesObject;
		#endregion

		/// <summary>
		/// The reset object lookup and its target Y run on every call, including each call from
		/// OnOpen, because PreBack sets a different target Y when the screen closes. The rest is
		/// done once: the first two spheres are built with no texture, and the player's callbacks
		/// are wired to this view.
		/// </summary>
		void Awake()
		{
			_resetObject = GameObject.Find("HeadCtrl").transform.FindChild("head/Container/ResetGyro").gameObject;
			_resetObject.GetComponent<ResetFollow>().SetTargetDefaultPositionY(-14.6f);

			// Without this early return, a second call from OnOpen would build another pair of
			// spheres and add the save-power handler again, which would then fire twice.
			if (_isStart)
			{
				return;
			}

			_isStart = true;
			InitPopTips();
			mojingVrHead = GameObject.Find("MojingVrHead");
			DebugHelper.LogError("_resetObject" + _resetObject.transform.position);
			_particlesObject = GameObject.Find("SceneObject").transform.FindChild("ParticleRoot").gameObject;

			_mainCanvas = GameObject.Find("MainCanvas");
			_sceneObject = GameObject.Find("SceneObject");

			_videoPlayerManager._leftmesh = CreateSphere(360);
			_videoPlayerManager._rightmesh = CreateSphere(360);

			_videoPlayerManager.BackgroundRenderer = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>();

			_canvasPosition = SettingController.canvasInitPos;
			_canvasEuler = _mainCanvas.transform.eulerAngles;

			_parentPanel = _allPanel.GetComponent<BFSelectablePanel>();
			_playViewDataController = Singleton<PlayViewDataController>.Instance;
			_settingDataController = Singleton<SettingDataController>.Instance;
			_playViewDataController.VideoPlayerManager = _videoPlayerManager;
			_playViewDataController.ChangeCallback = ChangeCallback;
			_playViewDataController.StateCallback = ResetState;

			_videoPlayerManager.VideoSeekEndCallback = SeekEnd;
			_videoPlayerManager.VideoEndCallback = VideoEnd;
			_videoPlayerManager.VideoStartCallback = VideoStart;
			_videoPlayerManager.ContinueCallback = OnContinue;
			_videoPlayerManager.PauseCallback = OnPause;
			_videoPlayerManager.ShowTipsCallback = PlayTipsCallback;
			 
			GALVETIXInputManager.SavePowerCallback += OnSavePower;
			_videoPlayerManager.PreparedCallback = OnPlayPrepared;

			InitClickEvent();
			definition.GetComponent<DefinitionComponent>().Init();


			_quitButton = GameObject.Find("QuitAppBtn");
		}

		void OnContinue()
		{
			
		}

		/// <summary>
		/// Only online playback (the online panel is active) passes the detail VO back through the
		/// controller's callback. Live playback sends detailLivePageVO, which is filled inside the
		/// live decode callback in StartPlay; other online playback sends
		/// panoramaDetailMoviePageVO.
		/// </summary>
		private void OnPlayPrepared()
		{
			DebugHelper.Log("_onlinePanel.gameObject.activeSelf = " + _onlinePanel.gameObject.activeSelf);
			//在线视频需要请求加密数据
			if(_onlinePanel.gameObject.activeSelf){
				if(isLive){
					if(_playViewDataController.DetailLivePageVO != null ){
						_playViewDataController.DetailLivePageVO(detailLivePageVO);
					}
				}else{
					if(_playViewDataController.PanoramaDetailMoviePageVOCallBack != null ){
						_playViewDataController.PanoramaDetailMoviePageVOCallBack(panoramaDetailMoviePageVO);
					}
				}
			}
		}

		/// <summary>
		/// Ignored while the view is inactive. When saving power starts, playback pauses and the
		/// controls are shown, though Show still does nothing before VideoStart has cleared the
		/// locked flag.
		/// </summary>
		public void OnSavePower(bool onSave)
		{
			DebugHelper.Log(">save :" + onSave);
			if (!isActiveAndEnabled)
			{
				return;
			}

			if (onSave)
			{
				if (_videoPlayerManager != null)
				{
					_videoPlayerManager.Pause();
				}

				Show();
			}
		}

		/// <summary>
		/// Tracks whether a loading tip is up so the HD test timer in Update can pause while
		/// buffering, then passes the tip on to ShowTips.
		/// </summary>
		private void PlayTipsCallback(VideoTipsType type, string text)
		{

			if (type == VideoTipsType.Loading)
			{
				isLoading = true;
			}
			else if (type == VideoTipsType.HidLoading)
			{
				isLoading = false;
			}

			ShowTips(type, text);
		}

		/// <summary>
		/// Runs every frame from Update; for tips flagged to auto-hide it counts down m_tipsTime,
		/// for example 3 seconds, and hides the current tip once the count drops below zero.
		/// </summary>
		private void UpdateTips()
		{

			if (m_autoHidTip)
			{
				m_tipsTime -= Time.deltaTime;
				if (m_tipsTime < 0)
				{
					if (m_curTips != null)
					{
						m_curTips.SetActive(false);
					}

					m_autoHidTip = false;
				}
			}
		}

		/// <summary>
		/// Refreshes the loading speed label; the shift by 10 divides by 1024, so a speed of 204800
		/// reads as "200kb/s", and zero or negative speed clears the label. Update calls this about
		/// once per m_interval and also turns the icon each frame.
		/// </summary>
		private void UpdateLoading()
		{
			if (m_TipsType == VideoTipsType.Loading)
			{
				int s = _videoPlayerManager.GetSpeed();
				if (s <= 0)
				{
					m_loadingText.text = string.Empty;
				}
				else
				{
					m_loadingText.text = string.Format("{0}kb/s", s >> 10);
				}

				icon.localEulerAngles = new Vector3(icon.localEulerAngles.x,icon.localEulerAngles.y,icon.localEulerAngles.z+1);
			}


		}

		/// <summary>
		/// 初始化popup
		/// </summary>
		void InitPopTips()
		{ 
			m_loadingText = this.GetChildWight<Text>("text", m_Tips[0]);
			icon = this.GetChildWight<RectTransform>("icon", m_Tips[0]);
		}

		/// <summary>
		/// Repeats of the current tip type and NoNetwork are dropped. HidLoading only clears the
		/// display when the loading tip is the one showing; otherwise it is ignored, so it cannot
		/// hide an unrelated tip.
		/// </summary>
		public void ShowTips(VideoTipsType type, string text = null)
		{
			if (type == VideoTipsType.NoNetwork || m_TipsType == type){
				return;
			}
			if (type == VideoTipsType.HidLoading)
			{
				if (m_TipsType == VideoTipsType.Loading)
				{
					type = VideoTipsType.None;
				}
				else
				{
					return;
				}
			}
			// Every tip is hidden before the new one is shown, so only one tip is visible at a
			// time.
			m_TipsType = type;
			foreach (var v in m_Tips){
				v.SetActive(false);
			}
			m_curTips = null;

			m_autoHidTip = false;
			// None, or any value at or above End, leaves all tips hidden. End also keeps the
			// m_Tips index below from reaching past the known types.
			if (type == VideoTipsType.None || type >= VideoTipsType.End){
				return;
			}

			m_curTips = m_Tips[(int)type];
			m_curTips.SetActive(true);
			switch (type)
			{
				case VideoTipsType.Loading:
					UpdateLoading();
					break;
				case VideoTipsType.PlayContinue:
					Text ct = this.GetChildWight<Text>("text", m_curTips);
					ct.text = string.Format("从{0}续播", text);
					m_autoHidTip = true;
					m_tipsTime = 3;
					break;
				case VideoTipsType.ChangeQuality:

					// Assumes the quality tip has at least four children. Only the child whose
					// name equals the passed text stays visible, so text must be a child's name,
					// such as "1080".
					for (int i = 0; i < 4; i++)
					{
						Transform t = m_curTips.transform.GetChild(i);
						t.gameObject.SetActive(t.name.Equals(text));
					}
					m_autoHidTip = true;
					m_tipsTime = 3;

					break;
				case VideoTipsType.NoWifi:
				case VideoTipsType.PlayAutoNext:
				case VideoTipsType.ToHot:
				case VideoTipsType.LockView:
				case VideoTipsType.UnlockView:
				case VideoTipsType.BatteryLow:
					m_autoHidTip = true;
					m_tipsTime = 3;
					break;
				default:
					break;
			}


		}

		/// <summary>
		/// Pauses the player directly and sets the icon and flag to match, so paths such as the
		/// network callback leave the switch button consistent.
		/// </summary>
		private void OnPause()
		{
			_switchButton.SwitchImage("playerbar_play");
			_isPlaying = false;
			_videoPlayerManager.Pause();
		}


		private BFButton m_replayBtn;
		
		/// <summary>
		/// Replays the last video by running StartPlay again with the stored notification data; the
		/// button is shown only from VideoEnd.
		/// </summary>
		void OnReplayClick()
		{
			m_replayBtn.gameObject.SetActive(false);
			if (notificationData != null)
			{
				StartPlay(notificationData);
			}
		}

		/// <summary>
		/// Awake runs again here so the reset object's target Y is set on each open, even though
		/// the one-time setup is skipped. The follow component, skin and particle changes and the
		/// network subscription made here are undone in PreBack and OnClose.
		/// </summary>
		public override void OnOpen()
		{
			base.OnOpen();
			this.Awake();
			m_replayBtn = this.GetChildWight<BFButton>("replayBtn", m_Tips[11]);
			m_replayBtn.onClick = OnReplayClick;
			m_replayBtn.gameObject.SetActive(false);
			_buttonPanel.gameObject.SetActive(true);
			if (_quitButton != null) {
				_quitButton.SetActive(false);
			}
			DebugHelper.LogError("_resetObject" + _resetObject.transform.position);
			_mainCanvas.AddComponent<PanoFollow>();

			App.SkinMgr.gameObject.SetActive (false);
			_particlesObject.SetActive (false);
			AndroidCallback.Instance.NetworkCallback += NetworkCallback;

			ShowTips(VideoTipsType.None, null);
		}

		private void SeekEnd()
		{
			_switchButton.SwitchImage("playerbar_pause");
			_isPlaying = true;
			_isSeeking = false;
		}

		/// <summary>
		/// Once a video finishes, the player is quit with the end flag, the progress bar is reset
		/// and seeking is disabled, the settings view is closed, and canvas following is switched
		/// back on. The replay button is the only control left active.
		/// </summary>
		private void VideoEnd()
		{
			_videoPlayerManager.Quit(true);
			Hide();
			ResetProgress();
			_isPlaying = true;
			_isSeeking = false;
			_progressBar.CanSeek = false;
			definition.GetComponent<DefinitionComponent>().ResetData();
			m_replayBtn.gameObject.SetActive(true);
			_settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
			_mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
			_panoSettingView.SetActive(false);
		}

		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction(typeof(PlayPanoramaViewAction).Name);
		}

		NotificationData notificationData;

		/// <summary>
		/// The type of Data[0] picks the branch: a PanoramaDetailMoviePageVO is online panorama, a
		/// string is a live stream URL, and anything else is treated as local, as either a
		/// LocalVideoVO or a LocalData. Each branch sets angle before JudgeModeType, which uses it
		/// to rotate the new meshes.
		/// </summary>
		public void StartPlay(NotificationData notificationData) 
		{
			this.notificationData = notificationData;
			normalObj.SetActive(true);
			liveObj.SetActive(false);
			isLive = false;
			if (notificationData.Data[0] is PanoramaDetailMoviePageVO)
			{//全景视频
				_settingButton.gameObject.SetActive(false);
				panoramaDetailMoviePageVO = notificationData.Data[0] as PanoramaDetailMoviePageVO;
				VideoViewparam startStatus = panoramaDetailMoviePageVO.dataEx;

				_videoPlayerManager.SetExtraData(startStatus);

				//只针对在线视频
				_onlinePanel.gameObject.SetActive(true);

				OLVideoDetail oLVideoDetailData = VideoDataUtils.DecodePanoramaDetail(notificationData.Data[0] as PanoramaDetailMoviePageVO);
				oLVideoDetailData.isPano = true;
				//线上视频默认为1080
				_videoPlayerManager.DefaultQuality = "1080";

				VideoParameter videoParameter = new VideoParameter();
				videoParameter.Video3DType = Video3DType.Video2D;
				videoParameter.VideoModelType = VideoModelType.Mode_Sphere360;

				// JudgeVideoViewparam returns nullable fields; only the non-null ones override the
				// 2D / Sphere360 defaults set just above.
				_videoViewParam = VideoDataUtils.JudgeVideoViewparam(panoramaDetailMoviePageVO.data.video_dimension.ToString(),
					panoramaDetailMoviePageVO.data.is_panorama.ToString());
				
				if (_videoViewParam.mVideo3DType != null)
				{
					videoParameter.Video3DType = (Video3DType)_videoViewParam.mVideo3DType;
				}

				if (_videoViewParam._videoModelType != null)
				{
					videoParameter.VideoModelType = (VideoModelType)_videoViewParam._videoModelType;
				}

				_playViewDataController.VideoParameter = videoParameter;
				if (!string.IsNullOrEmpty(panoramaDetailMoviePageVO.data.pov_heading))
				{
					// The heading is negated, so a pov_heading of "90" gives angle -90, which
					// JudgeModeType adds to each mesh's Y rotation.
					angle = -Convert.ToInt32(panoramaDetailMoviePageVO.data.pov_heading);
				}
				JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);
				_videoPlayerManager.LoadMovie(oLVideoDetailData);
			}
			else if (notificationData.Data[0] is string)
			{
				_settingButton.gameObject.SetActive(false);
				normalObj.SetActive(false);
				liveObj.SetActive(true);
				_onlinePanel.gameObject.SetActive(true);
				isLive = true;
				url = notificationData.Data[0] as string;
				//线上视频默认为1080
				_videoPlayerManager.DefaultQuality = "1080";
				// The mesh layout and StartLive wait for this callback, because the 3D type and
				// model type come from the decoded live VO.
				VideoDataUtils.DecodeLiveVO(url, (vo) =>
				{
					//解析止走动直播的数据供底层使用
					OnLiveSteamInfo(VideoDataUtils.DecodeLiveStream(vo));
					detailLivePageVO = vo;
					VideoParameter videoParameter = new VideoParameter();
					_videoViewParam = VideoDataUtils.JudgeVideoViewparam(detailLivePageVO.data.video_dimension.ToString(),
						detailLivePageVO.data.is_panorama.ToString());

					if (_videoViewParam.mVideo3DType != null)
					{
						videoParameter.Video3DType = (Video3DType)_videoViewParam.mVideo3DType;
					}

					if (_videoViewParam._videoModelType != null)
					{
						videoParameter.VideoModelType = (VideoModelType)_videoViewParam._videoModelType;
					}

					// Live streams use a fixed yaw of -90 rather than a heading taken from the
					// data.
					angle = -90;

					_playViewDataController.VideoParameter = videoParameter;
					JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);
					StartLive();
				});

			}
			else//本地视频
			{	_settingButton.gameObject.SetActive(true);
				//无需联网的视频不需要底部信息，隐藏
				_onlinePanel.gameObject.SetActive(false);
				// Local playback resets both existing meshes to zero rotation; JudgeModeType later
				// rebuilds them with angle 0.
				if (_videoPlayerManager._leftmesh)
				{
					_videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, 0, 0);
				}

				if (_videoPlayerManager._rightmesh)
				{
					_videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, 0, 0);
				}

				VideoViewparam extra = null;
				LocalData localData = null;

				if (notificationData.Data[0] is LocalVideoVO)
				{
					localData = (notificationData.Data[0] as LocalVideoVO).mVideoData;
					extra = (notificationData.Data[0] as LocalVideoVO).mPlayParam;
					_videoPlayerManager.SetExtraData(extra);
				}

				else
				{
					localData = notificationData.Data[0] as LocalData;
				}

				VideoParameter videoParameter = new VideoParameter();
				videoParameter.Name = localData.name;
				videoParameter.DecodeType = BFPlayerType.GPU_PLAYER;
				videoParameter.Video3DType = Video3DType.Video2D;
				videoParameter.VideoModelType = VideoModelType.Mode_Sphere360;
				videoParameter.Url = localData.videoPath;

				LocalVideoDetail localVideoDetail = VideoDataUtils.DecodeLocalDetail(localData);
				//获取内部渲染配置
				if (notificationData.Data.Length > 1)
				{
					if (notificationData.Data[1] != null)
					{
						_videoViewParam = notificationData.Data[1] as VideoViewparam;

						if (_videoViewParam.mVideo3DType != null)
						{
							videoParameter.Video3DType = (Video3DType)_videoViewParam.mVideo3DType;
						}

						if (_videoViewParam._videoModelType != null)
						{
							videoParameter.VideoModelType = (VideoModelType)_videoViewParam._videoModelType;
						}
					}

				}
				//外部入口及导入渲染配置
				if (notificationData.Data.Length > 2)
				{
					if (notificationData.Data[2] != null)
					{
						_localPanel.gameObject.SetActive(false);

						if (!(localData.video_dimension == -1 && localData.is_panorama == -1))
						{
							DebugHelper.Log("localData.video_dimension.ToString():" + localData.video_dimension.ToString() + "localData.is_panorama.ToString():" + localData.is_panorama.ToString());
							_videoViewParam = VideoDataUtils.JudgeVideoViewparam(localData.video_dimension.ToString(), localData.is_panorama.ToString());

							if (_videoViewParam.mVideo3DType != null)
							{
								videoParameter.Video3DType = (Video3DType)_videoViewParam.mVideo3DType;
								localVideoDetail.video3Dtype = videoParameter.Video3DType;
								DebugHelper.Log("videoParameter.Video3DType = " + videoParameter.Video3DType);
							}

							if (_videoViewParam._videoModelType != null)
							{
								videoParameter.VideoModelType = (VideoModelType)_videoViewParam._videoModelType;
								localVideoDetail.videoModelType = videoParameter.VideoModelType;
							}
						}

					}

				}

				_playViewDataController.VideoParameter = videoParameter;
				angle = 0;
				JudgeModeType(videoParameter.Video3DType, videoParameter.VideoModelType);
				_videoPlayerManager.LoadLocalMovie(localVideoDetail);
				
			}
			// Runs after every branch. For live playback it runs even if the decode callback has
			// not yet built the meshes.
			lightComponent.SetBrightness();
			_progressBar.CanSeek = true;
		}

		public void StartLive()
		{
			_videoPlayerManager.LiveInfoCallback = OnRequestLiveInfo;
			_videoPlayerManager.LoadLive();
		}

		/// <summary>
		/// Decodes the live URL again and passes the new stream info to the player; the refresh
		/// button and the player's LiveInfoCallback both trigger this.
		/// </summary>
		private void OnRequestLiveInfo()
		{
			VideoDataUtils.DecodeLiveVO(url, (vo) =>
			{
				OnLiveSteamInfo(VideoDataUtils.DecodeLiveStream(vo));
			});
		}

		private void OnLiveSteamInfo(LiveSteamInfo info)
		{
			_videoPlayerManager.OnLiveSteamInfo(info);
		}

		/// <summary>
		/// Starts the 30-second HD test when the player lacks HD ability and 4K is not locked. This
		/// applies to online panorama playing at "4k" quality and to any local video. It then fills
		/// the total time, pattern and decode settings and clears locked so Show can open the
		/// panel.
		/// </summary>
		private void VideoStart()
		{
			//VideoStart后检查能力
			if ((notificationData.Data [0] is PanoramaDetailMoviePageVO && _videoPlayerManager.GetCurQuality().Equals("4k")) ||
				notificationData.Data[0] is LocalData || notificationData.Data [0] is LocalVideoVO) {
				if (!Services.PublicService.GetHDAbility()
				   && !_playViewDataController.IsLock4K) {
					isUpdate4K = true;
				}
			}

			_progressBar.TotalTime = _videoPlayerManager.GetDuration();

			if (_playViewDataController.VideoParameter != null)
			{
				pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, _playViewDataController.VideoParameter.VideoModelType);
			} else
			{
				pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, VideoModelType.Mode_Sphere360);
			}

			decodeComponent.SetDecode(_videoPlayerManager.DecodeType);
			locked = false;

			// Playback may begin paused, for example when resumed into a paused state, so the icon
			// and flag switch to playing only when the player is not paused.
			if (!_videoPlayerManager.IsPauseState)
			{
				_switchButton.SwitchImage("playerbar_pause");
				_isPlaying = true;
			}
		}

		/// <summary>
		/// A string-based layout path. It caches the current textures, destroys the old meshes, and
		/// builds new ones that keep the left texture. Dimension "2" with is_Pano "2" and dimension
		/// "3" with is_Pano "3" build two meshes on separate layers; every other pair builds one
		/// mesh on the Default layer, and dimension "1" with is_Pano "4" builds a cube.
		/// </summary>
		public void JudgeMode(string dimension, string is_Pano = "2")
		{  //is_Pano = 2为横向球，is_Pano = 3为纵向球，is_Pano = 4为立方体。dimension = 0为2D播放，dimension =1为3D播放
			DebugHelper.Log("dimension=" + dimension + "is_Pano=" + is_Pano);
			_leftTexture = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>().material.mainTexture;

			if (_videoPlayerManager._rightmesh)
			{
				_rightTexture = _videoPlayerManager._rightmesh.GetComponent<MeshRenderer>().material.mainTexture;
			}

			CheckIsDestroy();
			if (dimension.Equals("0"))
			{   //二维视频
				_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
				_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
			}
			else if (dimension.Equals("1"))
			{
				if (is_Pano.Equals("2"))
				{//一台手机屏幕内显示一个球
					_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
					_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
				}
				else if (is_Pano.Equals("4"))
				{//一台手机屏幕内显示cube
					_videoPlayerManager._leftmesh = CreateCube();
					_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
				}
				else
				{
					_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
					_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
				}
			}
			else if (dimension.Equals("2") && is_Pano.Equals("2"))
			{//两台手机屏幕显示两个背靠背的球
				_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
				_videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
				_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("layer_left");
				_videoPlayerManager._rightmesh.layer = LayerMask.NameToLayer("layer_right");
			}
			else if (dimension.Equals("3") && is_Pano.Equals("3"))
			{ //两台手机屏幕显示两个半球
				// The two extra 180-degree spheres use a black texture and a 180-degree X
				// rotation, and go on the same left and right layers as the video halves.
				_videoPlayerManager._leftmesh = CreateSphere(180, false, 0, _leftTexture);
				_videoPlayerManager._rightmesh = CreateSphere(180, false, 0, _leftTexture);
				_leftObj = CreateSphere(180, true, 180);
				_rightObj = CreateSphere(180, true, 180);
				_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("layer_left");
				_videoPlayerManager._rightmesh.layer = LayerMask.NameToLayer("layer_right");
				_leftObj.layer = LayerMask.NameToLayer("layer_left");
				_rightObj.layer = LayerMask.NameToLayer("layer_right");
			}
			else
			{
				_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);
				_videoPlayerManager._leftmesh.layer = LayerMask.NameToLayer("Default");
			}

			_videoPlayerManager.SetScreenMesh(_videoPlayerManager._leftmesh.GetComponent<MeshFilter>(),
				(_videoPlayerManager._rightmesh == null) ? null : _videoPlayerManager._rightmesh.GetComponent<MeshFilter>());
		}

		public void SetDecode(Video3DType video3DType, VideoModelType videoModelType)
		{
			pattrenComponent.SetPattern(video3DType, videoModelType);
		}

		/// <summary>
		/// Rebuilds the screen meshes for the model type and hands them to the player, then sets
		/// each mesh's yaw from its stored base Y plus angle. For Sphere180 a further 90 degrees is
		/// added: with angle -90 the half spheres end at their base Y, while full spheres end at
		/// base Y minus 90.
		/// </summary>
		public void JudgeModeType(Video3DType video3DType, VideoModelType videoModelType)
		{
			DebugHelper.Log("videoModelType=" + videoModelType.ToString());
			CheckIsDestroy();
			// Sphere360 and Rect share the sphere layout; any 3D type adds a second sphere for the
			// right eye.
			if (videoModelType.Equals(VideoModelType.Mode_Sphere360) || videoModelType.Equals(VideoModelType.Mode_Rect))
			{
				_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);

				if (!video3DType.Equals(Video3DType.Video2D))
				{  //如果不是2d模式，需要创建俩个
					_videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
				}
			}
			else if (videoModelType.Equals(VideoModelType.Mode_Sphere180))
			{
				_videoPlayerManager._leftmesh = CreateSphere(180, false, 180, _leftTexture);
				_leftmeshY = _videoPlayerManager._leftmesh.transform.localEulerAngles.y;
				_videoPlayerManager._leftmesh.name = "_leftmesh";

				_videoPlayerManager._rightmesh = CreateSphere(180, false, 180, _leftTexture);
				_rightmeshY = _videoPlayerManager._rightmesh.transform.localEulerAngles.y;
				_videoPlayerManager._rightmesh.name = "_rightmesh";

				_leftObj = CreateSphere(180, true);
				_rightObj = CreateSphere(180, true);
				_leftObjY = _leftObj.transform.localEulerAngles.y;
				_rightObjY = _rightObj.transform.localEulerAngles.y;
				_leftObj.layer = LayerMask.NameToLayer("layer_left");
				_leftObj.name = "_leftObj";
				_rightObj.layer = LayerMask.NameToLayer("layer_right");
				_rightObj.name = "_rightObj";
			 }
			else if (videoModelType.Equals(VideoModelType.Mode_Box))
			{
				_videoPlayerManager._leftmesh = CreateCube();
			}
			else
			{
				_videoPlayerManager._leftmesh = CreateSphere(360, false, 0, _leftTexture);

				if (!video3DType.Equals(Video3DType.Video2D))
				{  //如果不是2d模式，需要创建俩个
					_videoPlayerManager._rightmesh = CreateSphere(360, false, 0, _leftTexture);
				}
			}

			// The right MeshFilter is passed as null when there is no right mesh, so 2D layouts
			// give the player one screen.
			_videoPlayerManager.SetScreenMesh(_videoPlayerManager._leftmesh.GetComponent<MeshFilter>(),
				(_videoPlayerManager._rightmesh == null) ? null : _videoPlayerManager._rightmesh.GetComponent<MeshFilter>());

			_videoPlayerManager.mModelType = videoModelType;
			if (videoModelType.Equals(VideoModelType.Mode_Sphere180))
			{
				if (_videoPlayerManager._leftmesh)
				{
					_videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, _leftmeshY + angle + 90, 0);
				}

				if (_videoPlayerManager._rightmesh)
				{
					_videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, _rightmeshY + angle + 90, 0);
				}

				if (_leftObj)
				{
					_leftObj.transform.localEulerAngles = new Vector3(0, _leftObjY + angle + 90, 0);
				}

				if (_rightObj)
				{
					_rightObj.transform.localEulerAngles = new Vector3(0, _rightObjY + angle + 90, 0);
				}
			}
			else
			{
				if (_videoPlayerManager._leftmesh)
				{
					_videoPlayerManager._leftmesh.transform.localEulerAngles = new Vector3(0, _leftmeshY + angle, 0);
				}

				if (_videoPlayerManager._rightmesh)
				{
					_videoPlayerManager._rightmesh.transform.localEulerAngles = new Vector3(0, _rightmeshY + angle, 0);
				}

				if (_leftObj)
				{
					_leftObj.transform.localEulerAngles = new Vector3(0, _leftObjY + angle, 0);
				}

				if (_rightObj)
				{
					_rightObj.transform.localEulerAngles = new Vector3(0, _rightObjY + angle, 0);
				}
			}
		}

		/// <summary>
		/// The settings and show buttons switch their ImageHover children so only one appears
		/// selected. Opening settings turns off canvas following and closing it turns it back on.
		/// </summary>
		private void InitClickEvent()
		{
			_closeSettingViewButton.onClick = () =>
			{
				_settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
				_mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
				_panoSettingView.SetActive(false);
			};

			_settingButton.onClick = () =>
			{
				_showButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
				_settingButton.transform.FindChild("ImageHover").gameObject.SetActive(true);
				Hide();
				decodeComponent.SetDecode(_videoPlayerManager.DecodeType);

				if (_playViewDataController.VideoParameter != null)
				{
					pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, _playViewDataController.VideoParameter.VideoModelType);
				} else
				{
					pattrenComponent.SetPattern(_videoPlayerManager.Video3dMode, VideoModelType.Mode_Sphere360);
				}

				_mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
				_panoSettingView.SetActive(true);
			};

			_refreshButton.onClick = () =>
			{
				OnRequestLiveInfo();
			};

			_backButton.onClick = () =>
			{
				Back(false);
			};

			_showButton.onClick = () =>
			{
				_showButton.transform.FindChild("ImageHover").gameObject.SetActive(true);
				_settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
				_panoSettingView.SetActive(false);
				Show();
			};

			// Losing gaze focus on the panel restarts the three-second auto-hide countdown in
			// Update.
			_parentPanel.lostFocus = () =>
			{
				currentTime = 0;
				isUpdate = true;
			};

			// percent is a 0 to 1 fraction of the duration: 0.25 of a 120000 duration seeks to
			// 30000. _isSeeking stops Update from moving the slider until SeekEnd clears it.
			_progressBar.ChangeProgress = (percent) =>
			{
				_isSeeking = true;
				VideoSeekTo((int)(percent * _videoPlayerManager.GetDuration()));
			};

			// The icon shows the action the next click will take: while playing it switches to
			// "playerbar_play" and pauses.
			_switchButton.onClick = () =>
			{
				if (_isPlaying)
				{
					_switchButton.SwitchImage("playerbar_play");
					_videoPlayerManager.Pause();
				}
				else
				{
					_switchButton.SwitchImage("playerbar_pause");
					_videoPlayerManager.Continue();
				}

				_isPlaying = !_isPlaying;
			};
		}

		public void UpdateVolume()
		{
			VolumePopView component = this.GetChildWight<VolumePopView>("AudioButton", _parentPanel.transform);
			if (component != null)
			{
				component.FreshImage();
			}
		}

		/// <summary>
		/// Shows the controls, then asks the player to move by 5; PlayBack passes -5.
		/// </summary>
		public void PlayForward()
		{
			Show();
			_videoPlayerManager.Seek(5);
		}

		public void ResetGyro()
		{
			_mainCanvas.transform.position = _canvasPosition;
			_mainCanvas.transform.eulerAngles = _canvasEuler;
		}

		public void CloseSettingView()
		{
			var follow = _mainCanvas.GetComponent<PanoFollow>();
			if (follow) follow.SetEnable(true);
			_panoSettingView.SetActive(false);
		}

		public void PlayBack()
		{
			Show();
			_videoPlayerManager.Seek(-5);
		}

		/// <summary>
		/// Does nothing until VideoStart has cleared locked. Otherwise it shows the panel and every
		/// item, marks curved UI items dirty so their shape is rebuilt, starts the auto-hide
		/// countdown, and turns canvas following off so the panel stays where it is while in use.
		/// </summary>
		public void Show()
		{
			if (locked)
			{
				return;
			}

			currentTime = 0;
			isUpdate = true;
			_allPanel.gameObject.SetActive(true);

			for (int i = 0; i < _parentPanel.items.Count; ++i)
			{
				_parentPanel.items[i].gameObject.SetActive(true);
				if (_parentPanel.items[i].GetComponent<CurvedUI.CurvedUIVertexEffect>())
					_parentPanel.items[i].GetComponent<CurvedUI.CurvedUIVertexEffect>().SetDirty();
			}

			_showButton.GetComponent<Image>().raycastTarget = false;

			_mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
			CenterCross.Instance.SetVisible(true);

			_settingButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
			_panoSettingView.SetActive(false);
		}

		/// <summary>
		/// Returns early while the gaze cursor is on the panel or one of its direct children, so
		/// the auto-hide cannot close controls the user is looking at. Otherwise it hides the panel
		/// and lets the show button take raycasts again so it can reopen it.
		/// </summary>
		private void Hide()
		{
			if (CenterCross.Instance.SelectedNode != null)
			{
				if (CenterCross.Instance.SelectedNode.parentNode == _parentPanel || CenterCross.Instance.SelectedNode == _parentPanel)
				{
					return;
				}
			}

			if (_mainCanvas && _mainCanvas.GetComponent<PanoFollow>())
			{
				_mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
			}

			_allPanel.gameObject.SetActive(false);

			for (int i = 0; i < _parentPanel.items.Count; ++i)
			{
				_parentPanel.items[i].gameObject.SetActive(false);
			}

			_showButton.GetComponent<Image>().raycastTarget = true;

			_showButton.transform.FindChild("ImageHover").gameObject.SetActive(false);
		}

		private void ResetProgress()
		{
			if (_progressBar.Slider)
			{
				_progressBar.Slider.value = 0;
			}
		}

		/// <summary>
		/// Found by name in Awake; Update copies its X and Z rotation onto three buttons every
		/// frame.
		/// </summary>
		GameObject mojingVrHead;

		void Update()
		{
			// Each button keeps its own Y rotation and takes the head's X and Z, so it tilts with
			// the head without turning.
			_showButton.transform.localEulerAngles = new Vector3(mojingVrHead.transform.localEulerAngles.x, _showButton.transform.localEulerAngles.y, mojingVrHead.transform.localEulerAngles.z);
			_backButton.transform.localEulerAngles = new Vector3(mojingVrHead.transform.localEulerAngles.x, _backButton.transform.localEulerAngles.y, mojingVrHead.transform.localEulerAngles.z);
			_settingButton.transform.localEulerAngles = new Vector3(mojingVrHead.transform.localEulerAngles.x, _settingButton.transform.localEulerAngles.y, mojingVrHead.transform.localEulerAngles.z);
			if (isUpdate)
			{
				if (_videoPlayerManager.IsPlaying())
				{
					currentTime += Time.deltaTime;

					// Counts only while the video is playing, so a paused video keeps its controls
					// on screen.
					if (currentTime > 3)
					{
						Hide();
						currentTime = 0;

						isUpdate = false;
					}
				}
			}

			if (_videoPlayerManager.IsLoaded())
			{
				if (_videoPlayerManager.IsPlaying())
				{
					// A position of -1 ends this Update early, which also skips the tip, loading
					// and HD test updates for that frame.
					if (_videoPlayerManager.GetCurrentPosition() == -1)
					{
						return;
					}

					int toSeek = _videoPlayerManager.GetCurrentPosition();
					_timeStringBuilder = new StringBuilder();

					_timeText.text = UtilsTools.FormatLongToTimeStr(toSeek);
					_timeStringBuilder.Append("/");
					_timeStringBuilder.Append(UtilsTools.FormatLongToTimeStr(_videoPlayerManager.GetDuration()));
					_totalTimeText.text = _timeStringBuilder.ToString();

					if (!_isSeeking)
					{
						// For example, 30000 of 120000 sets the slider to 0.25. It is skipped
						// during a seek so the dragged value is not overwritten.
						_progressBar.Slider.value = toSeek / (_videoPlayerManager.GetDuration() * 1.0f);
					}
				}
			}

			// Refreshes the loading text about once per m_interval (1 second) instead of every
			// frame.
			m_tTime -= Time.deltaTime;
			if (m_tTime <= 0)
			{
				m_tTime = m_interval;
				UpdateLoading();
			}
			if (m_TipsType == VideoTipsType.Loading)
			{ icon.localEulerAngles = new Vector3(icon.localEulerAngles.x, icon.localEulerAngles.y, icon.localEulerAngles.z+2); }

			UpdateTips();

			// The HD test timer advances only while not loading, not paused and past position 0.
			// After more than 30 seconds it records the result, sends a whitelist report and
			// disarms itself, so it fires once per VideoStart.
			if (isUpdate4K&&!isLoading&&!_videoPlayerManager.IsPauseState&&_videoPlayerManager.GetCurrentPosition()>0)
			{
				time4K += Time.deltaTime;
				if (time4K > totalTime4K)
				{
					time4K = 0;

					Services.PublicService.UpdateHDTestResult();
					Dictionary<string, string> report = new Dictionary<string, string>();
					report["etype"] = "whitelist";
					report["tpos"] = "0";
					Services.PublicService.ReportMsg(report);
					DebugHelper.Log("Services.PublicService.UpdateHDTestResult()");

					isUpdate4K = false;
				}
			}
		}

		/// <summary>
		/// Yaw in degrees added to the meshes by JudgeModeType; StartPlay sets it per source and
		/// PreBack resets it to 0.
		/// </summary>
		private Int32 angle = 0;

		private void VideoSeekTo(int seek)
		{
			_videoPlayerManager.SetSeekPos(seek);
		}

		/// <summary>
		/// Set by Back and ChangeCallback after they run PreBack, so the following OnClose does not
		/// run it again; OnClose clears it.
		/// </summary>
		private bool isBack;

		public void Back(bool isEnd)
		{
			isBack = true;
			PreBack(isEnd);
			App.UIMgr.CloseView();
			App.Notifier.SendNotification("InputJoystickConnect");
		}

		/// <summary>
		/// Does nothing while an object named ConfirmationView exists. It undoes what OnOpen and
		/// playback changed: it locks 4K, destroys the meshes, quits the player, restores the
		/// canvas pose, brightness, skin, particles and quit button, and puts back the reset
		/// object's normal target Y.
		/// </summary>
		private void PreBack(bool isEnd)
		{
			if (GameObject.Find("ConfirmationView"))
				return;
			Singleton<PlayViewDataController>.Instance.IsLock4K = true;
			_mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
			_panoSettingView.SetActive(false);
			CheckIsDestroy();
			App.SkinMgr.gameObject.SetActive(true);
			_backButton.fillImage.fillAmount = 0;

			if (CenterCross.Instance.SelectedNode)
				CenterCross.Instance.SelectedNode.isSelected = false;
			ResetProgress();
			_isPlaying = true;
			_isSeeking = false;
			_switchButton.SwitchImage("playerbar_pause");
			_videoPlayerManager.Quit(isEnd);
			definition.GetComponent<DefinitionComponent>().ResetData();

			_buttonPanel.gameObject.SetActive(false);
			// DestroyImmediate removes the follow component now rather than at frame end, so the
			// GetComponent check in the Hide call below already finds nothing and the next OnOpen
			// adds a fresh one.
			UnityEngine.Object.DestroyImmediate(_mainCanvas.GetComponent<PanoFollow>());
			_mainCanvas.transform.position = _canvasPosition;
			_mainCanvas.transform.eulerAngles = _canvasEuler;
			Hide();
			DebugHelper.Log("_settingDataController.CurrentBrightness = " + _settingDataController.CurrentBrightness);
			_settingDataController.SetBrightness(_settingDataController.CurrentBrightness);
			if (_quitButton != null) {
				_quitButton.SetActive (true);
			}
			_resetObject.GetComponent<ResetFollow>().SetTargetDefaultPositionY(-8.6f);
			_particlesObject.SetActive(true);
			angle = 0;
			_progressBar.CanSeek = false;
			CenterCross.Instance.SetVisible(true);
			time4K = 0;
		}

		/// <summary>
		/// Closing through a system key calls OnClose without Back, so PreBack runs here in that
		/// case. The network subscription added in OnOpen is always removed.
		/// </summary>
		public override void OnClose()
		{
			//系统键确认的按钮，会直接调用onclose，会任然处于活跃状态，这样再次打开的时候会继续上次的节点
			if (!isBack)
			{
				PreBack(false);
			}

			isBack = false;
			AndroidCallback.Instance.NetworkCallback -= NetworkCallback;
			base.OnClose();
		}

		/// <summary>
		/// Stops the auto-hide countdown; the controller's StateCallback and StartSeek use it to
		/// keep the panel open.
		/// </summary>
		public void ResetState()
		{
			currentTime = 0;
			isUpdate = false;
		}

		/// <summary>
		/// Only applies to online playback. Losing all networks pauses and shows a popup with
		/// canvas following turned off; closing the popup turns following back on unless the
		/// control panel is visible. Any network other than Wi-Fi shows the NoWifi tip and pauses.
		/// </summary>
		private void NetworkCallback(NetworkType obj)
		{
			//非在线视频直接返回
			if (_videoPlayerManager.CurVideoType != OLVideoPlayerManager.VIDEO_TYPE.PlayOLVideo)
				return;
			// Converts the value back into NetworkType by way of its underlying value.
			NetworkType type = (NetworkType)System.Enum.ToObject(typeof(NetworkType), obj);
			ViewInfo viewInfo = null;
			if (type == NetworkType.None)
			{
				OnPause();
				viewInfo = App.UIMgr.OpenPopup("OnlineDespDetailPopView");
				OnlineDespDetailPopView noNetView = viewInfo.viewPanel.GetComponent<OnlineDespDetailPopView>();
				noNetView.Init();
				if (_mainCanvas)
				{
					_mainCanvas.GetComponent<PanoFollow>().SetEnable(false);
				}
				noNetView.SetParameters(null,
						"当前无可用网络，请检查你的网络设置!", (p) =>
						{
							if (_mainCanvas && !_allPanel.gameObject.activeSelf)
							{
								_mainCanvas.GetComponent<PanoFollow>().SetEnable(true);
							}

						}, true);
			}
			else
			{
				if (m_TipsType == VideoTipsType.NoNetwork)
				{
					ShowTips(VideoTipsType.None);
				}
				if (type != NetworkType.Wifi)
				{
					ShowTips(VideoTipsType.NoWifi);
					OnPause();
				}
			}

			if (type == NetworkType.Wifi && viewInfo != null)
			{
				App.UIMgr.ClosePopup();
				viewInfo = null;
			}
		}

		private void ChangeCallback()
		{
			isBack = true;
			PreBack(false);
		}

		/// <summary>
		/// Caches each mesh's current texture before destroying it, so the meshes built next by
		/// JudgeModeType or CreateCube keep showing the same video texture.
		/// </summary>
		private void CheckIsDestroy()
		{
			if (_videoPlayerManager._leftmesh)
				_leftTexture = _videoPlayerManager._leftmesh.GetComponent<MeshRenderer>().material.mainTexture;
			if (_videoPlayerManager._rightmesh)
				_rightTexture = _videoPlayerManager._rightmesh.GetComponent<MeshRenderer>().material.mainTexture;
			if (_videoPlayerManager._leftmesh)
			{
				UnityEngine.Object.Destroy(_videoPlayerManager._leftmesh);
			}
			if (_videoPlayerManager._rightmesh)
			{
				UnityEngine.Object.Destroy(_videoPlayerManager._rightmesh);
			}
			if (_rightObj)
			{
				UnityEngine.Object.Destroy(_rightObj);
			}
			if (_leftObj)
			{
				UnityEngine.Object.Destroy(_leftObj);
			}
		}

		/// <summary>
		/// Builds a sphere or partial sphere spanning realAngle degrees and parents it under the
		/// scene object with dir degrees of X rotation. It uses a new "video/clip" material with
		/// either the given texture or Unity's black texture. The negative Y in the 0.009 scale
		/// mirrors the mesh vertically.
		/// </summary>
		private UnityEngine.GameObject CreateSphere(float realAngle, bool isBlack = false, int dir = 0, Texture tex =null)
		{
			var go = new GameObject();
			var mesh = go.AddComponent<SphereMeshCreater>();

			mesh.angle = realAngle;
			mesh.widthSize = 40;

			mesh.CreateMesh();
			go.transform.parent = _sceneObject.transform;
			go.transform.localEulerAngles = new Vector3(dir, 0, 0);
			var mat = new Material(Shader.Find("video/clip"));
			if (isBlack)
			{
				mat.mainTexture = (Texture2D.blackTexture);
			}
			else
			{
				mat.mainTexture = tex;
			}

			go.GetComponent<MeshRenderer>().material = mat;
			go.transform.localScale = new Vector3(0.009f, -0.009f, 0.009f);
			return go;
		}

		/// <summary>
		/// Builds a cube whose faces take their UVs from CustomUVS. The points place the six faces
		/// on a 3 by 2 grid of cells (columns 0 to 2, rows 0 to 1), and the material uses the
		/// cached left texture.
		/// </summary>
		private UnityEngine.GameObject CreateCube()
		{
			var go = new GameObject();
			var mesh = go.AddComponent<MeshRenderer>();
			var meshFilter = go.AddComponent<MeshFilter>();
			var uv = go.AddComponent<CustomUVS>();
			//按照3*2的方式排序 不按照 右左上下前后的顺序
			uv.topPoint = new Vector2(2f, 1f);
			uv.bottomPoint = new Vector2(0f, 0f);
			uv.leftPoint = new Vector2(1f, 1f);
			uv.rightPoint = new Vector2(0f, 1f);
			uv.frontPoint = new Vector2(1f, 0f);
			uv.backPoint = new Vector2(2, 0f);
			go.transform.parent = _sceneObject.transform;
			var mat = new Material(Shader.Find("Custom/Sphere"));

			mat.mainTexture = _leftTexture;

			go.GetComponent<MeshRenderer>().material = mat;
			go.transform.localScale = new Vector3(1, 1, 1);
			return go;
		}

		/// <summary>
		/// Shows the controls and stops the auto-hide while the player repeats the seek; StopSeek
		/// restarts the countdown.
		/// </summary>
		public void StartSeek(bool forward)
		{
			Show();
			ResetState();
			_videoPlayerManager.StartSeekRepick(forward);
		}

		public void StopSeek()
		{
			currentTime = 0;
			isUpdate = true;
			_videoPlayerManager.StopSeekRepick();
		}

		object[] tempObj;
		/// <summary>
		/// The arguments are kept in tempObj so the confirmation callback can reopen the player
		/// with them. Without HD ability, the user must confirm first, and canvas following on a
		/// parent is turned off while this view is inactive so the dialog stays put.
		/// </summary>
		public void Show4k(object[] obj){
			tempObj = obj;
			//相比开启了会造成播放卡顿的再次确认
			if (!Services.PublicService.GetHDAbility())
			{
				if (!transform.gameObject.activeSelf)
				{
					transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(false);
				}
				App.UIMgr.ShowConfirmationOkCancel("提示", "你当前的手机播放高清视频可能会导致黑屏或卡顿，是否强制开启高清播放能力!!", false, BasePopupView.PopupView_Type.OK_CANCEL, "确认", "取消", ConfirmHandleCallBack);
			}
			else
			{
				App.Notifier.SendNotification("OpenPanoramaVideoPlayView", tempObj);
			}
		}

		/// <summary>
		/// Puts back parent following if Show4k turned it off. OK unlocks 4K and opens the player
		/// with the stored arguments; any other button leaves through Back.
		/// </summary>
		private void ConfirmHandleCallBack(BasePopupView.CALLBACK_BUTTON type, object obj)
		{
			if (!transform.gameObject.activeSelf)
			{
				transform.GetComponentsInParent<PanoFollow>(true)[0].SetEnable(true);
			}
			if (type == BasePopupView.CALLBACK_BUTTON.OK)
			{
				Singleton<PlayViewDataController>.Instance.IsLock4K = false;
				App.Notifier.SendNotification("OpenPanoramaVideoPlayView", tempObj);
			}
			else
			{
				Back(false);
			}
		}

	}
}
