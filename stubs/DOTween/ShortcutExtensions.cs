// Stand-in for DOTween's Transform shortcuts (tween library): move, rotate, scale and path tweens that write their target every frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    // Each tween reads its start value when it starts; an axis tween changes only its axis, so other
    // movement of the object goes on.
    public static class ShortcutExtensions
    {
        // Kills the running tweens whose target is this component, as DOTween.KillAll does.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillAll(complete, target);
        }

        // ---- position ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = default;
            return Make(target, duration, () => start = target.position,
                f => target.position = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.position.y, f =>
            {
                Vector3 p = target.position;
                p.y = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.position = p;
            });
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.position.z, f =>
            {
                Vector3 p = target.position;
                p.z = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = default;
            return Make(target, duration, () => start = target.localPosition,
                f => target.localPosition = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.x, f =>
            {
                Vector3 p = target.localPosition;
                p.x = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.y, f =>
            {
                Vector3 p = target.localPosition;
                p.y = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.z, f =>
            {
                Vector3 p = target.localPosition;
                p.z = TweenMath.Snap(TweenMath.Lerp(start, endValue, f), snapping);
                target.localPosition = p;
            });
        }

        // ---- rotation (euler angles) ----

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = default, change = default;
            return Make(target, duration, () =>
            {
                start = target.eulerAngles;
                change = RotationChange(start, endValue, mode);
            }, f => target.rotation = f >= 1f ? Quaternion.Euler(endValue) : Quaternion.Euler(start + change * f));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = default, change = default;
            return Make(target, duration, () =>
            {
                start = target.localEulerAngles;
                change = RotationChange(start, endValue, mode);
            }, f => target.localRotation = f >= 1f ? Quaternion.Euler(endValue) : Quaternion.Euler(start + change * f));
        }

        // Fast: each axis takes the short way (at most 180 degrees); FastBeyond360: the full difference.
        static Vector3 RotationChange(Vector3 start, Vector3 end, RotateMode mode)
        {
            Vector3 d = end - start;
            if (mode == RotateMode.Fast)
            {
                d.x = ShortAngle(d.x);
                d.y = ShortAngle(d.y);
                d.z = ShortAngle(d.z);
            }
            return d;
        }

        static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a < -180f) a += 360f;
            return a;
        }

        // ---- scale ----

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return Make(target, duration, () => start = target.localScale,
                f => target.localScale = TweenMath.Lerp(start, endValue, f));
        }

        // ---- path ----

        // Moves the world position through the waypoints, starting from where the object is when the
        // tween starts, at an even speed along the path.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = null;
            float[] lengths = null;
            float total = 0f;
            Vector3[] waypoints = path == null ? new Vector3[0] : (Vector3[])path.Clone();
            return Make(target, duration, () =>
            {
                points = new Vector3[waypoints.Length + 1];
                points[0] = target.position;
                Array.Copy(waypoints, 0, points, 1, waypoints.Length);
                lengths = new float[points.Length - 1];
                total = 0f;
                for (int i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = (points[i + 1] - points[i]).magnitude;
                    total += lengths[i];
                }
            }, f =>
            {
                if (lengths.Length == 0) return;
                if (f >= 1f || total <= 0f)
                {
                    target.position = f >= 1f ? points[points.Length - 1] : points[0];
                    return;
                }
                float dist = f * total;
                int seg = 0;
                while (seg < lengths.Length - 1 && dist > lengths[seg])
                {
                    dist -= lengths[seg];
                    seg++;
                }
                float u = lengths[seg] > 0f ? Math.Max(0f, Math.Min(1f, dist / lengths[seg])) : 1f;
                // Each segment's share of the time comes from the straight distance between its
                // two points, and resolution is never read. On a CatmullRom path the speed
                // therefore changes along curved segments. DOTween uses resolution to sample the
                // curves when it measures the path.
                target.position = pathType == PathType.CatmullRom ? CatmullRom(points, seg, u) : TweenMath.Lerp(points[seg], points[seg + 1], u);
            });
        }

        static Vector3 CatmullRom(Vector3[] p, int seg, float u)
        {
            Vector3 p0 = p[Math.Max(seg - 1, 0)], p1 = p[seg], p2 = p[seg + 1], p3 = p[Math.Min(seg + 2, p.Length - 1)];
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }

        // ---- common ----

        internal static Tweener Make(object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.startup = startup;
            t.apply = apply;
            return TweenManager.Add(t, target, duration);
        }
    }
}
