/*
 * Shared base data for sequenceable tweens: type, sequence positions, start callback.
 */
namespace DG.Tweening.Core
{
    public abstract class ABSSequentiable
    {
        internal TweenType tweenType;
        internal float sequencedPosition;
        internal float sequencedEndPosition;
        internal TweenCallback onStart;
    }
}
