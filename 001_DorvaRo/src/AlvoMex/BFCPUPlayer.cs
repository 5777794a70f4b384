/*
 * Drives an Android Java video player from Unity and routes its decoded frames into a Unity
 * texture. Play tears down any previous player, creates a new Java player with a listener, and
 * loads the path, copying it out of StreamingAssets first when asked. When the listener reports
 * readiness, OnReady runs Call_Play, which reads the video size and starts RealStartPlay. That
 * coroutine builds an ARGB32 texture, gets a surface for it from a native plugin and hands the
 * surface to the Java player through JNI. A per-frame coroutine then signals the native plugin,
 * and a delayed coroutine puts the texture on the current screen.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

namespace AlvoMex
{
    public class BFCPUPlayer : IBPlayer
    {		
        /// <summary>
        /// Java player object, or null when no player exists. Call_Destroy sets it to null, which
        /// ends CallPluginAtEndOfFrames and makes the guarded Call_ methods return early.
        /// </summary>
        protected AndroidJavaObject StormPlayer { get; set; }

        /// <summary>
        /// True once RealStartPlay has created the texture for the current player. Play resets it,
        /// and Call_Destroy sends plugin event 102 only when it is set.
        /// </summary>
        protected bool _IsInitTexture = false;

        /// <summary>
        /// Turns on the left-eye flag in the Java check utility, then creates a surfaceless Java
        /// player with factory type 2 and attaches a listener that forwards the player's callbacks
        /// to this component. The subclasses replace CreatePlayer and pass other types.
        /// </summary>
        private void Call_Create()
        {            
            AndroidJavaClass classplaycheck = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            classplaycheck.CallStatic("setSupportLeftEye", true);

            BraneTroListener listener = new BraneTroListener(this);
            AndroidJavaClass createPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory");
            StormPlayer = createPlayer.CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 2);

            BFPlayerCommon.Log("BFCPUPlayer");

            StormPlayer.Call("setListener", listener);
            BFPlayerCommon.Log("setListener");            
        }

        private void Call_Destroy()
        {
            if (StormPlayer == null)
                return;

            BFPlayerCommon.Log("DestoryPlayer");

            if (_IsInitTexture)
            {
                GL.IssuePluginEvent(102);
                BFPlayerCommon.Log("GL.IssuePluginEvent(102)");
            }
            StormPlayer.Call("release");
            // Clearing the reference stops the end-of-frame loop and makes later guarded calls
            // return early.
            StormPlayer = null;
        }

        private void Call_Load(string path, int startTime)
        {
            // setVideoPath reports whether the Java player accepts the path; on false the state
            // goes straight to ERROR with ErrorCode 0.
            bool bSucc = StormPlayer.Call<bool>("setVideoPath", path, startTime);
            BFPlayerCommon.Log("can play? " + bSucc);
            if (!bSucc)
            {
                ErrorCode = 0;
                CurrentState = MEDIAPLAYER_STATE.ERROR;
            }
        }

        /// <summary>
        /// Runs from OnReady, when the Java player can report the video size; the size must be
        /// known before RealStartPlay builds a texture of that size. Event 100 is sent first.
        /// </summary>
        private void Call_Play()
        {
            GL.IssuePluginEvent(100);
            TextureWidth = GetVideoWidth();
            TextureHeight = GetVideoHeight();
            BFPlayerCommon.Log(" TextureWidth " + TextureWidth + " TextureHeight " + TextureHeight);
            StartCoroutine("RealStartPlay");
        }

        protected virtual IEnumerator RealStartPlay()
        {
            BFPlayerCommon.Log(" Real Start Play");
            if (!_IsInitTexture)
            {
                _IsInitTexture = true;
                // The texture now on screen is kept in VideoTextureDump instead of being
                // destroyed, so the screen still has it until OnFirstFrameUpdate swaps in the new
                // one and destroys the dump. Any older dump is destroyed first.
                if (BFPlayerManager.VideoTextureDump != null)
                {
                    Destroy(BFPlayerManager.VideoTextureDump);
                    BFPlayerManager.VideoTextureDump = null;
                }
                BFPlayerManager.VideoTextureDump = _VideoTexture;

                _VideoTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.ARGB32, false);
                // Apply uploads the texture, so GetNativeTexturePtr returns a GPU handle the
                // native plugin can wrap.
                _VideoTexture.Apply();
            }
            System.IntPtr androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);

            // A zero result means no surface yet: asked again every frame until one comes.
            while (androidSurface == System.IntPtr.Zero)
            {
                yield return 0;
                androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            }
            // The surface comes back as a raw JNI reference, so setSurface is looked up by its
            // signature and called with a jvalue instead of through AndroidJavaObject.Call.
            System.IntPtr setSurfaceMethodId = AndroidJNI.GetMethodID(StormPlayer.GetRawClass(), "setSurface", "(Landroid/view/Surface;)V");
            jvalue[] parms = new jvalue[1];
            parms[0] = new jvalue();
            parms[0].l = androidSurface;
            BFPlayerCommon.Log("setSurface");
            AndroidJNI.CallVoidMethod(StormPlayer.GetRawObject(),setSurfaceMethodId, parms);
            BFPlayerCommon.Log("init succeed");
            // After binding, event 104 is sent and the per-frame loop and the first-frame check
            // start. Playback resumes only when auto-start is on and the state is not PAUSED, so a
            // Pause made while waiting for a surface still holds.
            GL.IssuePluginEvent(104);
            StartCoroutine("CallPluginAtEndOfFrames");
            StartCoroutine("OnFirstFrameUpdate");
            if (IsAutoStart && CurrentState != MEDIAPLAYER_STATE.PAUSED)
                Resume();
        }

        /// <summary>
        /// Stops the end-of-frame loop and subtitle polling before the base Stop and the Java stop.
        /// It does not release the player; Stop does that next through DestoryPlayer.
        /// </summary>
        private void Call_Stop()
        {
            if (StormPlayer == null)
                return;
            
            StopCoroutine("CallPluginAtEndOfFrames");
            CancelInvoke("UpdateSubTitle");
            base.Stop();
            StormPlayer.Call("stop");
        }

        private void Call_Pause()
        {
            if (StormPlayer == null)
                return;
            StormPlayer.Call("pause");
        }

        private void Call_Resume()
        {
            if (StormPlayer == null)
                return;
            StormPlayer.Call("start");
        }

        private void Call_Seek(int iSeek)
        {
            if (StormPlayer == null)
                return;
            StormPlayer.Call("seekTo", iSeek);
        }

        /// <summary>
        /// Sends event 101 after each rendered frame while a player exists, skipping any frame
        /// where a dimension is 0. The loop ends at the first check after Call_Destroy nulls
        /// StormPlayer.
        /// </summary>
        private IEnumerator CallPluginAtEndOfFrames()
        {
            while (StormPlayer != null)
            {                
                yield return new WaitForEndOfFrame();
                
                if (TextureWidth != 0 && TextureHeight != 0)
                    GL.IssuePluginEvent(101);
            } 
        }       

        protected int GetVideoHeight()
        {
            return Call_GetHeight();
        }

        protected int GetVideoWidth()
        {
            return Call_GetWidth();
        }

        /// <summary>
        /// Returns 0 when no player exists; otherwise returns the Java player's value unchanged, as
        /// Call_GetDuration also does.
        /// </summary>
        private int Call_GetSeekPosition()
        {
            if (StormPlayer == null)
                return 0;
            int pos= StormPlayer.Call<int>("getCurrentPosition");
            return pos;
        }

        private int Call_GetDuration()
        {
            if (StormPlayer == null)
                return 0;
            int dur = StormPlayer.Call<int>("getDuration");
            return dur;
        }

        /// <summary>
        /// Width and height come from the Java player and are 0 when there is none.
        /// CallPluginAtEndOfFrames treats a 0 dimension as a frame not to signal.
        /// </summary>
        private int Call_GetWidth()
        {
            if (StormPlayer == null)
                return 0;
            BFPlayerCommon.Log("GetVideoWidth" + StormPlayer.Call<int>("getVideoWidth"));
            return StormPlayer.Call<int>("getVideoWidth");
        }

        private int Call_GetHeight()
        {
            if (StormPlayer == null)
                return 0;
            BFPlayerCommon.Log("GetVideoHeight" + StormPlayer.Call<int>("getVideoHeight"));
            return StormPlayer.Call<int>("getVideoHeight");
        }

        /// <summary>
        /// Parses subtitle info from _InfoParam and registers the subtitle plugin for MoviePath.
        /// Play sets MoviePath, so this call belongs after Play.
        /// </summary>
        private void Call_InitSubTitle()
        {
            Debug.LogWarning("initSubTitlePlug");
            SubTitleUtils.Instance.parseSubtitle(_InfoParam);
            SubTitleUtils.Instance.addSubtitlePlug(MoviePath);
        }

        /// <summary>
        /// Selects the track on the Java player and restarts polling every 0.5 s, starting at once.
        /// Cancelling first keeps only one repeating call scheduled.
        /// </summary>
        private void Call_SetSubTitleIndex(int index)
        {
            SubTitleUtils.Instance.setSubTitleIndex(StormPlayer, index);
            CancelInvoke("UpdateSubTitle");
            InvokeRepeating("UpdateSubTitle", 0, 0.5f);            
        }

        /// <summary>
        /// Called through InvokeRepeating. It returns without text while not playing and treats
        /// null or the literal "NULL" as no subtitle, so the callback only receives real text.
        /// </summary>
        private void UpdateSubTitle()
        {
            if (!IsPlaying)
            {
                return;
            }
            string subStr = SubTitleUtils.Instance.getSubTitleText(StormPlayer);
            if (subStr == null || subStr == "NULL")
                return;
            if (OnUpdateSubtitleTextCallBack != null)
                OnUpdateSubtitleTextCallBack(subStr);
        }

        /// <summary>
        /// Path passed to the last Play call, before any StreamingAssets copy is made.
        /// </summary>
        public string MoviePath { get; set; }                             

        /// <summary>
        /// Native plugin entry that wraps a GPU texture of the given size and returns a Java
        /// surface reference, or zero while none is available.
        /// </summary>
        [DllImport("GALVETIXMediaSurface", EntryPoint = "GALVETIX_Media_Surface")]
        protected static extern System.IntPtr GALVETIX_Media_Surface(System.IntPtr texPtr, int width, int height);

        /// <summary>
        /// Destroying the component runs Stop, which also releases the Java player.
        /// </summary>
        private void OnDestroy()
        {
            Stop();
        }

        public override void DestoryPlayer()
        {
            Call_Destroy();
        }

        protected override void CreatePlayer()
        {
            Call_Create();
            SetVideoId();
        }

        /// <summary>
        /// Sends _roundId as a string to the Java player, and only when it is nonzero. It uses
        /// StormPlayer directly, so it must run after the player is created, as CreatePlayer does.
        /// </summary>
        public override void SetVideoId()
        {
            if (_roundId != 0)
            {
                string strRoundId = _roundId.ToString();
                StormPlayer.Call("setVideoID", strRoundId);
                BFPlayerCommon.Log(">setVideoID: " + strRoundId);
            }
        }

        public override void SetAudioStream(int index)
        {
            if (StormPlayer!=null)
            {
                StormPlayer.Call<int>("setAudioStream", index);
            }
        }

        public override string GetVideoDetialInfo()
        {
            string str = null;
            if (StormPlayer != null)
            {
                str = StormPlayer.Call<string>("getAudioInfo");
            }

            return str;
        }

        public override int[] GetSliceQualitys()
        {
            int[] pArr = null;
            if (StormPlayer != null)
            {
                pArr = StormPlayer.Call<int[]>("getHlsBandwidths");
            }

            return pArr;
        }

        /// <summary>
        /// The first argument is 1 when quality is -1 and 0 otherwise, and quality is passed as it
        /// is. For example, -1 sends (1, -1) and 2500000 sends (0, 2500000). The int result is
        /// discarded.
        /// </summary>
        public override void SetSliceQuality(int quality)
        {
            if (StormPlayer != null)
            {
                StormPlayer.Call<int>("setHlsBandwidths", quality == -1 ? 1 : 0, quality);
            } 
        }

        /// <summary>
        /// Pauses when the app goes to the background; nothing here resumes it on return.
        /// </summary>
        protected void OnApplicationPause(bool bPause)
        {
            if (bPause)
            { 
                Pause();
            }
        }

        /// <summary>
        /// Starts surface binding and marks the state PLAYING at once, before RealStartPlay has a
        /// surface or has resumed the Java player.
        /// </summary>
        protected override void OnReady()
        {
            Call_Play();
            CurrentState = MEDIAPLAYER_STATE.PLAYING;
        }

        /// <summary>
        /// The end of playback tears the player down through Stop.
        /// </summary>
        protected override void OnEnd()
        {
            Stop();
        }

        /// <summary>
        /// After a fixed 0.5 s, without checking for decoded frames, reports the first frame once.
        /// It fires the callback, gives the texture and its size to the current screen, sets the
        /// flag and destroys the dump kept by RealStartPlay.
        /// </summary>
        protected IEnumerator OnFirstFrameUpdate()
        {
            yield return new WaitForSeconds(0.5f);
            if (!_IsFirstFrameReady)
            {                
                BFPlayerCommon.Log("OnFirstFrameReady");
                if (OnVideoFirstFrameReadyCallBack != null)
                    OnVideoFirstFrameReadyCallBack();
                if (BFScreenManager.CurrentScreen != null)
                {
                    BFScreenManager.CurrentScreen.SetTexture(_VideoTexture);
                    BFScreenManager.CurrentScreen.Resize(TextureWidth, TextureHeight);
                }
                _IsFirstFrameReady = true;

                if (BFPlayerManager.VideoTextureDump != null)
                {
                    Destroy(BFPlayerManager.VideoTextureDump);
                    BFPlayerManager.VideoTextureDump = null;
                } 
            } 
        }
        

        /// <summary>
        /// Order matters here. base.Play records the parameters, Stop releases any earlier Java
        /// player, and resetting the flag makes RealStartPlay build a texture for the new size.
        /// CreatePlayer then makes the new player before loading. With rootDict false, the file is
        /// first copied out of StreamingAssets.
        /// </summary>
        public override void Play(string path, int startTime, bool rootDict = true, bool isAutoStart = true)
        {
            base.Play(path, startTime, rootDict, isAutoStart);
            MoviePath = path;
            Stop();
            _IsInitTexture = false;
            CreatePlayer();
            if (rootDict)
            {
                Call_Load(path, startTime);
            }
            else
            {
                StartCoroutine(CopyStreamingAssetVideoAndLoad(path, startTime));
            }
        }

        /// <summary>
        /// Deletes the Data folder under persistentDataPath, with all its contents, when the app
        /// quits.
        /// </summary>
        private void OnApplicationQuit()
        {
            string path = Application.persistentDataPath + "/Data";
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// StreamingAssets on Android lie inside the APK, so the file is read with WWW, written
        /// under persistentDataPath at the same relative path, and loaded from there. An existing
        /// copy is reused as it is, without a fresh copy. A failed read only logs the error and
        /// leaves the state unchanged.
        /// </summary>
        IEnumerator CopyStreamingAssetVideoAndLoad(string strURL, int startTime)
        {
            strURL = strURL.Trim();
            string write_path = Application.persistentDataPath + "/" + strURL;
            if (!File.Exists(write_path))
            {
                Debug.Log("CopyStreamingAssetVideoAndLoad : " + strURL);
                WWW www = new WWW(Application.streamingAssetsPath + "/" + strURL);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(write_path);
                    Directory.CreateDirectory(Path.GetDirectoryName(write_path));
                    File.WriteAllBytes(write_path, www.bytes);
                    Call_Load(write_path, startTime);
                }
                else
                {
                    Debug.Log(www.error);
                }
                www.Dispose();
                www = null;
            }
            else
            {
                Call_Load(write_path, startTime);
            }
        }
        

        /// <summary>
        /// Every Stop also destroys the Java player, so Pause and Resume are the way to halt
        /// playback and go on without losing it.
        /// </summary>
        public override void Stop()
        {
            Call_Stop();
            DestoryPlayer();
        }

        public override void Resume()
        {
            base.Resume();
            Call_Resume();
        }

        public override void Pause()
        {
            base.Pause();
            Call_Pause();
        }

        public override int GetDuration()
        {
            return Call_GetDuration();
        }

        public override int GetSeekPosition()
        {
            return Call_GetSeekPosition();
        }

        /// <summary>
        /// Unlike Pause and Resume, Seek skips the base class and goes straight to the Java player.
        /// </summary>
        public override void Seek(int iSeek)
        {           
            Call_Seek(iSeek);
        }

        public override void InitSubTitle()
        {
            base.InitSubTitle();
            Call_InitSubTitle();           
        }

        public override void SetSubTitleIndex(int index)
        {
            base.SetSubTitleIndex(index);
            Call_SetSubTitleIndex(index);
        }
    }
}
