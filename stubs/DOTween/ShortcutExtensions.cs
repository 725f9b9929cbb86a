// Stand-in for DOTween's shortcut extension methods (DG.Tweening.ShortcutExtensions): the DO... calls on
// Transform, Material and Component that start a tween of one of their values, as the game calls them.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        private static Tweener To<T>(object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return DOTween.Add(new Tweener(target, duration, () => start = get(), f => set(lerp(start, end, f))));
        }

        private static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
        private static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
        private static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }

        private static Tweener Move(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            return To(t, duration, get, v => set(Snap(v, snapping)), end, Vector3.LerpUnclamped);
        }

        private static Tweener Axis(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration, bool snapping)
        {
            return To(t, duration, () => get()[axis], v => { Vector3 p = get(); p[axis] = Snap(v, snapping); set(p); }, end, Lerp);
        }

        private static Tweener Rotate(Transform t, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, float duration, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360)
                return To(t, duration, () => get().eulerAngles, v => set(Quaternion.Euler(v)), end, Vector3.LerpUnclamped);
            // Every mode but FastBeyond360 turns to the given angles here, so WorldAxisAdd and
            // LocalAxisAdd do not add to the current rotation as they do in DOTween.
            return To(t, duration, get, set, Quaternion.Euler(end), Quaternion.SlerpUnclamped);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        }

        /// <summary>Shakes the local position: vibrato swings a second, each about opposite the last (off by up to
        /// randomness degrees) in the x-y plane, strength far (less and less with fadeOut); it ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero, offset = Vector3.zero;
            int swing = -1;
            Tweener tween = DOTween.Add(new Tweener(target, duration, () => origin = target.localPosition, f =>
            {
                if (f >= 1) { target.localPosition = origin; return; }
                int now = (int)(f * duration * Math.Max(vibrato, 1));
                if (now != swing)
                {
                    swing = now;
                    double angle = (now * 180 + (random.NextDouble() * 2 - 1) * randomness) * Math.PI / 180;
                    offset = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0) * strength;
                }
                target.localPosition = Snap(origin + offset * (fadeOut ? 1 - f : 1), snapping);
            }));
            return tween.SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, endValue,
                (a, b, f) => new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f)));
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, Lerp);
        }

        /// <summary>Kills the tweens started on this component; with complete, ends them first.</summary>
        public static void DOKill(this Component target, bool complete = false) { DOTween.Kill(target, complete); }
    }
}
