/*
 * Singleton around Unity's global time scale that lets a pause be undone back to the last chosen
 * speed, and that also measures real time between frames. SetTimeScale stores the speed to
 * restore, StopTimeScale sets the scale to zero and marks the stop, and ResetTimeScaleFromStop
 * applies the stored speed again. Awake and OnDestroy both return the scale to normal speed.
 */
using UnityEngine;

namespace DorvaRo
{
    public class TimeManager : MagicTtSingleton<TimeManager>
    {
        private float _lastRealTime;
        private float _RealTimeSpan;
        public float RealTimeSpan
        {
            get
            {
                return _RealTimeSpan;
            }
            private set
            {
                _RealTimeSpan = value;
            }
        }

        private float lastRealTime
        {
            get
            {
                return _lastRealTime;
            }
            set
            {
                _lastRealTime = value;
            }
        }

        private float keepTimeScale = 1;
        private bool isStop = false;

        private float timeScale = 1;
        public float TimeScale
        {
            get
            {
                return timeScale;
            }
        }
        public float DeltaTime3D { get { return UnityEngine.Time.deltaTime; }}
        public float DeltaTimeUI { get { return UnityEngine.Time.deltaTime; }}


        public void ResetTimeScaleFromStop()
        {
            timeScale = keepTimeScale;
            Time.timeScale = keepTimeScale;
            isStop = false;

            
        }

        public void SetTimeScale(float scale)
        {
            timeScale = scale;
            keepTimeScale = timeScale;
            // While stopped, only the stored speed changes, and it takes effect on the next
            // ResetTimeScaleFromStop.
            if (!isStop)
            {
                Time.timeScale = timeScale;
            }
        }

        public void StopTimeScale()
        {
            // Skipping this when already stopped keeps a second stop from overwriting the stored
            // speed with zero.
            if (!isStop)
            {
                keepTimeScale = timeScale;
            }
            Time.timeScale = timeScale = 0;
            isStop = true;
        }

        public override void Init() { }
       
        private void Update()
        {
            // realtimeSinceStartup ignores the time scale, and the first frame's span counts from
            // startup because lastRealTime starts at zero.
            RealTimeSpan = UnityEngine.Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = UnityEngine.Time.realtimeSinceStartup;
        }

        void Awake()
        {
            SetTimeScale(1f);
        }

        void OnDestroy()
        {
            SetTimeScale(1f);
        }
    }
}
