// Stand-in for DOTween (DG.Tweening): tweens and sequences stepped by a hidden MonoBehaviour's Update with Time.deltaTime; they reach their end values, then call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
    }

    public static class DOTween
    {
        private static readonly List<Tween> _active = new List<Tween>();
        private static DOTweenComponent _component;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Add(sequence);
            return sequence;
        }

        internal static Tweener Create<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            var tweener = new Tweener(duration,
                () => start = getter(),
                t => setter(lerp(start, endValue, t)));
            Add(tweener);
            return tweener;
        }

        private static void Add(Tween tween)
        {
            if (_component == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            _active.Add(tween);
        }

        // A tween appended to a sequence is played by the sequence, not on its own.
        internal static void Remove(Tween tween)
        {
            _active.Remove(tween);
        }

        internal static void Clear(DOTweenComponent component)
        {
            if (_component != component)
                return;
            _component = null;
            _active.Clear();
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in _active.ToArray())
            {
                if (!tween.active)
                    continue;
                if (tween.Advance(deltaTime))
                    tween.MarkComplete();
            }
            _active.RemoveAll(t => !t.active);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        // The tweens stop with the object that plays them.
        void OnDestroy()
        {
            DOTween.Clear(this);
        }
    }

    public abstract class Tween
    {
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        /// <summary>
        /// SetAutoKill only stores this flag, and nothing reads it. Every tween here stops for good
        /// once it completes, whereas DOTween keeps a tween whose autoKill is off alive after
        /// completion so it can be replayed.
        /// </summary>
        internal bool autoKill = true;
        internal bool active = true;
        internal bool complete;
        internal UnityEngine.Object target;
        internal bool hasTarget;

        public bool IsPlaying()
        {
            return active && !complete;
        }

        public bool IsComplete()
        {
            return complete;
        }

        // Stops the tween where it is; with complete=true it first jumps to the end.
        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            if (complete)
                Complete();
            active = false;
            DOTween.Remove(this);
        }

        // Jumps to the end values and calls OnComplete.
        public void Complete()
        {
            Complete(true);
        }

        public void Complete(bool withCallbacks)
        {
            if (!active || complete)
                return;
            GotoEnd();
            if (withCallbacks && onUpdate != null)
                onUpdate();
            MarkComplete();
        }

        internal void MarkComplete()
        {
            complete = true;
            active = false;
            if (onComplete != null)
                onComplete();
        }

        // Moves the tween on by deltaTime; true once it has reached its end.
        internal abstract bool Advance(float deltaTime);

        internal abstract void GotoEnd();

        internal bool TargetDestroyed()
        {
            return hasTarget && target == null;
        }
    }

    public class Tweener : Tween
    {
        private readonly float _duration;
        private readonly Action _captureStart;
        private readonly Action<float> _apply;
        private float _elapsed;
        private bool _started;
        internal Ease ease = Ease.OutQuad;

        internal Tweener(float duration, Action captureStart, Action<float> apply)
        {
            _duration = duration;
            _captureStart = captureStart;
            _apply = apply;
        }

        internal float Duration
        {
            get { return _duration; }
        }

        internal float Elapsed
        {
            get { return _elapsed; }
        }

        internal override bool Advance(float deltaTime)
        {
            if (TargetDestroyed())
            {
                Kill();
                return false;
            }
            if (!_started)
            {
                _started = true;
                _captureStart();
            }
            _elapsed += deltaTime;
            float position = _duration <= 0f ? 1f : Math.Min(1f, _elapsed / _duration);
            _apply(Evaluate(ease, position));
            if (onUpdate != null)
                onUpdate();
            return position >= 1f;
        }

        internal override void GotoEnd()
        {
            if (TargetDestroyed())
                return;
            if (!_started)
            {
                _started = true;
                _captureStart();
            }
            _elapsed = _duration;
            _apply(1f);
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad:
                    return -t * (t - 2f);
                default:
                    return t;
            }
        }
    }

    // Plays its appended tweens and intervals one after another.
    public class Sequence : Tween
    {
        private readonly List<Tween> _items = new List<Tween>();
        private readonly List<float> _intervals = new List<float>();
        private int _index;
        private float _intervalElapsed;

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add(tween);
            _intervals.Add(0f);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _items.Add(null);
            _intervals.Add(interval);
            return this;
        }

        internal override bool Advance(float deltaTime)
        {
            float left = deltaTime;
            while (_index < _items.Count)
            {
                Tween item = _items[_index];
                if (item == null)
                {
                    float need = _intervals[_index] - _intervalElapsed;
                    if (left < need)
                    {
                        _intervalElapsed += left;
                        left = 0f;
                        break;
                    }
                    left -= need;
                    _intervalElapsed = 0f;
                    _index++;
                    continue;
                }
                if (!item.active)
                {
                    _index++;
                    continue;
                }
                if (!item.Advance(left))
                    break;
                // the time past the item's end goes on to the next item
                var tweener = item as Tweener;
                // Only a Tweener passes its overshoot on. A nested Sequence passes none, so the
                // next item starts late by that much: in a 0.1 s frame where a nested sequence
                // ends 0.04 s in, the next item gets 0 s, not 0.06 s. DOTween lays a sequence's
                // children on one timeline and loses no time.
                left = tweener != null ? Math.Max(0f, tweener.Elapsed - tweener.Duration) : 0f;
                item.MarkComplete();
                _index++;
            }
            if (onUpdate != null)
                onUpdate();
            return _index >= _items.Count;
        }

        internal override void GotoEnd()
        {
            for (; _index < _items.Count; _index++)
            {
                Tween item = _items[_index];
                if (item != null && item.active)
                {
                    item.GotoEnd();
                    item.MarkComplete();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onUpdate = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion) where T : Tween
        {
            tween.autoKill = autoKillOnCompletion;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tweener
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>
        /// This is internal here and takes only a UnityEngine.Object, which is used to kill tweens
        /// whose target is destroyed. DOTween's SetTarget is public and takes any object.
        /// </summary>
        internal static T SetTarget<T>(this T tween, UnityEngine.Object target) where T : Tween
        {
            tween.target = target;
            tween.hasTarget = true;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        }

        // Scales all three axes to endValue.
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DOColor(this UnityEngine.UI.Image target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);
        }
    }
}
