using UnityEngine;
using UnityEngine.UI;
using System;

namespace DorvaRo
{
    /// <summary>
    /// Play progress bar: shows the position on its Slider (0..1) and, while CanSeek, a click (gaze
    /// dwell or pointer) sends the fraction of the bar under the gaze point through ChangeProgress.
    /// CenterCross hands the gaze point in the bar's local space to SetHitPosition.
    /// </summary>
    public class BFProgressBar : BFButton
    {
        public Slider Slider;

        /// <summary>
        /// Receives the clicked fraction of the bar, 0..1.
        /// </summary>
        public Action<float> ChangeProgress;

        /// <summary>
        /// Clicks seek only while this is set (a video is playing and seekable).
        /// </summary>
        public bool CanSeek;

        /// <summary>
        /// Duration of the video in ms.
        /// </summary>
        public int TotalTime;

        private float _hitPercent;

        public override void Awake()
        {
            base.Awake();
            HitPositon = true;
            if (Slider == null)
            {
                Slider = GetComponentInChildren<Slider>();
            }
        }

        public void SetValue(float value)
        {
            if (Slider != null)
            {
                Slider.value = Mathf.Clamp01(value);
            }
        }

        public override void SetHitPosition(Vector3 position)
        {
            base.SetHitPosition(position);
            RectTransform rt = transform as RectTransform;
            if (rt == null || rt.rect.width <= 0)
            {
                return;
            }
            _hitPercent = Mathf.Clamp01((position.x - rt.rect.xMin) / rt.rect.width);
        }

        public override void OnClick()
        {
            if (CanSeek && ChangeProgress != null)
            {
                SetValue(_hitPercent);
                ChangeProgress(_hitPercent);
            }
            base.OnClick();
        }

        /// <summary>
        /// ms as "mm:ss", or "h:mm:ss" from one hour on; negative values count as 0.
        /// </summary>
        public static string FormatIntToTimeStr(int ms)
        {
            int total = Math.Max(0, ms) / 1000;
            int hours = total / 3600;
            int minutes = total % 3600 / 60;
            int seconds = total % 60;
            if (hours > 0)
            {
                return string.Format("{0}:{1:D2}:{2:D2}", hours, minutes, seconds);
            }
            return string.Format("{0:D2}:{1:D2}", minutes, seconds);
        }
    }
}
