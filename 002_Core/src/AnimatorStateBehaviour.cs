/*
 * Forwards the Animator's state enter, per-frame update and exit callbacks to EventManager as
 * three events with their own ids (299, 300, 301), each passing on the animator, the state info
 * and the layer index.
 */
using UnityEngine;

/// <summary>
/// Animator状态脚本来接收动作状态事件
/// </summary>
public class AnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// 动作开始时
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EventManager.TriggerEvent<Animator, AnimatorStateInfo, int>(299, animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// 每个动作帧的更新
    /// </summary>
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EventManager.TriggerEvent<Animator, AnimatorStateInfo, int>(300, animator, stateInfo, layerIndex);
    }

    /// <summary>
    /// 动作结束时
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EventManager.TriggerEvent<Animator, AnimatorStateInfo, int>(301, animator, stateInfo, layerIndex);
    }
}
