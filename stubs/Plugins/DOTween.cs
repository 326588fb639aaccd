// Stand-in for the DOTween plug-in (not served by any registry): the Transform tweens the project
// calls, run each frame by a hidden component on the tweened object, and the TweenType and
// TweenCallback that the project's own DG/Tweening/Core files use. Tweens are linear.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum TweenType
    {
        Tweener,
        Sequence,
        Callback,
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves the local x to endValue in duration seconds.</summary>
        public static void DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            TweenRunner.Add(target, duration, t =>
            {
                Vector3 p = target.localPosition;
                p.x = from + (endValue - from) * t;
                target.localPosition = p;
            });
        }

        /// <summary>Adds byValue to the local position over duration seconds, beside other tweens.</summary>
        public static void DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            float done = 0f;
            TweenRunner.Add(target, duration, t =>
            {
                target.localPosition += byValue * (t - done);
                done = t;
            });
        }

        /// <summary>Adds byValue to the local scale over duration seconds, beside other tweens.</summary>
        public static void DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            float done = 0f;
            TweenRunner.Add(target, duration, t =>
            {
                target.localScale += byValue * (t - done);
                done = t;
            });
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private class Tween
        {
            public float start;
            public float duration;
            public System.Action<float> apply;
        }

        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Transform target, float duration, System.Action<float> apply)
        {
            TweenRunner runner = target.gameObject.GetComponent<TweenRunner>();
            if (runner == null)
                runner = target.gameObject.AddComponent<TweenRunner>();
            Tween tween = new Tween { start = Time.time, duration = duration, apply = apply };
            runner.tweens.Add(tween);
            if (duration <= 0f)
                runner.Step(tween);
        }

        private bool Step(Tween tween)
        {
            float t = tween.duration <= 0f ? 1f : Mathf.Clamp01((Time.time - tween.start) / tween.duration);
            tween.apply(t);
            return t >= 1f;
        }

        void Update()
        {
            tweens.RemoveAll(Step);
        }
    }
}
