// Stand-in for DOTween's UI and audio modules (tween library): Image fill, Graphic colour, anchored position and AudioSource volume tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each of these shortcuts returns a plain Tweener in this stub, whereas DOTween's own versions
    /// return a TweenerCore typed with the value and its options, such as TweenerCore&lt;float,
    /// float, FloatOptions&gt; for DOFillAmount.
    /// </summary>
    public static class DOTweenModuleUI
    {
        // The end value is clamped to 0..1, as DOTween does.
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            if (endValue > 1f) endValue = 1f;
            else if (endValue < 0f) endValue = 0f;
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.fillAmount,
                f => target.fillAmount = TweenMath.Lerp(start, endValue, f));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = default;
            return ShortcutExtensions.Make(target, duration, () => start = target.color,
                f => target.color = TweenMath.Lerp(start, endValue, f));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.anchoredPosition.y, f =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.anchoredPosition = p;
            });
        }
    }

    public static class DOTweenModuleAudio
    {
        // The end volume is clamped to 0..1, as DOTween does.
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            if (endValue > 1f) endValue = 1f;
            else if (endValue < 0f) endValue = 0f;
            float start = 0f;
            return ShortcutExtensions.Make(target, duration, () => start = target.volume,
                f => target.volume = TweenMath.Lerp(start, endValue, f));
        }
    }
}
