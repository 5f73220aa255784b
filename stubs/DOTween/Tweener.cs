// Stand-in for DG.Tweening (DOTween): a tween runs on the stand-in's frames, linear for every Ease.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear }

    public delegate void TweenCallback();

    public class Tweener
    {
        static List<Tweener> running = new List<Tweener>();

        internal Object target;
        internal bool alive = true;
        System.Func<System.Action<float>> setup;
        System.Action<float> apply;
        float duration, elapsed;
        int loops = 1, loopsDone;
        LoopType loopType;
        bool unscaled;
        TweenCallback onComplete;

        // setup reads the start value at the first frame, as the tween starts, and returns the setter of 0..1
        internal Tweener(Object target, float duration, System.Func<System.Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            running.Add(this);
            // EngineHost.Reset drops every handler: hook again, once
            EngineHost.FrameEnded -= Tick;
            EngineHost.FrameEnded += Tick;
        }

        static void Tick()
        {
            foreach (Tweener t in running.ToArray())
            {
                if (t.alive) t.Step();
            }
            running.RemoveAll(t => !t.alive);
        }

        void Step()
        {
            if (!target)
            {
                alive = false;
                return;
            }
            if (apply == null) apply = setup();
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            while (elapsed >= duration)
            {
                if (loops != -1 && loopsDone + 1 >= loops)
                {
                    alive = false;
                    apply(Part(loopsDone, 1));
                    if (onComplete != null) onComplete();
                    return;
                }
                loopsDone++;
                elapsed -= duration;
                if (duration <= 0) break;
            }
            apply(Part(loopsDone, duration > 0 ? elapsed / duration : 1));
        }

        // Yoyo 的奇数圈倒着走
        float Part(int loop, float t)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t;
        }

        internal static void KillTarget(Object target)
        {
            foreach (Tweener t in running)
            {
                if (ReferenceEquals(t.target, target)) t.alive = false;
            }
        }

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener SetLoops(int loops)
        {
            return SetLoops(loops, LoopType.Restart);
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class TweenExtensions
    {
        // callers pass complete = false only
        public static void Kill(this Tweener t, bool complete = false)
        {
            // complete is ignored: unlike DOTween, true does not jump to the end or run
            // OnComplete.
            if (t != null) t.alive = false;
        }

        public static bool IsActive(this Tweener t)
        {
            return t != null && t.alive;
        }
    }
}
