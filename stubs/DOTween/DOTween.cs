// Stand-in for DOTween's DOTween class and tween manager (tween library): creates tweens and runs them each frame on EngineLoop.TweenTick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Settings live in the stand-in's code (safe mode on, default ease OutQuad): nothing to set up.
        public static void Init()
        {
            // Touching TweenManager runs its static constructor, which hooks the engine tick;
            // unlike DOTween, whose Init takes recycling, safe-mode and log-behaviour arguments
            // and returns an IDOTweenInit, this stub takes none and returns nothing.
            TweenManager.EnsureHooked();
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            TweenerCore<float, float, FloatOptions> t = new TweenerCore<float, float, FloatOptions>();
            float start = 0f;
            t.startup = () => start = getter();
            t.apply = f => setter(TweenMath.Lerp(start, endValue, f));
            return TweenManager.Add(t, null, duration);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            TweenerCore<int, int, NoOptions> t = new TweenerCore<int, int, NoOptions>();
            int start = 0;
            t.startup = () => start = getter();
            t.apply = f => setter(f >= 1f ? endValue : (int)Math.Round(start + (endValue - start) * (double)f));
            return TweenManager.Add(t, null, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = new TweenerCore<Color, Color, ColorOptions>();
            Color start = default;
            t.startup = () => start = getter();
            t.apply = f => setter(TweenMath.Lerp(start, endValue, f));
            return TweenManager.Add(t, null, duration);
        }

        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence(), null, 0f);
        }

        // True while a live tween animates this target, including a tween nested in a live Sequence that
        // has not finished its part yet.
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            // This stub matches only a tween's target, by reference, unlike DOTween, which also
            // matches a tween's id here.
            return TweenManager.IsTweening(targetOrId, alsoCheckIfIsPlaying);
        }

        // Kills every running tween (with complete, each first jumps to its end and calls OnComplete).
        public static int KillAll(bool complete = false)
        {
            return TweenManager.KillAll(complete);
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            // Tweens advance only on EngineLoop.TweenTick in this stub, unlike DOTween, which
            // updates them from its own DOTweenComponent object.
            EngineLoop.TweenTick += Update;
            EngineLoop.Resetting += Clear;
        }

        internal static void EnsureHooked()
        {
        }

        internal static T Add<T>(T t, object target, float duration) where T : Tween
        {
            t.target = target;
            t.duration = duration < 0f ? 0f : duration;
            tweens.Add(t);
            return t;
        }

        // A tween nested in a Sequence is run by the Sequence.
        internal static void Detach(Tween t)
        {
            tweens.Remove(t);
        }

        // Tweens created during this tick (from callbacks) first run next frame.
        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.isPlaying || t.sequenceParent != null) continue;
                try
                {
                    t.Step(dt);
                }
                catch (Exception e)
                {
                    EngineLoop.Report(e);
                    t.DoKill();
                }
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }

        internal static int KillAll(bool complete, object target = null)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null || (target != null && !ReferenceEquals(t.target, target))) continue;
                if (complete) t.DoComplete();
                t.DoKill();
                count++;
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        internal static bool IsTweening(object target, bool alsoCheckIfIsPlaying)
        {
            if (target == null) return false;
            foreach (Tween t in tweens)
            {
                if (!t.active || t.sequenceParent != null) continue;
                if (alsoCheckIfIsPlaying && !t.isPlaying) continue;
                if (Animates(t, target)) return true;
            }
            return false;
        }

        static bool Animates(Tween t, object target)
        {
            if (t is Sequence s)
            {
                foreach (Tween child in s.children)
                    if (!child.doneThisLoop && Animates(child, target)) return true;
                return false;
            }
            return ReferenceEquals(t.target, target);
        }

        static void Clear()
        {
            foreach (Tween t in tweens) t.DoKill();
            tweens.Clear();
        }
    }

    internal static class TweenMath
    {
        internal static float Lerp(float a, float b, float f)
        {
            return f >= 1f ? b : a + (b - a) * f;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f)
        {
            return f >= 1f ? b : new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }

        internal static Color Lerp(Color a, Color b, float f)
        {
            return f >= 1f ? b : new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
        }

        internal static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }
    }
}
