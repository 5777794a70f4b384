/*
 * Variant in the CPU player chain that creates the Java player with factory type 1 and inherits
 * everything else through BFGPUPlusPlayer. Its CreatePlayer does not call the base version, so it
 * repeats the left-eye flag, listener and SetVideoId steps itself.
 */
using UnityEngine;

namespace AlvoMex
{
    public class BFGPUPlayer : BFGPUPlusPlayer
    {
        protected override void CreatePlayer()
        {
            AndroidJavaClass classplaycheck = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
            classplaycheck.CallStatic("setSupportLeftEye", true);

            BraneTroListener listener = new BraneTroListener(this);
            AndroidJavaClass createPlayer = new AndroidJavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory");

            // Type 1 is what sets this class apart; the parent classes pass 3 and 2.
            StormPlayer = createPlayer.CallStatic<AndroidJavaObject>("createPlayer", AndroidUtility.Current(), 1);
            BFPlayerCommon.Log("BFGPUPlayer");
            StormPlayer.Call("setListener", listener);
            BFPlayerCommon.Log("setListener");
            SetVideoId();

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
