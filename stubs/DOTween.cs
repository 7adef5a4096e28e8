// Stand-in for the DOTween tweening library: the Transform and Image shortcuts the scripts use,
// tween settings (ease, delay, loops, completion callback) and the DOTweenAnimation component.
// Tweens advance in the host's player loop, reach their end values, and stop if their target is
// destroyed.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and InQuad exist in this stub, while DOTween's Ease has many more curves.
    /// </summary>
    public enum Ease { Linear, InQuad }

    /// <summary>
    /// This stub has no Incremental member, unlike DOTween's LoopType.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease? ease;
        internal TweenCallback onComplete;
        internal Action capture;          // reads the start value, once the delay is over
        internal Action<float> apply;     // sets the value for a progress of 0..1 through one loop
        internal bool shake;              // progress is passed raw (no ease)
        float elapsed;
        bool begun;
        internal bool finished;

        float Eased(float t)
        {
            if (shake) return t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                default: return t * (2 - t); // DOTween's default, OutQuad
            }
        }

        float LoopProgress(int loop, float fraction)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - fraction : fraction;
        }

        /// <summary>One step of the player loop.</summary>
        internal void Advance(float dt)
        {
            if (finished) return;
            if (target == null) { finished = true; return; }
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            if (!begun)
            {
                begun = true;
                capture?.Invoke();
            }
            elapsed += dt;
            bool infinite = loops < 0;
            int count = infinite ? int.MaxValue : Math.Max(loops, 1);
            if (duration <= 0 || (!infinite && elapsed >= duration * count - 1e-5f))
            {
                apply(Eased(LoopProgress(count - 1, 1)));
                finished = true;
                if (onComplete != null)
                {
                    try { onComplete(); }
                    catch (Exception e) { Engine.LogException(e, "tween OnComplete on " + target.name); }
                }
                return;
            }
            int loop = (int)(elapsed / duration);
            float fraction = (elapsed - loop * duration) / duration;
            apply(Eased(LoopProgress(loop, fraction)));
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
            Engine.tweens.Add(this);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Linear and InQuad are followed; without SetEase it is DOTween's OutQuad.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>-1 loops forever; Yoyo plays every other loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.position,
                t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localPosition,
                t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localPosition.x, t =>
            {
                Vector3 p = target.localPosition;
                p.x = from + (endValue - from) * t;
                target.localPosition = p;
            });
        }

        /// <summary>Scales all three axes to endValue.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            Vector3 to = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration, () => from = target.localScale,
                t => target.localScale = Vector3.Lerp(from, to, t));
        }

        /// <summary>
        /// This stub ignores randomness and snapping. DOTween uses randomness to vary each shake's
        /// direction and snapping to round positions to whole numbers.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return Shake(target, duration, new Vector3(strength, strength, 0), vibrato, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return Shake(target, duration, strength, vibrato, fadeOut);
        }

        /// <summary>Shakes localPosition around where it was (no random numbers are drawn, so the
        /// game's Random sequence is untouched) and ends exactly there.</summary>
        static Tweener Shake(Transform target, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            Vector3 from = default(Vector3);
            var tween = new Tweener(target, duration, () => from = target.localPosition, t =>
            {
                if (t >= 1) { target.localPosition = from; return; }
                double angle = t * Math.Max(vibrato, 1) * 2 * Math.PI;
                float size = fadeOut ? 1 - t : 1;
                target.localPosition = from + new Vector3(
                    strength.x * (float)Math.Sin(angle) * size,
                    strength.y * (float)Math.Cos(angle) * size,
                    0);
            });
            tween.shake = true;
            return tween;
        }

        /// <summary>Fades the image's alpha to endValue.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.color.a, t =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * t;
                target.color = c;
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.fillAmount,
                t => target.fillAmount = from + (endValue - from) * t);
        }
    }

    /// <summary>An Inspector-built tween on an object; here its controls do nothing.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPause() { }
        public void DORestart(bool fromHere = false) { }
    }
}
