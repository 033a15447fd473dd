// Stand-in for DOTween (DG.Tweening): the DOTween static entry point, its enums and delegates; tweens advance on UnityEngine.Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these curves exist here; DOTween's Ease also has InOutSine, InOutQuad, the Flash eases
    /// and others.
    /// </summary>
    public enum Ease
    {
        Linear, InSine, OutSine, InQuad, OutQuad, InCubic, OutCubic, OutQuart, InQuint, OutQuint,
        InExpo, OutExpo, InCirc, OutCirc, OutBack, InOutBack, OutElastic, OutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>
    /// DOTween's AutoPlay also has AutoPlaySequences and AutoPlayTweeners, which this stub lacks.
    /// </summary>
    public enum AutoPlay { None, All }

    public static class DOTween
    {
        public static AutoPlay defaultAutoPlay = AutoPlay.All;

        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;
        static int lastFrame;

        /// <summary>
        /// When Time.frameCount falls below the last value seen, every registered tween is dropped
        /// without its callbacks; DOTween has no such reset.
        /// </summary>
        static void CheckEngineReset()
        {
            if (Time.frameCount < lastFrame) active.Clear();
            lastFrame = Time.frameCount;
        }

        internal static void Register(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.Frame += Update;
            }
            CheckEngineReset();
            active.Add(t);
            t.playing = defaultAutoPlay == AutoPlay.All;
        }

        internal static void Unregister(Tween t)
        {
            active.Remove(t);
        }

        static void Update(float deltaTime)
        {
            CheckEngineReset();
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !t.playing)
                    continue;
                try
                {
                    t.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogError("DOTween: a tween was killed after an error in it or in its callbacks: " + e);
                    t.Kill(false);
                }
            }
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Register(s);
            return s;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0f, 0f, 0f, endValue), duration,
                (a, b, f) => a + (b - a) * f, (a, b) => a + b);
            t.alphaOnly = true;
            return Make(t);
        }

        internal static T Make<T>(T t) where T : Tween
        {
            Register(t);
            return t;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId)))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                t.Kill(complete);
                n++;
            }
            active.Clear();
            return n;
        }

        public static int PauseAll()
        {
            int n = 0;
            foreach (Tween t in active)
            {
                if (t.playing) n++;
                t.playing = false;
            }
            return n;
        }

        public static int PlayAll()
        {
            int n = 0;
            foreach (Tween t in active)
            {
                if (!t.playing && !t.isComplete) n++;
                t.playing = true;
            }
            return n;
        }

        public static List<Tween> TweensById(object id, bool playingOnly = false)
        {
            List<Tween> list = null;
            foreach (Tween t in active)
            {
                if (!t.killed && Equals(t.id, id) && (!playingOnly || t.playing))
                {
                    if (list == null) list = new List<Tween>();
                    list.Add(t);
                }
            }
            return list;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
}
