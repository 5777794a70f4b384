// Stand-in for the device's video player SDK (Java com.storm.smart.play.utils.PlayCheckUtil, com.storm.smart.play.call.PlayerWithoutSurfaceFactory and its player): keeps the player state; no decoding.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace Android.Device
{
    [JavaClass("com.storm.smart.play.utils.PlayCheckUtil")]
    public class PlayCheckUtil
    {
        public static bool SupportLeftEye;
        public static bool LibsChecked;

        public static void setSupportLeftEye(bool support)
        {
            SupportLeftEye = support;
        }

        public static void checkLibs(Activity activity, object listener)
        {
            LibsChecked = true;
        }
    }

    [JavaClass("com.storm.smart.play.call.PlayerWithoutSurfaceFactory")]
    public class PlayerWithoutSurfaceFactory
    {
        /// <summary>The player made last, for a test to reach.</summary>
        public static PlayerWithoutSurface LastPlayer;

        public static PlayerWithoutSurface createPlayer(Activity activity, int type)
        {
            LastPlayer = new PlayerWithoutSurface(type);
            return LastPlayer;
        }
    }

    /// <summary>
    /// A player without a surface of its own: the app hands it one. The position runs on a clock while
    /// playing. The listener proxy hears onPrepared after a path is set and onSeekToComplete after a seek.
    /// </summary>
    [JavaClass("com.storm.smart.play.call.PlayerWithoutSurface")]
    public class PlayerWithoutSurface
    {
        readonly Stopwatch clock = new Stopwatch();
        int startPosition;

        public PlayerWithoutSurface(int type)
        {
            Type = type;
        }

        public int Type { get; private set; }
        public AndroidJavaProxy Listener { get; private set; }
        public string VideoID { get; private set; }
        public string VideoPath { get; private set; }
        public bool Prepared { get; private set; }
        public bool Released { get; private set; }
        public IntPtr Surface { get; private set; }
        public int AudioStream { get; private set; }
        public int HlsAuto { get; private set; }
        public int HlsBandwidth { get; private set; }

        /// <summary>Media facts a decoder would find; not known here until set.</summary>
        public int Duration { get; set; }
        public int VideoWidth { get; set; }
        public int VideoHeight { get; set; }
        public string AudioInfo { get; set; } = "{\"streams\":[]}";

        public bool IsPlaying
        {
            get { return clock.IsRunning; }
        }

        public void setListener(AndroidJavaProxy listener)
        {
            Listener = listener;
        }

        public void setVideoID(string id)
        {
            VideoID = id;
        }

        /// <summary>Opens a path (a local file must exist) at a start time in ms; prepared follows.</summary>
        public bool setVideoPath(string path, int startTime)
        {
            if (string.IsNullOrEmpty(path) || (!path.Contains("://") && !File.Exists(path)))
            {
                return false;
            }
            VideoPath = path;
            clock.Reset();
            startPosition = Math.Max(0, startTime);
            Prepared = true;
            Raise("onPrepared", this);
            return true;
        }

        public void start()
        {
            if (Prepared && !Released)
            {
                clock.Start();
            }
        }

        public void pause()
        {
            Hold();
        }

        public void stop()
        {
            Hold();
            Prepared = false;
        }

        public void release()
        {
            stop();
            Listener = null;
            Released = true;
        }

        public void seekTo(int position)
        {
            bool playing = clock.IsRunning;
            clock.Reset();
            startPosition = Clamp(position);
            if (playing)
            {
                clock.Start();
            }
            Raise("onSeekToComplete", this);
        }

        public int getCurrentPosition()
        {
            return Clamp(startPosition + (int)clock.ElapsedMilliseconds);
        }

        public int getDuration() { return Duration; }
        public int getVideoWidth() { return VideoWidth; }
        public int getVideoHeight() { return VideoHeight; }

        public int setAudioStream(int index)
        {
            AudioStream = index;
            return 0;
        }

        public string getAudioInfo()
        {
            return AudioInfo;
        }

        /// <summary>Not an HLS stream: no bandwidths.</summary>
        public int[] getHlsBandwidths()
        {
            return new int[0];
        }

        public int setHlsBandwidths(int auto, int bandwidth)
        {
            HlsAuto = auto;
            HlsBandwidth = bandwidth;
            return 0;
        }

        public void setSurface(IntPtr surface)
        {
            Surface = surface;
        }

        void Hold()
        {
            startPosition = getCurrentPosition();
            clock.Reset();
        }

        int Clamp(int position)
        {
            position = Math.Max(0, position);
            return Duration > 0 ? Math.Min(Duration, position) : position;
        }

        void Raise(string methodName, params object[] args)
        {
            if (Listener != null)
            {
                Listener.Invoke(methodName, args);
            }
        }
    }
}
