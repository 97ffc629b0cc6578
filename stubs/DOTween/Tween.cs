// Working replacement for the DG.Tweening library, not its code: tweens, sequences, eases and loops
// with only the members that src/ calls, written from its callers (see shared/DESIGN.md and the README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InElastic,
        OutElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative;
        internal TweenCallback onComplete;
        internal Sequence owner;
        internal float duration;
        internal float elapsed;
        internal readonly int createdFrame = Time.frameCount;
        private bool started;
        private int loop;

        protected Tween()
        {
            DOTween.Driver.tweens.Add(this);
        }

        public float Duration(bool includeLoops = true)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal abstract bool Gone { get; }

        /// <summary>
        /// Takes the start value, on the first frame the tween plays.
        /// </summary>
        internal virtual void Begin()
        {
        }

        /// <summary>
        /// Sets the tweened value at an eased fraction of one loop.
        /// </summary>
        internal abstract void Apply(float fraction);

        /// <summary>
        /// Goes to a time counted from the start, loops included. A new loop first finishes the
        /// last one, and a restart goes back to the start.
        /// </summary>
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            int n = duration > 0 ? (int)(time / duration) : 0;
            if (loops >= 0 && n >= loops)
            {
                n = Math.Max(loops - 1, 0);
            }
            float fraction = duration > 0 ? Math.Min((time - n * duration) / duration, 1) : 1;
            if (n != loop)
            {
                Apply(Backward(loop) ? 0 : 1);
                if (loopType == LoopType.Restart)
                {
                    Apply(0);
                }
                loop = n;
            }
            Apply(Evaluate(Backward(n) ? 1 - fraction : fraction));
        }

        private bool Backward(int n)
        {
            return loopType == LoopType.Yoyo && n % 2 == 1;
        }

        private float Evaluate(float t)
        {
            const float period = 2 * MathF.PI / 3;
            if (t <= 0 || t >= 1)
            {
                return t;
            }
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.InElastic:
                    return -MathF.Pow(2, 10 * t - 10) * MathF.Sin((t * 10 - 10.75f) * period);
                case Ease.OutElastic:
                    return MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * period) + 1;
                default:
                    return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal object target;

        internal override bool Gone
        {
            get { return target is UnityEngine.Object obj && !obj; }
        }
    }

    internal sealed class Tweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T start;
        private T end;

        internal Tweener(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Begin()
        {
            start = getter();
            if (relative)
            {
                end = add(start, end);
            }
        }

        internal override void Apply(float fraction)
        {
            setter(lerp(start, end, fraction));
        }
    }

    /// <summary>
    /// A timeline of nested tweens that play only through it. Its timeline runs evenly unless an
    /// ease is set; a nested tween keeps its own ease, and its OnComplete runs as the timeline
    /// passes its end.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> items = new List<(float at, Tween tween)>();
        private float lastAppended;
        private float position;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween)
        {
            lastAppended = duration;
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(lastAppended, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            tween.owner = this;
            items.Add((atPosition, tween));
            duration = Math.Max(duration, atPosition + tween.Duration());
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override bool Gone
        {
            get { return items.Any(item => item.tween.Gone); }
        }

        /// <summary>
        /// Moves the nested tweens whose time spans the way from the last position to this one,
        /// in timeline order going forward and in reverse going back.
        /// </summary>
        internal override void Apply(float fraction)
        {
            float to = fraction * duration;
            float low = Math.Min(position, to), high = Math.Max(position, to);
            IEnumerable<(float at, Tween tween)> order = to >= position ? items : Enumerable.Reverse(items);
            foreach ((float at, Tween tween) in order.ToList())
            {
                if (at <= high && at + tween.Duration() >= low)
                {
                    tween.Goto(Math.Clamp(to - at, 0, tween.Duration()));
                    if (position < at + tween.Duration() && to >= at + tween.Duration())
                    {
                        tween.onComplete?.Invoke();
                    }
                }
            }
            position = to;
        }
    }

    /// <summary>
    /// The hidden object that advances the tweens once a frame, after the updates.
    /// </summary>
    internal sealed class TweenDriver : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void LateUpdate()
        {
            foreach (Tween tween in tweens.Where(t => t.owner == null && t.createdFrame < Time.frameCount).ToList())
            {
                if (tween.Gone)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                bool done = tween.loops >= 0 && tween.elapsed >= tween.Duration() - 0.0001f;
                tween.Goto(done ? tween.Duration() : tween.elapsed);
                if (done)
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
            tweens.RemoveAll(t => t.owner != null);
        }
    }
}
