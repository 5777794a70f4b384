/*
 * Subclass of BFCPUPlayer that creates the Java player with factory type 3 and declares its own
 * RealStartPlay coroutine with new, which hides the base coroutine instead of overriding it.
 * Creation, loading, stopping and queries are inherited.
 */
using UnityEngine;
using System.Collections;

namespace AlvoMex
{
    public class BFGPUPlusPlayer : BFCPUPlayer
    {
        /// <summary>
        /// Replaces the base creation without calling it, so SetVideoId is called here to keep the
        /// order that BFCPUPlayer.CreatePlayer uses.
        /// </summary>
        protected override void CreatePlayer()
        {
            AndroidJavaClass classplaycheck = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            classplaycheck.CallStatic("setSupportLeftEye", true);

            BraneTroListener listener = new BraneTroListener(this);
            AndroidJavaClass createPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory");

            StormPlayer = createPlayer.CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 3);
            BFPlayerCommon.Log("BFGPUPlusPlayer");
            StormPlayer.Call("setListener", listener);
            BFPlayerCommon.Log("setListener");
            SetVideoId();

        }
        protected new virtual IEnumerator RealStartPlay()
        {
            BFPlayerCommon.Log(" Real Start Play");
            if (!_IsInitTexture)
            {
                _IsInitTexture = true;
                if (BFPlayerManager.VideoTextureDump != null)
                {
                    Destroy(BFPlayerManager.VideoTextureDump);
                    BFPlayerManager.VideoTextureDump = null;
                }
                BFPlayerManager.VideoTextureDump = _VideoTexture;

                _VideoTexture = new Texture2D(TextureWidth, TextureHeight, TextureFormat.ARGB32, false);
                _VideoTexture.Apply();
            }
            System.IntPtr androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);

            while (androidSurface == System.IntPtr.Zero)
            {
                yield return 0;
                androidSurface = GALVETIX_Media_Surface(_VideoTexture.GetNativeTexturePtr(), TextureWidth, TextureHeight);
            }
            System.IntPtr setSurfaceMethodId = AndroidJNI.GetMethodID(StormPlayer.GetRawClass(), "setSurface", "(Landroid/view/Surface;)V");
            jvalue[] parms = new jvalue[1];
            parms[0] = new jvalue();
            parms[0].l = androidSurface;
            BFPlayerCommon.Log("setSurface");
            AndroidJNI.CallVoidMethod(StormPlayer.GetRawObject(), setSurfaceMethodId, parms);
            BFPlayerCommon.Log("init succeed");
            // This version sends no event 104 after binding the surface. It resumes whenever
            // IsAutoStart is set and does not check for the PAUSED state.
            StartCoroutine("CallPluginAtEndOfFrames");
            StartCoroutine("OnFirstFrameUpdate");
            if (IsAutoStart)
                Resume();
        }
        public override void SetVideoId()
        {
            if (_roundId != 0)
            {
                string strRoundId = _roundId.ToString();
                StormPlayer.Call("setVideoID", strRoundId);
                BFPlayerCommon.Log(">setVideoID: " + strRoundId);
            }
        }
    }
}
