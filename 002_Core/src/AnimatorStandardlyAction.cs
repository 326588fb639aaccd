/*
 * Plain data holders. ClipInfo pairs a clip's loop flag with its length. ActionInfo bundles an
 * action id, a priority and an animator state name hash, set through its constructor.
 */
using UnityEngine;
public struct ClipInfo
{
    /// <summary>是否循环</summary>
    public bool loop;
    /// <summary>动画长度</summary>
    public float length;
    /// <summary>构造</summary>
    public ClipInfo(bool _loop, float _length)
    {
        loop = _loop;
        length = _length;
    }
}


/// <summary>
/// 动作
/// </summary>
/// 
public class ActionInfo
{
    /// <summary> ActionId Refer to ScriptableSkillObject</summary>
    public int ActionId;
    public int ActionPriority;
    public int StateNameHash;

    public ActionInfo(int actionId, int actionPriority, int stateNameHash)
    {
        ActionId = actionId;
        ActionPriority = actionPriority;
        StateNameHash = stateNameHash;
    }

}
