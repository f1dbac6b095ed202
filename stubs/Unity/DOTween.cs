// Stand-in for DOTween (DG.Tweening): tweens of scale, position, rotation, anchored position and
// alpha that run on the host's frame loop, end exactly at their end value after their duration in
// simulated time, then call OnComplete. Eases are linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutElastic, OutBounce }
    public enum RotateMode { Fast }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, delay, elapsed;
        internal bool started;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween
    {
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        public static int TotalPlayingTweens() { return tweens.Count; }

        internal static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Tweener t = new Tweener { target = target, get = get, set = set, to = to, duration = duration };
            tweens.Add(t);
            return t;
        }

        /// <summary>Host side: advances every tween; a tween whose target was destroyed is dropped.</summary>
        internal static void Step(float dt)
        {
            foreach (Tweener t in tweens.ToList())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                if (!t.started) { t.started = true; t.from = t.get(); }
                float k = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.duration);
                t.set(k >= 1 ? t.to : Vector3.LerpUnclamped(t.from, t.to, k));
                if (k < 1) continue;
                tweens.Remove(t);
                if (t.onComplete != null) Host.Run(() => t.onComplete());
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(Vector3.one * endValue, duration); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            // The snapping argument is ignored, so values are never rounded, unlike DOTween, which
            // snaps them to integers when it is true.
            return DOTween.To(t, () => new Vector3(t.anchoredPosition.y, 0, 0), v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v.x), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            return DOTween.To(image, () => new Vector3(image.color.a, 0, 0), v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }
    }
}
