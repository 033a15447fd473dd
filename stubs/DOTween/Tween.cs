// Stand-in for DOTween's Tween, Tweener, TweenerCore and Sequence (DG.Tweening): timing, loops, easing, nested tweens and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const float EPS = 0.0001f;

        public object id;
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isRelative;
        /// <summary>
        /// Only these two callbacks exist here; DOTween tweens also take OnStart, OnPlay, OnPause,
        /// OnStepComplete and OnKill.
        /// </summary>
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;

        internal bool playing;
        internal bool killed;
        internal bool isComplete;
        internal Sequence parent;
        internal float elapsed;
        internal int curLoop;
        float delayLeft = -1f;

        internal int LoopCount { get { return loops < 0 && parent != null ? 1 : loops; } }

        internal float FullDuration
        {
            get { return LoopCount < 0 ? float.PositiveInfinity : duration * LoopCount; }
        }

        internal void Advance(float dt)
        {
            if (killed || isComplete) return;
            if (target is UnityEngine.Object o && o == null)
            {
                Kill(false);
                return;
            }
            if (delayLeft < 0f) delayLeft = delay;
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > EPS) return;
                dt = Math.Max(0f, -delayLeft);
                delayLeft = 0f;
            }
            Goto(Math.Min(elapsed + dt, FullDuration));
            if (isComplete && autoKill && parent == null) Kill(false);
        }

        internal void Goto(float t)
        {
            float full = FullDuration;
            if (t > full) t = full;
            if (t < 0f) t = 0f;
            bool end = t >= full - EPS;
            bool forward = t >= elapsed;
            int target = LoopAt(t, end);
            if (forward)
            {
                while (curLoop < target)
                {
                    RenderLoop(curLoop, duration, true);
                    if (killed) return;
                    curLoop++;
                    LoopStarted();
                }
            }
            else
            {
                curLoop = target;
            }
            float local = end ? duration : Math.Max(0f, Math.Min(duration, t - curLoop * duration));
            RenderLoop(curLoop, local, forward);
            if (killed) return;
            elapsed = t;
            if (onUpdate != null) onUpdate();
            if (end && forward && !isComplete)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
            }
        }

        int LoopAt(float t, bool end)
        {
            int count = LoopCount;
            if (duration <= 0f) return end && count > 0 ? count - 1 : 0;
            int k = (int)Math.Floor((t + EPS) / duration);
            if (count > 0 && k > count - 1) k = count - 1;
            return k;
        }

        void RenderLoop(int loop, float local, bool forward)
        {
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            float p = backwards ? duration - local : local;
            float f = duration > 0f ? EaseManager.Evaluate(ease, p / duration) : 1f;
            Render(f, p, loop, forward && !backwards);
        }

        internal abstract void Render(float easedFraction, float position, int loop, bool forward);

        internal virtual void LoopStarted() { }

        internal void ResetForLoop()
        {
            elapsed = 0f;
            curLoop = 0;
            isComplete = false;
            LoopStarted();
        }

        internal bool Playing()
        {
            return !killed && playing && !isComplete;
        }

        internal void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !isComplete && LoopCount > 0) Goto(FullDuration);
            killed = true;
            playing = false;
            DOTween.Unregister(this);
        }
    }

    public abstract class Tweener : Tween
    {
        bool startedUp;

        // Instance forms as well: some callers use them without `using DG.Tweening`.
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal override void Render(float easedFraction, float position, int loop, bool forward)
        {
            if (!startedUp)
            {
                startedUp = true;
                Startup();
            }
            Apply(loopType == LoopType.Incremental ? easedFraction + loop : easedFraction);
        }

        internal abstract void Startup();

        internal abstract void Apply(float fraction);
    }

    internal sealed class CustomTweener : Tweener
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal CustomTweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup(); }

        internal override void Apply(float fraction) { apply(fraction); }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float lastPosition;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            float at = lastPosition;
            Insert(at, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t.killed || t.parent != null) return this;
            DOTween.Unregister(t);
            t.parent = this;
            t.playing = true;
            float start = atPosition + t.delay;
            t.delay = 0f;
            Add(new Item { time = start, tween = t });
            duration = Math.Max(duration, start + t.FullDuration);
            lastPosition = atPosition;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            lastPosition = duration;
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(duration, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (callback == null) return this;
            Add(new Item { time = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            lastPosition = atPosition;
            return this;
        }

        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].time > item.time) i--;
            items.Insert(i, item);
        }

        internal override void LoopStarted()
        {
            if (loopType == LoopType.Yoyo && curLoop % 2 == 1) return;
            foreach (Item item in items)
            {
                item.fired = false;
                if (item.tween != null) item.tween.ResetForLoop();
            }
        }

        internal override void Render(float easedFraction, float position, int loop, bool forward)
        {
            float p = duration > 0f ? easedFraction * duration : 0f;
            if (forward)
            {
                for (int i = 0; i < items.Count && !killed; i++)
                {
                    Item item = items[i];
                    if (p < item.time - EPS) break;
                    if (item.callback != null)
                    {
                        if (!item.fired)
                        {
                            item.fired = true;
                            item.callback();
                        }
                    }
                    else if (!item.tween.killed && !item.tween.isComplete && !IsDead(item.tween))
                    {
                        item.tween.Goto(p - item.time);
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && !killed; i--)
                {
                    Item item = items[i];
                    if (item.tween == null || item.tween.killed || IsDead(item.tween)) continue;
                    if (item.tween.elapsed > 0f || item.tween.isComplete)
                        item.tween.Goto(Math.Max(0f, p - item.time));
                }
            }
        }

        static bool IsDead(Tween t)
        {
            return t.target is UnityEngine.Object o && o == null;
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly Func<T1, T2, float, T1> lerp;
        readonly Func<T1, T2, T2> add;
        T1 startValue;
        T2 endValue;
        internal bool alphaOnly;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp, Func<T1, T2, T2> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (isRelative) endValue = add(startValue, endValue);
        }

        internal override void Apply(float fraction)
        {
            if (alphaOnly)
            {
                Color c = (Color)(object)getter();
                float a0 = ((Color)(object)startValue).a;
                float a1 = ((Color)(object)endValue).a;
                c.a = a0 + (a1 - a0) * fraction;
                setter((T1)(object)c);
                return;
            }
            setter(lerp(startValue, endValue, fraction));
        }
    }
}
