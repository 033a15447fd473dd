// Stand-in for DOTween's TweenSettingsExtensions, TweenExtensions and ShortcutExtensions (DG.Tweening): chained settings, control and Transform shortcuts.
using System;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        /// <summary>
        /// The flag is ignored here; in DOTween a recyclable tween is kept for reuse after it is
        /// killed.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (!t.killed) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        // Sends the tween back to its start, where it waits paused.
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            // includeDelay is ignored and a delay already waited is not restored, whereas
            // DOTween's Rewind(true) makes the tween wait its delay again.
            if (t.killed) return;
            t.Goto(0f);
            t.playing = false;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(Transform target, Tweener t)
        {
            t.target = target;
            return DOTween.Make(t);
        }

        static Tweener Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(target, new TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions>(getter, setter, endValue, duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b));
        }

        static Tweener Float(Transform target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(target, new TweenerCore<float, float, Plugins.Options.FloatOptions>(getter, setter, endValue, duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b));
        }

        /// <summary>
        /// snapping is ignored here and in the other shortcuts; when it is true, DOTween rounds
        /// every tweened value to a whole number.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            // WorldAxisAdd is handled like LocalAxisAdd, adding to the local Euler angles, while
            // DOTween adds the rotation around world axes.
            bool add = mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd;
            bool useLocal = local || add;
            Vector3 from = Vector3.zero, to = Vector3.zero;
            CustomTweener t = null;
            t = new CustomTweener(duration, () =>
            {
                from = useLocal ? target.localEulerAngles : target.eulerAngles;
                if (add || t.isRelative)
                    to = from + endValue;
                else if (mode == RotateMode.Fast)
                    to = new Vector3(from.x + Shortest(from.x, endValue.x), from.y + Shortest(from.y, endValue.y), from.z + Shortest(from.z, endValue.z));
                else
                    to = endValue;
            }, f =>
            {
                Vector3 e = from + (to - from) * f;
                if (useLocal) target.localEulerAngles = e;
                else target.eulerAngles = e;
            });
            return Make(target, t);
        }

        static float Shortest(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>
        /// elasticity is ignored and the motion is a sine of vibrato half-waves fading to zero,
        /// unlike DOTween's keyframed punch.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Make(target, new CustomTweener(duration, () => from = target.localPosition, f =>
            {
                float wave = f >= 1f ? 0f : Mathf.Sin(f * Mathf.PI * Math.Max(1, vibrato)) * (1f - f);
                target.localPosition = from + punch * wave;
            }));
        }

        /// <summary>
        /// vibrato and randomness are ignored and the seed is fixed at 1, so each shake draws the
        /// same sequence of angles; DOTween picks fresh random directions.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            System.Random rnd = new System.Random(1);
            return Make(target, new CustomTweener(duration, () => from = target.localPosition, f =>
            {
                if (f >= 1f)
                {
                    target.localPosition = from;
                    return;
                }
                double a = rnd.NextDouble() * Math.PI * 2;
                float r = strength * (1f - f);
                target.localPosition = from + new Vector3((float)Math.Cos(a) * r, (float)Math.Sin(a) * r, 0f);
            }));
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            Vector3 from = Vector3.zero;
            System.Random rnd = new System.Random(1);
            return Make(target, new CustomTweener(duration, () => from = target.localEulerAngles, f =>
            {
                if (f >= 1f)
                {
                    target.localEulerAngles = from;
                    return;
                }
                float k = (float)(rnd.NextDouble() * 2 - 1) * (1f - f);
                target.localEulerAngles = from + strength * k;
            }));
        }
    }
}

// DOTween's Kill and IsPlaying are extension methods that do nothing on a null tween. They stand in
// the global namespace because a caller (IsoGestureController) names DG.Tweening types without its
// using line.
public static class DOTweenNullSafeExtensions
{
    public static void Kill(this DG.Tweening.Tween t, bool complete = false)
    {
        if (t != null) t.Kill(complete);
    }

    public static bool IsPlaying(this DG.Tweening.Tween t)
    {
        return t != null && t.Playing();
    }
}
