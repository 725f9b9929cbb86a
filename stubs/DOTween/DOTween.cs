// Stand-in for DOTween (DG.Tweening), the tween add-on: the tween manager, the tween itself, its eases and its
// settings. Tweens really run: a hidden object kept across scenes advances every live tween by Time.deltaTime
// each frame, sets the eased value on its target and calls OnComplete when it ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Linear, and OutQuad: the ease a tween has unless SetEase says otherwise.</summary>
    public enum Ease { Linear, OutQuad }

    /// <summary>Fast: the shortest way to the end rotation; FastBeyond360: the end angles as given, turns past 360 kept.</summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        private const float Epsilon = 1e-4f; // float frame times summed fall a hair short of whole durations
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool alive = true, started;
        internal Action startup;
        internal Action<float> apply;

        /// <summary>One frame: waits out the delay, reads the start value on the first step, then sets the eased value.</summary>
        internal void Advance(float dt)
        {
            if (target is Object o && o == null) { alive = false; return; }
            elapsed += dt;
            if (elapsed < delay - Epsilon) return;
            float f = elapsed - delay >= duration - Epsilon ? 1f : Math.Max(0f, (elapsed - delay) / duration);
            if (Apply(f) && f >= 1) Complete();
        }

        internal void Kill(bool complete)
        {
            if (!alive) return;
            if (complete && Apply(1)) Complete();
            alive = false;
        }

        private bool Apply(float f)
        {
            try
            {
                if (!started) { started = true; startup(); }
                apply(ease == Ease.Linear ? f : f * (2 - f));
                return true;
            }
            catch (Exception e)
            {
                alive = false;
                Debug.LogWarning("DOTween: a tween whose target failed was killed: " + e.Message);
                return false;
            }
        }

        private void Complete()
        {
            alive = false;
            if (onComplete == null) return;
            try { onComplete(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        public static void Init() { EnsureRunner(); }

        /// <summary>Kills the tweens of a target (the object a shortcut was called on); with complete, ends them first.</summary>
        public static void Kill(object target, bool complete = false)
        {
            if (target == null) return;
            foreach (Tween t in tweens.ToArray())
                if (ReferenceEquals(t.target, target)) t.Kill(complete);
        }

        /// <summary>Tweens only the alpha of a color reached through a getter and a setter.</summary>
        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            float start = 0;
            return Add(new Tweener(null, duration, () => start = getter().a, f =>
            {
                Color c = getter();
                c.a = start + (endValue - start) * f;
                setter(c);
            }));
        }

        internal static Tweener Add(Tweener tween)
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray()) if (t.alive) t.Advance(dt);
            tweens.RemoveAll(t => !t.alive);
        }

        private static void EnsureRunner()
        {
            if (runner != null) return;
            var go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<TweenRunner>();
        }
    }

    /// <summary>The hidden component whose Update drives all tweens.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }
}
