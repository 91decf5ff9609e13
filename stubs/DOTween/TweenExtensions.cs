// Stand-in for DOTween's TweenExtensions (tween library): controlling a tween after creation.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // A killed tween never calls OnComplete, unless complete is true (it then jumps to its end first).
        // A null, already killed or nested tween is ignored, as in DOTween.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.sequenceParent != null) return;
            if (complete) t.DoComplete();
            t.DoKill();
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.sequenceParent == null && !t.isComplete) t.isPlaying = true;
            return t;
        }
    }
}
