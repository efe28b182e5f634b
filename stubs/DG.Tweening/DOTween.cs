// Replacement for DOTween, which no registry serves: tweens that the engine stand-in steps each frame
// on its time. A tween takes its start value when made; one of length 0 applies at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }
    public enum LoopType { Restart, Incremental }
    public enum PathType { Linear }
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal Action<float> apply;
        internal float duration, delay, elapsed, pathLength;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool paused, started, killed, lookAt;
        internal Action onStart, onComplete;
    }

    public class Tweener : Tween
    {
        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        public Tweener SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        /// <summary>
        /// Only DOPath sets pathLength here, so any other tween made speed-based gets duration 0
        /// and jumps to its end. DOTween instead measures speed along any tweened value.
        /// </summary>
        public Tweener SetSpeedBased() { duration = pathLength / duration; return this; }
        /// <summary>
        /// The look-ahead is ignored here; the path tween faces along its current straight leg.
        /// </summary>
        public Tweener SetLookAt(float lookAhead) { lookAt = true; return this; }
        public Tweener OnStart(Action action) { onStart = action; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            // A tween of length 0 is not kept here, so its delay, OnStart and OnComplete never
            // take effect; DOTween still runs them.
            if (duration > 0) tweens.Add(t);
            else apply(1);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += dt;
                var time = t.elapsed - t.delay;
                if (time < 0) continue;
                if (!t.started)
                {
                    t.started = true;
                    t.onStart?.Invoke();
                }
                var loop = t.duration > 0 ? (int)(time / t.duration) : t.loops;
                var done = t.duration <= 0 || t.loops >= 0 && loop >= t.loops;
                var p = done ? 1 : time / t.duration - loop;
                p = t.ease == Ease.Linear ? p : 1 - (1 - p) * (1 - p);
                t.apply(p + (t.loopType == LoopType.Incremental ? (done ? t.loops - 1 : loop) : 0));
                if (!done) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var from = target.alpha;
            return DOTween.To(target, duration, p => target.alpha = from + (endValue - from) * p);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            var from = target.value;
            return DOTween.To(target, duration, p => target.value = from + (endValue - from) * p);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            var from = target.localScale.y;
            return DOTween.To(target, duration, p => target.localScale = new Vector3(target.localScale.x, from + (endValue - from) * p, target.localScale.z));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var from = target.localScale;
            return DOTween.To(target, duration, p => target.localScale = from + punch * ((float)Math.Sin(p * Math.PI * vibrato) * (1 - p)));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            var from = target.localEulerAngles;
            return DOTween.To(target, duration, p => target.localEulerAngles = Vector3.Lerp(from, endValue, p));
        }

        // Straight lines from the current position through the points.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            var points = new[] { target.position }.Concat(path).ToArray();
            var length = 0f;
            for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
            Tweener tween = null;
            tween = DOTween.To(target, duration, p =>
            {
                var left = p * length;
                for (int i = 1; i < points.Length; i++)
                {
                    var leg = points[i] - points[i - 1];
                    if (left > leg.magnitude && i < points.Length - 1) { left -= leg.magnitude; continue; }
                    target.position = points[i - 1] + leg * (leg.magnitude > 0 ? Math.Min(1, left / leg.magnitude) : 0);
                    if (tween.lookAt && leg.magnitude > 0)
                        target.rotation = Quaternion.Euler(-(float)Math.Asin(leg.y / leg.magnitude) * Mathf.Rad2Deg, (float)Math.Atan2(leg.x, leg.z) * Mathf.Rad2Deg, 0);
                    break;
                }
            });
            tween.pathLength = length;
            return tween;
        }

        public static void DOKill(this Component target, bool complete = false)
        {
            // complete is ignored here. Tweens are only marked killed and dropped at the next
            // step, without jumping to their end as DOTween does.
            foreach (var t in DOTween.tweens.Where(t => t.target == (object)target)) t.killed = true;
        }

        public static void Play(this Tween t) { if (t != null) t.paused = false; }
        public static void Pause(this Tween t) { if (t != null) t.paused = true; }
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.killed = true; }
    }
}
