// Stand-in for DOTween (DG.Tweening): tweens, sequences and eases that run on engine time,
// updated every frame by a hidden behaviour kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutQuint,
        InOutSine
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;
        internal UnityEngine.Object target;
        internal bool active = true;
        internal float elapsed;
        float _time;
        int _loop;
        bool _started;

        public bool IsActive()
        {
            return active;
        }

        public bool IsPlaying()
        {
            return active;
        }

        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            active = false;
            if (complete && !TargetDestroyed)
            {
                EnsureStarted();
                Goto(duration);
                if (onComplete != null)
                    onComplete();
            }
        }

        internal bool TargetDestroyed
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        // Moves the tween on by dt; true once its last loop has ended.
        internal bool Step(float dt)
        {
            EnsureStarted();
            elapsed += dt;
            _time += dt;
            while (_time >= duration)
            {
                Goto(duration);
                _loop++;
                if (duration <= 0 || (loops >= 0 && _loop >= loops))
                    return true;
                _time -= duration;
                Restart();
            }
            Goto(_time);
            return false;
        }

        void EnsureStarted()
        {
            if (_started)
                return;
            _started = true;
            Begin();
        }

        internal void Rewind()
        {
            elapsed = 0;
            _time = 0;
            _loop = 0;
            active = true;
        }

        protected virtual void Begin()
        {
        }

        protected virtual void Restart()
        {
        }

        // Puts the tween at a time within the current loop.
        protected abstract void Goto(float time);
    }

    public class Tweener : Tween
    {
        readonly Action _begin;
        readonly Action<float> _apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            _begin = begin;
            _apply = apply;
        }

        protected override void Begin()
        {
            _begin();
        }

        protected override void Goto(float time)
        {
            float t = duration <= 0 ? 1f : Math.Min(time / duration, 1f);
            _apply(DOTween.Evaluate(ease, t));
        }
    }

    public class Sequence : Tween
    {
        class Entry
        {
            public float At;
            public Tween Tween;
            public Action Callback;
            public bool Done;
        }

        readonly List<Entry> _entries = new List<Entry>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            _entries.Add(new Entry { At = atPosition, Tween = t });
            // A tween with infinite loops (loops < 0) makes the sequence endless in this stub,
            // unlike DOTween, which changes the infinite loops of a nested tween to one loop.
            float end = atPosition + (t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops);
            duration = Math.Max(duration, end);
            return this;
        }

        public Sequence InsertCallback(float atPosition, Action callback)
        {
            _entries.Add(new Entry { At = atPosition, Callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }

        protected override void Restart()
        {
            foreach (var e in _entries)
            {
                e.Done = false;
                if (e.Tween != null)
                    e.Tween.Rewind();
            }
        }

        protected override void Goto(float time)
        {
            foreach (var e in _entries)
            {
                if (e.Done || time < e.At)
                    continue;
                if (e.Callback != null)
                {
                    e.Done = true;
                    e.Callback();
                    continue;
                }
                if (!e.Tween.active || e.Tween.TargetDestroyed)
                {
                    e.Done = true;
                    continue;
                }
                if (e.Tween.Step(time - e.At - e.Tween.elapsed))
                {
                    e.Done = true;
                    e.Tween.active = false;
                    if (e.Tween.onComplete != null)
                        e.Tween.onComplete();
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> Tweens = new List<Tween>();
        static DOTweenRunner _runner;

        static DOTween()
        {
            Engine.Resetting += () =>
            {
                Tweens.Clear();
                _runner = null;
            };
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = 0;
            return Add(new Tweener(null, duration, () => start = getter(), p => setter(start + (endValue - start) * p)));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>
        /// Returns nothing in this stub, unlike DOTween, whose KillAll returns how many tweens it
        /// killed. As with DOTween's plain KillAll, no OnComplete runs.
        /// </summary>
        public static void KillAll()
        {
            foreach (var t in Tweens)
                t.active = false;
            Tweens.Clear();
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<DOTweenRunner>();
            }
            Tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            Tweens.Remove(tween);
        }

        internal static void Tick(float dt)
        {
            foreach (var t in Tweens.ToArray())
            {
                if (!t.active)
                    continue;
                if (t.TargetDestroyed)
                {
                    t.active = false;
                    continue;
                }
                try
                {
                    if (t.Step(dt))
                    {
                        t.active = false;
                        if (t.onComplete != null)
                            t.onComplete();
                    }
                }
                catch (Exception e)
                {
                    t.active = false;
                    Debug.LogError("DOTween: a tween failed and was killed: " + e);
                }
            }
            Tweens.RemoveAll(t => !t.active);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.OutQuint:
                    return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InOutSine:
                    return (float)(1 - Math.Cos(Math.PI * t)) / 2f;
                default:
                    return t;
            }
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.Add(new Tweener(target, duration, () => start = target.localPosition.x, p =>
            {
                var v = target.localPosition;
                v.x = start + (endValue - start) * p;
                target.localPosition = v;
            }));
        }

        /// <summary>
        /// Writes localEulerAngles in this stub, unlike DOTween's DORotate, which turns the world
        /// rotation; DOLocalRotate is its local counterpart. The two agree only under a parent with
        /// no rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                change = endValue - start;
                if (mode == RotateMode.Fast)
                    change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
            }, p => target.localEulerAngles = start + change * p));
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);
        }

        /// <summary>
        /// Only strength.x and strength.y are used in this stub, and waypoints stay at z = 0. This
        /// is unlike DOTween's Vector3 overload, which also shakes along z when strength.z is not
        /// zero.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // Waypoints around the start, the first and last at the start itself.
            int count = Math.Max(2, (int)(vibrato * duration));
            var points = new Vector3[count + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                float scale = fadeOut ? 1f - (float)i / count : 1f;
                double rad = angle * Math.PI / 180;
                points[i] = new Vector3((float)Math.Cos(rad) * strength.x * scale, (float)Math.Sin(rad) * strength.y * scale, 0);
                if (snapping)
                    points[i] = new Vector3((float)Math.Round(points[i].x), (float)Math.Round(points[i].y), 0);
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
            }
            Vector3 start = Vector3.zero;
            var tween = new Tweener(target, duration, () => start = target.localPosition, p =>
            {
                float pos = p * count;
                int i = Math.Min((int)pos, count - 1);
                float f = pos - i;
                target.localPosition = start + points[i] + (points[i + 1] - points[i]) * f;
            });
            tween.ease = Ease.Linear;
            return DOTween.Add(tween);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOPunch(target, () => target.localScale, value => target.localScale = value, punch, duration, vibrato, elasticity);
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOPunch(target, () => target.localPosition, value => target.localPosition = value, punch, duration, vibrato, elasticity);
        }

        static Tweener DOPunch(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = Vector3.zero;
            var tween = new Tweener(target, duration, () => start = get(), p => set(start + punch * Punch(p, vibrato, elasticity)));
            tween.ease = Ease.Linear;
            return DOTween.Add(tween);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.Add(new Tweener(target, duration, () => start = target.alpha,
                p => target.alpha = start + (endValue - start) * p));
        }

        // A decaying swing, zero at both ends: toward the punch, back past the start (scaled by
        // elasticity), and so on, vibrato swings in all.
        static float Punch(float p, int vibrato, float elasticity)
        {
            float swing = (float)Math.Sin(Math.PI * Math.Max(1, vibrato) * p);
            if (swing < 0)
                swing *= elasticity;
            return swing * (1f - p);
        }

        static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f)
                a -= 360f;
            if (a < -180f)
                a += 360f;
            return a;
        }
    }
}
