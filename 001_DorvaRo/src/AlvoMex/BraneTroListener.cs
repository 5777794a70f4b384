/*
 * Implements a Java listener interface through AndroidJavaProxy so the Java player's callbacks
 * reach the Unity player. Each callback acts on the player it was built with. Preparation,
 * completion and errors set CurrentState, and errors also set ErrorCode. Info events go on to the
 * player's OnInfo, and seek completion fires the player's callback. canStart answers true.
 */
using UnityEngine;

namespace AlvoMex
{
    public class BraneTroListener : AndroidJavaProxy
    {
        /// <summary>
        /// Player that receives the callbacks. The constructor only accepts a BFCPUPlayer, and the
        /// players here pass themselves.
        /// </summary>
        protected IBPlayer braneTro;
        private int _PtrAdress;
		private byte[] _Buffer;
        private int _Stride;
        private int _SelfStride;

        /// <summary>
        /// The base constructor names the Java interface the proxy implements; AndroidJavaProxy
        /// finds the methods below by name, so their names must match it.
        /// </summary>
        public BraneTroListener(BFCPUPlayer player)
            : base("com.storm.smart.play.call.VelnelorPlayerListener")
        {
            braneTro = player;
        }

        public virtual void onPrepared(AndroidJavaObject stormPlayer)
        {
            BFPlayerCommon.Log("onPrepared base");

            // Only the state changes here.
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.READY;                        
        }

        public virtual void onCompletion(AndroidJavaObject stormPlayer)
        {
            BFPlayerCommon.Log("onCompletion base");
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.END;
        }

        public virtual void onError(AndroidJavaObject stormPlayer, int What)
        {
            BFPlayerCommon.Log("onError " + What);

            // ErrorCode is set before the state, so it is already current when ERROR is seen.
            braneTro.ErrorCode = What;
            braneTro.CurrentState = IBPlayer.MEDIAPLAYER_STATE.ERROR;
        }

        public virtual bool canStart()
        {
            return true;
        }

        public virtual void onInfo(AndroidJavaObject stormPlayer, int what, System.Object extra)
        {
            BFPlayerCommon.Log("OnInfo: what:" + what + " extra:" + extra);
            // All codes fall through to braneTro.OnInfo. The switch itself handles nothing.
            switch (what)
            {
                case 701:
                    break;
                case 704:
                    break;
                case 703:
                    break;
                case 711:
                    break;

                case 712:
                    break;

                case 720:
                    break;

                case 713:
                    break;

                case 801:
                    break;

                case 802:
                    break;

                case 803:
                    break;  

                case 1000:
                    break;

                case 1001:
                    break;

                case 1013:
                    break;

                case 1014:
                    break;

                case 1015:
                    break;

                case 1016:
                    break;

                case 1021:
                    break;

                case 901:
                    break;

                case 1023:
                    break;

                default:
                    break;
            }
            // what and extra go to the player unchanged.
            braneTro.OnInfo(what, extra);
        }

        public virtual void onSeekToComplete(AndroidJavaObject bfAndroidPlayer)
        {
            // Fires only when a callback is registered.
            if (braneTro.OnSeekComplateCallBack != null)
                braneTro.OnSeekComplateCallBack();
        }
    }
}
