// Stand-in for DOTween's TweenSettingsExtensions (tween library): callbacks, ease, loops, update type and Sequence.Append.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.easeType = ease;
            return t;
        }

        // Every update type runs after the frame's Updates here; the setting is kept.
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            if (t != null && t.active) t.updateType = updateType;
            return t;
        }

        // -1 loops forever; each loop restarts from the start values. Ignored once the tween has started
        // or is nested, as in DOTween.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null || !t.active || t.startupDone || t.sequenceParent != null) return t;
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        // Adds a tween at the end of the sequence; the sequence runs it from then on.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || !s.active || t == null || !t.active || t.sequenceParent != null || t == s) return s;
            TweenManager.Detach(t);
            s.Add(t, s.duration);
            return s;
        }
    }
}
