using UnityEngine;
using System;
using System.Collections.Generic;

namespace AlvoMex{
	/// <summary>
	/// Prefixes every message with a fixed tag before passing it to Unity's Debug log at the
	/// matching level; message must not be null, since ToString is called on it.
	/// </summary>
	public class BFPlayerCommon
	{
		const string Log_State="AlvoMex >>> ";
		public static void LogError(object message)
		{
			Debug.LogError (Log_State+message.ToString ());
		}
		
		public static void LogWarning(object message)
		{
			Debug.LogWarning (Log_State+message.ToString ());
		}
		
		public static void Log(object message)
		{
			Debug.Log (Log_State+message.ToString ());
		}
	}

	public class BFPlayerManager : MonoBehaviour
	{
		/// <summary>
		/// 视频图像缓存
		/// </summary>
		public static Texture2D VideoTextureDump;
		/// <summary>
		/// 播放器控制对象
		/// </summary>
		private GameObject _BfPlayerManagerObj;
		
		/// <summary>
		/// Play reads these callbacks and copies them onto the controller, so a handler assigned
		/// after Play only takes effect at the next Play. Errors and seek completion go through
		/// wrapper methods instead, so later changes to those two handlers are seen.
		/// </summary>
		public Action<int, System.Object> OnInfoCallBack {
			get;
			set;
		}
		public Action<int> OnErrorCallback {
			get;
			set;
		}
		
		public Action OnEndCallBack {
			get;
			set;
		}
		
		public Action OnReadyCallBack {
			get;
			set;
		}
		
		public Action OnSeekComplateCallBack {
			get;
			set;
		}

		/// <summary>
		/// Holds the controller chosen by the last Play and is null before the first Play. The
		/// query and control methods below check it first and return false, 0 or null, or just log,
		/// when it is null.
		/// </summary>
		IBPlayer BFPlayerController {
			get;
			set;
		}
		public Action OnVideoFirstFrameReadyCallBack {
			get;
			set;
		}
		/*--------After add Subtitle---------*/
		
		public Action OnSubtitleCallBack {
			get;
			set;
		}
		
		public Action<string> OnUpdateSubtitleTextCallBack {
			get;
			set;
		}

		/*--------After add Subtitle---------*/
		private BFPlayerType _CurrentPlayerType;
		
		private string _CurrentMoviePath;
		private int _CurrentMovieStartTime;
		private bool _IsCurrentMovieAutoStart;

		#region Operate
		/// <summary>
		/// Pending relative seek: _OperateStartTime is the real time of the last Seek call (0 means
		/// nothing is pending), _OperateProgress is the summed offset, and _CurrentSeekPosition is
		/// the base position captured at the first call.
		/// </summary>
		private float _OperateStartTime=0f;
		private float _OperateProgress=0f;
		private int? _CurrentSeekPosition=null;
		#endregion

		/// <summary>
		/// Set only when P2PStartPlay returns a non-negative result; Play resets it first and
		/// UnLoad clears it.
		/// </summary>
		private bool _IsStartP2P=false;

		/// <summary>
		/// Holds one controller per player type, created on first use and reused by later Play
		/// calls of the same type, so switching types leaves the others cached but inactive.
		/// </summary>
		Dictionary<BFPlayerType,IBPlayer> _Players=new Dictionary<BFPlayerType, IBPlayer>();
		
		
		private static BFPlayerManager _Instance;
		
		/// <summary>
		/// Reuses a manager already in the scene, otherwise creates a root GameObject. Both paths
		/// set _BfPlayerManagerObj, which CreateControllerObject needs as the parent.
		/// </summary>
		public static BFPlayerManager Instance {
			get{
				if (_Instance == null) {
					_Instance = (BFPlayerManager)FindObjectOfType (typeof(BFPlayerManager));
					if (_Instance == null) {
						
						var go = new GameObject ("BFPlayerManager");
						go.transform.parent = null;
						go.transform.localPosition = Vector3.zero;
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = Vector3.one;
						_Instance = go.AddComponent<BFPlayerManager> ();
						_Instance._BfPlayerManagerObj = go;
					} else {
						_Instance._BfPlayerManagerObj = _Instance.gameObject;
					}
				}
				return _Instance;
			}
		}
		
		public void Play( BFPlayerType playerType, string path, int startTime =0 ,int roundid=0 ,bool rootDict=true,bool isAutoStart=true )
		{
			// Halts and deactivates the previous controller before another starts; it stays cached
			// in _Players for reuse.
			if (this.BFPlayerController != null) {
				this.Stop ();
				this.BFPlayerController.gameObject.SetActive (false);
				this.BFPlayerController = null;
			}


			if (startTime < 0) {
				startTime = 0;
			}
			
			this._CurrentPlayerType = playerType;
			
			this._CurrentMoviePath = path;
			this._CurrentMovieStartTime = startTime;
			this._IsCurrentMovieAutoStart = isAutoStart;
			
			if (_Players.ContainsKey (playerType)) {
				this.BFPlayerController=_Players[playerType];
			}

			// With no cached controller, adds the matching component to a fresh child object and
			// caches it. The switch has no default, so only the three listed types get a
			// controller.
			if (this.BFPlayerController == null) {	
				var controlObject = this.CreateControllerObject ();

				switch (playerType) {
				case BFPlayerType.GPU_PLAYER:
					this.BFPlayerController = controlObject.AddComponent<BFGPUPlayer>();
					break;
				case BFPlayerType.GPU_PLUS_PLAYER:
					this.BFPlayerController = controlObject.AddComponent<BFGPUPlusPlayer>();
					break;
				case BFPlayerType.CPU_PLAYER:
					this.BFPlayerController = controlObject.AddComponent<BFCPUPlayer>();
					break;
				}
				_Players[playerType]=this.BFPlayerController;
			}
			this.BFPlayerController.SetRoundId(roundid);
			this.BFPlayerController.gameObject.SetActive (true);
			
			this.BFPlayerController.OnInfoCallBack = this.OnInfoCallBack;
			this.BFPlayerController.OnErrorCallback = this.OnError;
			this.BFPlayerController.OnEndCallBack = this.OnEndCallBack;
			this.BFPlayerController.OnReadyCallBack = this.OnReadyCallBack;
			this.BFPlayerController.OnSeekComplateCallBack = OnSeekComplateCallBackFunc;
			this.BFPlayerController.OnVideoFirstFrameReadyCallBack = this.OnVideoFirstFrameReadyCallBack;
			/*--------After add Subtitle---------*/
			this.BFPlayerController.OnSubtitleCallBack = this.OnSubtitleCallBack;
			this.BFPlayerController.OnUpdateSubtitleTextCallBack = this.OnUpdateSubtitleTextCallBack;
			/*--------After add Subtitle---------*/
			
			BFPlayerCommon.Log ("playerType " + playerType.ToString () + " path " + path + " startTime " + startTime);
			_IsStartP2P = false;
			if (path.StartsWith ("qstp://")) {
				BFPlayerCommon.Log ("P2PInit");
				IP2PServices.Instance.P2PInit ();
				int result = IP2PServices.Instance.P2PStartPlay (path);
				if (result >= 0) {
					_IsStartP2P = true;
				} else {
					Debug.Log ("p2p Error " + result);
				}
				if (_IsStartP2P) {
					this.BFPlayerController.Play ("qstp://", startTime, true, isAutoStart);
				}
			} else if (path.StartsWith ("http://")) {
				this.BFPlayerController.Play (path, startTime, true, isAutoStart);
			} else {
				this.BFPlayerController.Play (path, startTime, rootDict, isAutoStart);
			}
		}

		/// <summary>
		/// 创建控制器对象
		/// </summary>
		/// <returns>The controller object.</returns>
		GameObject CreateControllerObject ()
		{           

			var go = new GameObject ("BFPlayerController");
			// _BfPlayerManagerObj is assigned only in the Instance getter, so the manager must be
			// reached through Instance before Play creates a controller.
			go.transform.parent = _BfPlayerManagerObj.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			return go;
		}

		/// <summary>
		/// Handed to the controller so that OnErrorCallback is looked up when the error fires; with
		/// a null handler the code is dropped.
		/// </summary>
		void OnError (int code)
		{
			if (this.OnErrorCallback != null) {
				this.OnErrorCallback (code);
			}
		}

		public bool HasPlaying{
			get{
				if (this.BFPlayerController == null) {
					return false;
				}
				return this.BFPlayerController.HasPlaying;
			}
		}

		
		/// <summary>
		/// 暂停
		/// </summary>
		public void Pause ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("Pause  On None BFPlayerController");
				return;
			}
			BFPlayerCommon.Log ("Pause");
			this.BFPlayerController.Pause ();
		}
		
		/// <summary>
		/// 继续
		/// </summary>
		public void Resume ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("Resume  On None BFPlayerController");
				return;
			}
			this.BFPlayerController.Resume ();
			BFPlayerCommon.Log ("Resume");
		}
		
		/// <summary>
		/// 停止
		/// </summary>
		public void Stop ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("Stop  On None BFPlayerController");
				return;
			}
			// Clears the pending relative seek so that Update does not commit a seek onto the
			// stopped player.
			_OperateStartTime=0;
			_OperateProgress=0;
			_CurrentSeekPosition=null;
			this.BFPlayerController.Stop ();
			BFPlayerCommon.Log ("Stop");
		}
		
		/// <summary>
		/// 卸载播放器数据
		/// </summary>
		public void UnLoad ()
		{
			// Releases the shared frame texture and blanks the active screen. It then stops and
			// uninitialises the P2P service whether or not a P2P session was started.
			if(VideoTextureDump!=null){
				GameObject.Destroy(VideoTextureDump);
				VideoTextureDump=null;
			}
			if(BFScreenManager.CurrentScreen!=null)
				BFScreenManager.CurrentScreen.SetTexture(Texture2D.blackTexture);

			BFPlayerCommon.Log ("P2PUnInit");
			IP2PServices.Instance.P2PStopPlay ();
			IP2PServices.Instance.P2PUnInit ();
			BFPlayerCommon.Log ("UnLoad");
			_IsStartP2P = false;
		}
		
		/// <summary>
		/// 是否正在播放
		/// </summary>
		/// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
		public bool IsPlaying ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("IsPlaying  On None BFPlayerController");
				return false;
			}
			return this.BFPlayerController.IsPlaying;
		}
		
		/// <summary>
		/// 是否播放器已经初始化完成
		/// </summary>
		/// <returns><c>true</c>, if loaded was ised, <c>false</c> otherwise.</returns>
		public bool IsLoaded ()
		{
			return this.BFPlayerController != null;
		}
		
		/// <summary>
		/// 获取视频的总时长
		/// </summary>
		/// <returns>The duration.</returns>
		public int GetDuration ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("GetDuration  On None BFPlayerController");
				return 0;
			}
			return this.BFPlayerController.GetDuration ();
		}
		
		/// <summary>
		/// 获取当前播放位置
		/// </summary>
		/// <returns>The seek position.</returns>
		public int GetSeekPosition ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("GetSeekPosition  On None BFPlayerController");
				return 0;
			}
			// While a relative seek is pending, reports the controller's position plus the
			// accumulated offset, so callers see the target before it is committed; for example,
			// 30000 plus an offset of 4.5 gives 34500.
			if(this._OperateStartTime!=0){
				int lastseek=this.BFPlayerController.GetSeekPosition();
				lastseek+=(int)(_OperateProgress*1000);
				return lastseek;
			}
			return this.BFPlayerController.GetSeekPosition ();
		}
		
		/// <summary>
		/// Seek the specified iSeek.
		/// 跳播
		/// </summary>
		/// <param name="iSeek">I seek.</param>
		public void SeekTo (int iSeek)
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("Seek  On None BFPlayerController");
				return;
			}
			// When the player is paused, resumes it so the seek can run, and sets a flag so
			// OnSeekComplateCallBackFunc pauses it again once the controller reports completion.
			if (this.BFPlayerController.CurrentState == IBPlayer.MEDIAPLAYER_STATE.PAUSED) {
				_SeeekOnPause = true;
				this.BFPlayerController.Resume ();
			}
			// An absolute seek discards any pending relative seek.
			_CurrentSeekPosition=null;
			_OperateStartTime=0;
			_OperateProgress=0;
			// Clamps the target to [0, duration]: with duration 120000, 150000 becomes 120000 and
			// -5 becomes 0. When the duration is 0, every target becomes 0.
			int duration = this.GetDuration ();
			if (iSeek > duration) {
				iSeek = duration;
			}
			if (iSeek <= 0) {
				iSeek = 0;
			}
			BFPlayerCommon.Log ("SeekTo:" + iSeek);
			this.BFPlayerController.Seek (iSeek);
		}
		
		/// <summary>
		/// Seeks relative to the current position by iSeek, scaled by 1000 before it is added. With
		/// isUpdateNow the seek happens at once; otherwise offsets accumulate until Update commits
		/// them, two seconds after the last call.
		/// </summary>
		public void Seek (float iSeek, bool isUpdateNow=false)
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("Seek  On None BFPlayerController");
				return;
			}
			if (this.BFPlayerController.CurrentState == IBPlayer.MEDIAPLAYER_STATE.PAUSED) {
				_SeeekOnPause = true;
				this.BFPlayerController.Resume ();
			}
			if (isUpdateNow) {
				int progress=this.GetSeekPosition();
				
				// A captured base position takes precedence, so the commit from Update starts from
				// the position taken at the first Seek call rather than from the moved playhead.
				if(_CurrentSeekPosition!=null){
					progress=_CurrentSeekPosition.Value;
				}
				
				int duration= this.GetDuration ();
				// Example: a base of 30000 and an iSeek of 5.5 give 35500, which is then clamped
				// to [0, duration].
				progress+=(int)(iSeek*1000);
				
				if(progress>duration){
					progress=duration;
				}
				if(progress<=0){
					progress=0;
				}
				_CurrentSeekPosition=null;
				_OperateStartTime=0;
				_OperateProgress=0;
				BFPlayerCommon.Log ("Seek:" + progress);
				this.BFPlayerController.Seek (progress);

			}
			 else {
				// Captures the base only on the first call of a burst; later calls just add to
				// _OperateProgress and restart the two-second timer.
				if (_CurrentSeekPosition == null) {
					_CurrentSeekPosition = this.GetSeekPosition ();
				}
				this._OperateStartTime = Time.realtimeSinceStartup;
				this._OperateProgress += iSeek;
				int progress = _CurrentSeekPosition.Value;
				progress += (int)(_OperateProgress * 1000);
				int duration = this.GetDuration ();
				// Clamps the accumulated offset so base plus offset stays within the movie: a base
				// of 3000 and an offset of -5 give -2000, so the offset becomes -3 and the target
				// becomes 0.
				if (progress > duration) {
					_OperateProgress = (duration - _CurrentSeekPosition.Value)/1000;
				}
				if (progress <= 0) {
					_OperateProgress = -_CurrentSeekPosition.Value/1000;
				}
			}
		}

		/// <summary>
		/// Commits a pending relative seek once Time.realtimeSinceStartup is more than two seconds
		/// past the last Seek call; because real time is used, Time.timeScale does not stretch the
		/// wait.
		/// </summary>
		void Update(){
			if(this._OperateStartTime!=0){
				if(Time.realtimeSinceStartup-this._OperateStartTime>(2)){
					Seek(_OperateProgress,true);
					_CurrentSeekPosition=null;
					_OperateStartTime=0;
					_OperateProgress=0;
				}
				
			}
		}
		
		/// <summary>
		/// Serves as the controller's seek-complete callback: it forwards to the user's handler,
		/// then pauses again if the seek started from a paused state.
		/// </summary>
		private void OnSeekComplateCallBackFunc ()
		{
			if (this.OnSeekComplateCallBack != null) {
				this.OnSeekComplateCallBack ();
			}
			if(_SeeekOnPause){
				_SeeekOnPause=false;
				this.BFPlayerController.Pause();
			}
		}

		/// <summary>
		/// Set by SeekTo and Seek when they resume a paused player; cleared once the seek
		/// completes.
		/// </summary>
		private bool _SeeekOnPause=false;
		/*--------After add Subtitle---------*/
		/// <summary>
		///      Init subtitle 
		/// </summary>
		public virtual void InitSubTitle ()
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("InitSubTitle  On None BFPlayerController");
				return;
			}
			this.BFPlayerController.InitSubTitle ();
		}
		
		/// <summary>
		/// Sets the sub title index.
		/// </summary>
		/// <param name="index">Index.</param>
		public virtual void SetSubTitleIndex (int index)
		{
			if (this.BFPlayerController == null) {
				BFPlayerCommon.Log ("SetSubTitleIndex  On None BFPlayerController");
				return;
			}
			this.BFPlayerController.SetSubTitleIndex (index);
		}
		/*--------After add Subtitle---------*/

		
		/// <summary>
		/// 获取视频分辨率
		/// </summary>
		/// <returns>int[] 数组是该视频的所有分辨率</returns>
		public int[] GetSliceQualitys ()
		{
			// Returns null rather than an empty array when no controller exists.
			if (this.BFPlayerController == null) {
				return null;
			}
			return this.BFPlayerController.GetSliceQualitys ();
		}
		
		/// <summary>
		/// 设置视频分辨率
		/// </summary>
		/// <param name="quality">Quality in GetSliceQualitys.</param>
		public void SetSliceQuality (int quality)
		{
			// Does nothing, without logging, when no controller exists.
			if (this.BFPlayerController != null) {
				this.BFPlayerController.SetSliceQuality (quality);
			}
		}
		
		/// <summary>
		/// 获取当前播放对象
		/// </summary>
		/// <returns>My current player.</returns>
		public IBPlayer GetCurPlayer()
		{
			return this.BFPlayerController;
		}

	}



}
