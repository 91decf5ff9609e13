/*
 * Extension methods for a component type test and a DOTween tweening query on transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DG.Tweening {
    public static class DOTweenAnimationExtensions {
        /// <summary>
        /// True for T itself, subclasses and implemented interfaces; false when t is null.
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(this Component t) {
            return t is T;
        }

        public static bool IsTweening(this Transform t) => DOTween.IsTweening(t);


    }
}
