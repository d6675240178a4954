// Stand-in for the DOTween plug-in (DG.Tweening): tweens run on the Unity stand-in's simulated clock, set the end value when done and fire their callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutBack, InBack, InOutBack, OutElastic, InElastic, OutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool killed;
        internal bool completed;
        internal bool ignoreTimeScale;
        internal bool inSequence;
        internal TweenCallback onComplete, onUpdate, onStart, onKill;
        private bool started;

        public bool IsPlaying() { return playing && !killed; }
        public bool IsActive() { return !killed; }
        public bool IsComplete() { return completed; }

        internal float TotalDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Puts the tween at a time of its own timeline (delay excluded) and applies it.</summary>
        internal void GotoTime(float t)
        {
            if (!started) { started = true; Startup(); if (onStart != null) onStart(); }
            float d = duration <= 0 ? 0 : duration;
            int loop = d <= 0 ? 0 : (int)Math.Floor(t / d);
            float local = d <= 0 ? 1 : (t - loop * d) / d;
            if (loops >= 0 && t >= TotalDuration) { loop = Math.Max(0, loops - 1); local = 1; }
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            Apply(Evaluate(backwards ? 1 - local : local), loop);
            if (onUpdate != null) onUpdate();
        }

        internal virtual void Startup() { }
        internal abstract void Apply(float eased, int loop);
        internal virtual void ResetTimeline() { started = false; }

        internal float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.OutBack: { const float c1 = 1.70158f, c3 = c1 + 1; return 1 + c3 * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2); }
                case Ease.InBack: { const float c1 = 1.70158f, c3 = c1 + 1; return c3 * t * t * t - c1 * t * t; }
                case Ease.InOutBack: return t < 0.5f ? Evaluate2(Ease.InBack, t * 2) / 2 : 0.5f + Evaluate2(Ease.OutBack, t * 2 - 1) / 2;
                case Ease.OutElastic:
                    return t == 0 || t == 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.InElastic:
                    return t == 0 || t == 1 ? t : (float)(-Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
                case Ease.OutBounce:
                    {
                        const float n1 = 7.5625f, d1 = 2.75f;
                        if (t < 1 / d1) return n1 * t * t;
                        if (t < 2 / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
                        if (t < 2.5 / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
                        t -= 2.625f / d1; return n1 * t * t + 0.984375f;
                    }
                default: return 1 - (1 - t) * (1 - t);
            }
        }
        private float Evaluate2(Ease e, float t) { Ease keep = ease; ease = e; float v = Evaluate(t); ease = keep; return v; }

        /// <summary>One frame of a tween that runs on its own.</summary>
        internal void Tick(float dt)
        {
            if (killed || !playing || inSequence) return;
            elapsed += dt;
            float t = elapsed - delay;
            if (t < 0) return;
            GotoTime(t);
            if (loops >= 0 && t >= TotalDuration) Finish();
        }

        internal void Finish()
        {
            completed = true;
            playing = false;
            if (onComplete != null) onComplete();
            if (autoKill) KillInternal();
        }

        internal void KillInternal()
        {
            if (killed) return;
            killed = true;
            if (onKill != null) onKill();
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Complete();
            KillInternal();
        }
        public void Complete()
        {
            if (killed || completed) return;
            if (loops >= 0) GotoTime(TotalDuration);
            Finish();
        }
        public void Pause() { playing = false; }
        public void Play() { if (!killed && !completed) playing = true; }
        public void PlayForward() { Play(); }
        public void Restart() { elapsed = 0; completed = false; ResetTimeline(); playing = true; }
        public void Rewind() { elapsed = 0; completed = false; GotoTime(0); playing = false; }
        public void Goto(float to, bool andPlay = false) { elapsed = to + delay; GotoTime(to); playing = andPlay; }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float, int> apply;
        internal Action makeFrom;
        internal override void Startup() { if (startup != null) startup(); }
        internal override void Apply(float eased, int loop) { apply(eased, loop); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float lastStart;
        private float lastTime = -1;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { lastStart = duration; return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t)
        {
            t.inSequence = true;
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            lastStart = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.TotalDuration);
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, callback)); return this; }
        public Sequence InsertCallback(float at, TweenCallback callback) { callbacks.Add(new KeyValuePair<float, TweenCallback>(at, callback)); return this; }

        internal override void Apply(float eased, int loop)
        {
            float time = eased * duration;
            foreach (KeyValuePair<float, Tween> item in items.OrderBy(i => i.Key))
            {
                float local = time - item.Key - item.Value.delay;
                if (local < 0 || item.Value.killed) continue;
                item.Value.GotoTime(Math.Min(local, item.Value.TotalDuration));
                if (local >= item.Value.TotalDuration && !item.Value.completed)
                {
                    item.Value.completed = true;
                    if (item.Value.onComplete != null) item.Value.onComplete();
                }
            }
            foreach (KeyValuePair<float, TweenCallback> cb in callbacks)
                if (cb.Key > lastTime && cb.Key <= time) cb.Value();
            lastTime = time;
        }
        internal override void ResetTimeline() { base.ResetTimeline(); lastTime = -1; foreach (KeyValuePair<float, Tween> i in items) i.Value.completed = false; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked) { hooked = true; PlayerLoop.BeforeUpdate += Update; }
            tweens.Add(t);
            return t;
        }

        private static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                UnityEngine.Object o = t.target as UnityEngine.Object;
                if (!ReferenceEquals(o, null) && o == null) t.KillInternal();
                t.Tick(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Sequence Sequence() { return Add(new Sequence()); }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenFactory.Make(null, () => getter(), v => setter(v), endValue, duration, Mathf.LerpUnclamped);
        }
        public static int KillAll(bool complete = false)
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween t in all) t.Kill(complete);
            return all.Length;
        }
        public static int Kill(object target, bool complete = false) { return TweenFactory.ForTarget(target, t => t.Kill(complete)); }
        public static int Play(object target) { return TweenFactory.ForTarget(target, t => t.Play()); }
        public static int Pause(object target) { return TweenFactory.ForTarget(target, t => t.Pause()); }
        public static int Complete(object target) { return TweenFactory.ForTarget(target, t => t.Complete()); }
        public static int Restart(object target) { return TweenFactory.ForTarget(target, t => t.Restart()); }
    }

    internal static class TweenFactory
    {
        internal static Tweener Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Tweener tw = new Tweener { target = target, duration = duration };
            T start = default(T), end = endValue;
            tw.startup = () => start = getter();
            tw.apply = (e, loop) => setter(lerp(start, end, e));
            tw.makeFrom = () =>
            {
                T current = getter();
                setter(end);
                end = current;
                tw.startup = () => start = getter();
            };
            return DOTween.Add(tw);
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            Tween[] found = DOTween.tweens.Where(t => Equals(t.target, target) && !t.killed).ToArray();
            foreach (Tween t in found) action(t);
            return found.Length;
        }

        internal static Vector3 Lerp3(Vector3 a, Vector3 b, float t) { return Vector3.LerpUnclamped(a, b, t); }
        internal static Vector2 Lerp2(Vector2 a, Vector2 b, float t) { return a + (b - a) * t; }
        internal static Color LerpColor(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
        internal static Color Alpha(Color c, float a) { c.a = a; return c; }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// The overshoot is dropped. Back eases always use the fixed 1.70158 in Evaluate, and
        /// OutElastic and InElastic use their fixed curve. DOTween applies the value given here as
        /// the overshoot, or the amplitude for elastic eases.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// Recycling is not modelled: each tween is a new object, and nothing is pooled or reused
        /// after a kill.
        /// </summary>
        public static T SetRecyclable<T>(this T t) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t) where T : Tween { t.autoKill = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        /// <summary>
        /// The id is not stored, so no tween can be found, paused or killed by id as in DOTween.
        /// Only the target-based lookups in TweenFactory.ForTarget work here.
        /// </summary>
        public static T SetId<T>(this T t, object id) where T : Tween { return t; }
        /// <summary>
        /// Does nothing here. In DOTween the end value becomes an offset from the start value:
        /// DOMoveX(2, 1) with SetRelative on an object at x = 5 ends at 7, while this stub moves it
        /// to x = 2.
        /// </summary>
        public static T SetRelative<T>(this T t) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        /// <summary>Plays from the given value to the current one.</summary>
        public static Tweener From(this Tweener t) { if (t.makeFrom != null) t.makeFrom(); return t; }
        /// <summary>
        /// isRelative is ignored, so the tween always starts from the end value as given. In
        /// DOTween, true makes it start from the current value plus that value: From(true) on
        /// DOMoveX(2) at x = 5 runs from 7 back to 5.
        /// </summary>
        public static Tweener From(this Tweener t, bool isRelative) { return From(t); }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float d, Func<T, T, float, T> lerp)
        {
            return TweenFactory.Make(target, get, set, end, d, lerp);
        }

        /// <summary>
        /// Here and in the other shortcuts, snapping is ignored and values stay fractional. DOTween
        /// rounds the tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) { return Make(t, () => t.position, v => t.position = v, end, d, TweenFactory.Lerp3); }
        public static Tweener DOMoveX(this Transform t, float end, float d, bool snapping = false) { return Make(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOMoveY(this Transform t, float end, float d, bool snapping = false) { return Make(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d, bool snapping = false) { return Make(t, () => t.localPosition, v => t.localPosition = v, end, d, TweenFactory.Lerp3); }
        public static Tweener DOLocalMoveX(this Transform t, float end, float d, bool snapping = false) { return Make(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOLocalMoveY(this Transform t, float end, float d, bool snapping = false) { return Make(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, d, Mathf.LerpUnclamped); }
        /// <summary>
        /// The rotate mode is ignored and the Euler angles are lerped component by component.
        /// Tweening y from 350 to 10 therefore turns 340 degrees back through 180, where DOTween's
        /// Fast mode takes the shortest way of 20 degrees. The local version below behaves the
        /// same.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Make(t, () => t.eulerAngles, v => t.eulerAngles = v, end, d, TweenFactory.Lerp3); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, d, TweenFactory.Lerp3); }
        public static Tweener DOScale(this Transform t, Vector3 end, float d) { return Make(t, () => t.localScale, v => t.localScale = v, end, d, TweenFactory.Lerp3); }
        public static Tweener DOScale(this Transform t, float end, float d) { return DOScale(t, new Vector3(end, end, end), d); }
        /// <summary>
        /// vibrato and elasticity are ignored. The scale follows a single sine arc, reaching rest +
        /// punch at half the duration and coming back to rest. DOTween makes it vibrate back and
        /// forth around rest several times, as set by vibrato and elasticity.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1)
        {
            Vector3 rest = t.localScale;
            Tweener tw = Make(t, () => 0f, v => t.localScale = rest + punch * (float)Math.Sin(v * Math.PI), 1f, d, Mathf.LerpUnclamped);
            return tw.OnComplete(() => t.localScale = rest);
        }
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float d, bool snapping = false) { return Make(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, d, TweenFactory.Lerp2); }
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) { return Make(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) { return Make(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 end, float d, bool snapping = false) { return Make(t, () => t.sizeDelta, v => t.sizeDelta = v, end, d, TweenFactory.Lerp2); }

        public static Tweener DOFade(this Graphic g, float end, float d) { return Make(g, () => g.color.a, v => g.color = TweenFactory.Alpha(g.color, v), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOColor(this Graphic g, Color end, float d) { return Make(g, () => g.color, v => g.color = v, end, d, TweenFactory.LerpColor); }
        public static Tweener DOFade(this CanvasGroup g, float end, float d) { return Make(g, () => g.alpha, v => g.alpha = v, end, d, Mathf.LerpUnclamped); }
        public static Tweener DOFade(this Material m, float end, float d) { return Make(m, () => m.color.a, v => m.color = TweenFactory.Alpha(m.color, v), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOColor(this Material m, Color end, float d) { return Make(m, () => m.color, v => m.color = v, end, d, TweenFactory.LerpColor); }
        public static Tweener DOFade(this SpriteRenderer s, float end, float d) { return Make(s, () => s.color.a, v => s.color = TweenFactory.Alpha(s.color, v), end, d, Mathf.LerpUnclamped); }
        public static Tweener DOColor(this SpriteRenderer s, Color end, float d) { return Make(s, () => s.color, v => s.color = v, end, d, TweenFactory.LerpColor); }
        public static Tweener DOFillAmount(this Image i, float end, float d) { return Make(i, () => i.fillAmount, v => i.fillAmount = v, end, d, Mathf.LerpUnclamped); }
        public static Tweener DOValue(this Slider s, float end, float d, bool snapping = false) { return Make(s, () => s.value, v => s.value = v, end, d, Mathf.LerpUnclamped); }
        public static Tweener DOText(this Text t, string end, float d)
        {
            return Make(t, () => 0f, v => t.text = end.Substring(0, (int)Math.Round(end.Length * Mathf.Clamp01(v))), 1f, d, Mathf.LerpUnclamped);
        }

        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOKill(this Material m, bool complete = false) { return DOTween.Kill(m, complete); }
        public static int DOPlay(this Component c) { return DOTween.Play(c); }
        public static int DOPlay(this Material m) { return DOTween.Play(m); }
        public static int DOPause(this Component c) { return DOTween.Pause(c); }
        public static int DOComplete(this Component c) { return DOTween.Complete(c); }
        public static int DORestart(this Component c) { return DOTween.Restart(c); }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Empty here, apart from what Tweener gives it. DOTween's TweenerCore holds the getter,
    /// setter, start value, end value and plug-in options of a tween.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : DG.Tweening.Tweener { }
}
