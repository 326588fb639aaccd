/*
 * Maps the AnimaterState enum onto the string-based play and query methods inherited from
 * AnimaterController. Play(AnimaterState) sends the five basic states to their virtual PlayX
 * methods, so a subclass can override any one of them, and sends every other state straight to
 * _Play on the base layer. _Play sets the animator speed back to 1 for any state that
 * AnimaterStateUtils does not count as movement, then passes on the state's enum name and the
 * layer's index. PlayMove picks walk or run from a speed, and the query methods turn the enum into
 * a name for the base class.
 */
using UnityEngine;

/// <summary>
/// 动画资源
/// </summary>
public class Animater : AnimaterController
{
    /// 移动动画过渡到跑步动画对应的速度
    public const float WalkToRunSpeed = 3.5f;
    // 初始化
    public override void Initiate()
    {
        base.Initiate();
    }
    public override void Reset()
    {
        base.Reset();
        // After the base reset runs, the stand animation is started, so a reset object begins
        // standing.
        PlayStand();
    }
    protected override void UpdateState()
    {
        base.UpdateState();
    }
    public override bool Play(string _stateName)
    { return base.Play(_stateName); }

    // 播放动画
    public virtual bool Play(AnimaterState _state)
    {
        switch (_state)
        {
            case AnimaterState.stand: return PlayStand();
            case AnimaterState.relax: return PlayRelax();
            case AnimaterState.talk: return PlayTalk();
            case AnimaterState.walk: return PlayWalk();
            case AnimaterState.run: return PlayRun();
            // A state with no PlayX method of its own is played on the base layer.
            default: return _Play(_state);
        }
    }
    protected bool _Play(AnimaterState _state)
    { return _Play(_state, AnimaterLayer.BaseLayer); }
    protected bool _Play(AnimaterState _state, AnimaterLayer _layer)
    {
        // Movement states keep the animator's current speed. Any other state sets it back to 1, so
        // a changed speed does not carry over into it.
        if (!AnimaterStateUtils.IsMove(_state) && animator != null)
        {
            if (animator.speed != 1f)
            {
                animator.speed = 1f;
            }
        }
        // The enum name is used as the state name. GetHashCode on the layer enum gives its
        // underlying integer value, which is used as the layer index.
        return _Play(_state.ToString(), _layer.GetHashCode());
    }

    // 播放待机动画
    public virtual bool PlayStand()
    { return _Play(AnimaterState.stand); }
    // 播放悠闲动画
    public virtual bool PlayRelax()
    { return _Play(AnimaterState.relax); }
    // 播放聊天动画
    public virtual bool PlayTalk()
    { return _Play(AnimaterState.talk); }
    // 播放行走动画
    public virtual bool PlayWalk()
    { return _Play(AnimaterState.walk); }
    // 播放奔跑动画
    public virtual bool PlayRun()
    { return _Play(AnimaterState.run); }

    // 播放移动动画
    public virtual bool PlayMove(float speed)
    {
        // Example: a speed of 3.4 plays walk, while 3.5 or more plays run.
        bool isWlak = speed < WalkToRunSpeed;
        // If walk can't be played, the code falls through and tries run.
        if (isWlak && _Play(AnimaterState.walk))
        {
            return true;
        }

        return _Play(AnimaterState.run);
    }

    // 是否正在播放动画
    public bool IsState(AnimaterState _state)
    {
        // The name comes from AnimaterStateUtils.GetStateName, unlike IsExist, IsLoop and
        // GetLength below, which use ToString.
        return IsState(AnimaterStateUtils.GetStateName(_state));
    }
    // 是否正在待机状态
    public bool IsStand()
    {
        // Relax also counts as standing.
        return IsState(AnimaterState.stand) || IsState(AnimaterState.relax);
    }
    // 是否正在移动状态
    public bool IsMoving()
    {
        return IsState(AnimaterState.walk) || IsState(AnimaterState.run);
    }
    // 动画是否存在指定状态
    public bool IsExist(AnimaterState _state)
    {
        return IsExist(_state.ToString());
    }
    // 动画状态是否循环
    public bool IsLoop(AnimaterState _state)
    {
        return IsLoop(_state.ToString());
    }
    // 获取动画长度
    public float GetLength(AnimaterState _state)
    {
        return GetLength(_state.ToString());
    }
    //获得当前动画状态
    public AnimaterState GetCurrentState()
    {
        string stateName = GetCurrentStateName();
        // The base class's current state name is parsed back into an AnimaterState by its enum
        // name.
        return ConvertUtils.GetEnum<AnimaterState>(stateName);
    }
}
