using UnityEngine;

namespace DG.Tweening.Core.Easing
{
    /// <summary>
    /// Reads an AnimationCurve and uses that to return values.
    /// </summary>
    public class EaseCurve
    {
        readonly AnimationCurve _animCurve;

        /// <summary>
        /// EaseCurve constructor using an AnimationCurve. Will take the last key of the animationCurve as the animation duration.
        /// </summary>
        /// <param name="animCurve">AnimationCurve to use. Can contain only 2 keys in which case will work like any other ease</param>
        public EaseCurve(AnimationCurve animCurve)
        {
            _animCurve = animCurve;
        }

        public float Evaluate(float time, float duration, float unusedOvershoot, float unusedPeriod)
        {
            // The curve's last key sets its time span.
            float maxTime = _animCurve[_animCurve.length - 1].time;
            float evaluatedTime = (time / duration); // Convert to 0-1 range
            // The 0-1 progress is scaled to that span, e.g. time 1 of duration 2 with a last key
            // at 3 evaluates the curve at 1.5.
            return _animCurve.Evaluate(evaluatedTime * maxTime);
        }
    }
}
