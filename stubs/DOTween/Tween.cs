// Stand-in for DOTween (tween library): Tween, Tweener, TweenerCore and Sequence of a small real tween engine driven by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;              // -1 = infinite; each loop restarts from the start values
        internal Ease easeType = Ease.Unset;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool autoKill = true;
        internal bool active = true;          // false once killed
        internal bool isPlaying = true;
        internal bool isComplete;
        internal Sequence sequenceParent;     // set when nested in a Sequence
        internal float sequenceStart;         // start time inside the parent sequence
        internal bool doneThisLoop;           // nested: reached its end in the parent's current loop
        internal bool startupDone;
        internal bool playedOnce;             // OnStart fired
        internal float elapsed;               // position inside the current loop
        internal int completedLoops;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal Tween()
        {
        }

        // Captures the start values (called when the tween first plays, as DOTween does).
        internal abstract void Startup();

        // Sets the animated values for a position (0..duration) inside one loop.
        internal abstract void Render(float position);

        // Goes back to the start of a loop.
        internal virtual void Rewind() { Render(0f); }

        internal abstract bool TargetGone();

        internal static bool IsDestroyed(object o)
        {
            return o is UnityEngine.Object uo && uo == null;
        }

        // ---- safe-mode wrappers: an error in a getter/setter kills the tween, an error in a callback is
        // logged and the tween goes on (DOTween's safe mode). ----

        internal bool SafeStartup()
        {
            if (startupDone) return true;
            try
            {
                Startup();
                startupDone = true;
                return true;
            }
            catch (Exception e)
            {
                SafeModeError(e);
                return false;
            }
        }

        internal bool SafeRender(float position)
        {
            try
            {
                Render(position);
                return true;
            }
            catch (Exception e)
            {
                SafeModeError(e);
                return false;
            }
        }

        internal bool SafeRewind()
        {
            try
            {
                Rewind();
                return true;
            }
            catch (Exception e)
            {
                SafeModeError(e);
                return false;
            }
        }

        void SafeModeError(Exception e)
        {
            UnityEngine.Debug.LogWarning("DOTween safe mode: a tween's target or field is missing, the tween is killed (" + e.GetType().Name + ": " + e.Message + ")");
            Root().DoKill();
        }

        internal Tween Root()
        {
            Tween t = this;
            while (t.sequenceParent != null) t = t.sequenceParent;
            return t;
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween safe mode: an error inside a tween callback was taken care of: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        // ---- playing ----

        // One frame of a tween that is not nested.
        internal void Step(float dt)
        {
            if (TargetGone())
            {
                DoKill();
                return;
            }
            if (!SafeStartup()) return;
            if (!playedOnce)
            {
                playedOnce = true;
                Fire(onStart);
                if (!active) return;
            }
            elapsed += dt;
            while (true)
            {
                if (elapsed < duration)
                {
                    if (!SafeRender(elapsed)) return;
                    Fire(onUpdate);
                    return;
                }
                if (!SafeRender(duration)) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
                {
                    Fire(onUpdate);
                    if (!active) return;
                    Finish();
                    return;
                }
                elapsed -= duration;
                if (!SafeRewind()) return;
                if (duration <= 0f)
                {
                    elapsed = 0f;
                    Fire(onUpdate);
                    return;
                }
            }
        }

        void Finish()
        {
            isComplete = true;
            isPlaying = false;
            Fire(onComplete);
            if (autoKill && active) DoKill();
        }

        // Jumps to the end (Kill(true)): the end values are set, then OnComplete is called.
        internal void DoComplete()
        {
            if (isComplete) return;
            if (!SafeStartup()) return;
            if (!SafeRender(duration)) return;
            Finish();
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;   // eased fraction 0..1 (exactly 1 at the end)

        internal Tweener()
        {
        }

        internal override void Startup() { startup?.Invoke(); }

        internal override void Render(float position)
        {
            float f = position >= duration ? 1f : EaseCurve.Evaluate(easeType, position, duration);
            apply(f);
        }

        internal override bool TargetGone() { return IsDestroyed(target); }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore()
        {
        }
    }
}

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void Add(Tween t, float atTime)
        {
            t.sequenceParent = this;
            t.sequenceStart = atTime;
            t.isPlaying = false;
            children.Add(t);
            duration = Math.Max(duration, atTime + t.duration);
        }

        internal override void Startup() { }

        internal override void Render(float position)
        {
            foreach (Tween child in children.ToArray())
            {
                if (child.doneThisLoop || position < child.sequenceStart) continue;
                if (!child.startupDone)
                {
                    child.Startup();
                    child.startupDone = true;
                }
                if (!child.playedOnce)
                {
                    child.playedOnce = true;
                    Fire(child.onStart);
                }
                float local = Math.Min(position - child.sequenceStart, child.duration);
                child.Render(local);
                Fire(child.onUpdate);
                if (local >= child.duration)
                {
                    child.doneThisLoop = true;
                    Fire(child.onComplete);
                }
                if (!active) return;
            }
        }

        // Loop restart: the started children go back to their start values, last first.
        internal override void Rewind()
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                Tween child = children[i];
                if (child.startupDone) child.Rewind();
                child.doneThisLoop = false;
            }
        }

        internal override bool TargetGone()
        {
            foreach (Tween child in children)
                if (child.TargetGone()) return true;
            return false;
        }
    }
}
