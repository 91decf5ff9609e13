// Stand-in for DOTween's ease equations (tween library): the curves of the Ease values the game uses.
using System;

namespace DG.Tweening
{
    internal static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f) return 1f;
            float t = time / duration;
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
                        : ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
                case Ease.OutQuint:
                {
                    float u = 1f - t;
                    return 1f - u * u * u * u * u;
                }
                case Ease.OutBack:
                {
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                }
                // Every Ease value not listed above falls back to OutQuad in this stub, unlike
                // DOTween, which evaluates each Ease by its own curve.
                default:
                    // DOTween's default ease: OutQuad.
                    return t * (2f - t);
            }
        }
    }
}
