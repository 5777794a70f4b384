// Stand-in for the Unity engine (UnityEngine.Time): a clock advanced by EngineHost.Step; timeScale scales time and deltaTime.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_Realtime, s_TimeSinceLevelLoad;
        static int s_FrameCount;
        static float s_TimeScale = 1f;

        /// <summary>Scaled seconds since the start, at the beginning of this frame.</summary>
        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        /// <summary>Unscaled seconds stepped so far (the stand-in's clock, not the wall clock).</summary>
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static float timeSinceLevelLoad { get { return s_TimeSinceLevelLoad; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        internal static void Advance(float unscaledDelta)
        {
            if (unscaledDelta < 0f) unscaledDelta = 0f;
            s_UnscaledDeltaTime = unscaledDelta;
            s_DeltaTime = unscaledDelta * s_TimeScale;
            s_UnscaledTime += unscaledDelta;
            s_Realtime += unscaledDelta;
            s_Time += s_DeltaTime;
            s_TimeSinceLevelLoad += s_DeltaTime;
            s_FrameCount++;
        }

        internal static void LevelLoaded() { s_TimeSinceLevelLoad = 0f; }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_Realtime = s_TimeSinceLevelLoad = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
        }
    }
}
