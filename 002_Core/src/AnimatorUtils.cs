using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static helpers over Animator. Each call hashes the name again through Animator.StringToHash;
/// nothing is cached here.
/// </summary>
public class AnimatorUtils
{
    #region Get/Set提供的快捷访问方法（可减少性能消耗）

    /// <summary>
    /// 读取Bool类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <returns>参数值</returns>
    public static bool GetBool(Animator animator, string paramName)
    {
        int hash = GetHash(paramName);
        return animator.GetBool(hash);
    }

    /// <summary>
    /// 设置Bool类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <param name="value">参数值</param>
    public static void SetBool(Animator animator, string paramName, bool value)
    {
        int hash = GetHash(paramName);
        animator.SetBool(hash, value);
    }

    /// <summary>
    /// 读取Float类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <returns>参数值</returns>
    public static float GetFloat(Animator animator, string paramName)
    {
        int hash = GetHash(paramName);
        return animator.GetFloat(hash);
    }

    /// <summary>
    /// 设置Float类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <param name="value">参数值</param>
    public static void SetFloat(Animator animator, string paramName, float value)
    {
        int hash = GetHash(paramName);
        animator.SetFloat(hash, value);
    }

    /// <summary>
    /// 读取Int类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <returns>参数值</returns>
    public static float GetInt(Animator animator, string paramName)
    {
        int hash = GetHash(paramName);
        return animator.GetInteger(hash);
    }

    /// <summary>
    /// 设置Int类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <param name="value">参数值</param>
    public static void SetInt(Animator animator, string paramName, int value)
    {
        int hash = GetHash(paramName);
        animator.SetInteger(hash, value);
    }

    /// <summary>
    /// 设置Trigger类型的参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    public static void SetTrigger(Animator animator, string paramName)
    {
        int hash = GetHash(paramName);
        animator.SetTrigger(hash);
    }


    /// <summary>
    /// 参数名称 转为对应的Hash值
    /// </summary>
    /// <param name="paramName">动画参数名称</param>
    /// <returns>Hash值</returns>
    public static int GetHash(string paramName)
    {
        // StringToHash is deterministic, so a name always maps to the same id the Animator uses
        // for that parameter or state.
        return Animator.StringToHash(paramName);
    }

    #endregion

    /// <summary>
    /// 某个动作是否正在播放
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="clipName">动作名称</param>
    /// <param name="layerIndex">动作层级Index</param>
    /// <returns>是否正在播放</returns>
    public static bool IsPlay(Animator animator, string clipName, int layerIndex = 1)
    {
        // layerIndex defaults to 1, the second layer, not the base layer 0. Only clips of the
        // current state are checked; a clip still fading in during a transition is not reported.
        AnimatorClipInfo[] animClipInfos = animator.GetCurrentAnimatorClipInfo(layerIndex);
        if (animClipInfos == null || animClipInfos.Length < 0)
            return false;

        for (int index = 0; index < animClipInfos.Length; index++)
        {
            // Exact, case-sensitive match on the clip asset name, not the state name.
            if (animClipInfos[index].clip.name == clipName)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 动画状态层级名称转为对应的Index
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="layerName">层级名称</param>
    /// <returns>层级Index</returns>
    public static int GetLayerIndex(Animator animator, string layerName)
    {
        return animator.GetLayerIndex(layerName);
    }

    /// <summary>
    /// 根据动画参数名称查找
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <returns>动画参数对象</returns>
    public static AnimatorControllerParameter GetParameter(Animator animator, string paramName)
    {
        // Read once before the loop so the property is not queried on every iteration. Returns
        // null when no parameter has the name.
        AnimatorControllerParameter[] parameters = animator.parameters;
        for (int index = 0; index < parameters.Length; index++)
        {
            if (parameters[index].name == paramName)
                return parameters[index];
        }
        return null;
    }

    /// <summary>
    /// 重置为初始状态
    /// </summary>
    /// <param name="animator">动画组件</param>
	public static void RestoreDefault(Animator animator)
    {
        foreach (var parameter in animator.parameters)
        {
            switch (parameter.type)
            {
                case AnimatorControllerParameterType.Bool:
                    animator.SetBool(parameter.nameHash, parameter.defaultBool);
                    break;
                case AnimatorControllerParameterType.Float:
                    animator.SetFloat(parameter.nameHash, parameter.defaultFloat);
                    break;
                case AnimatorControllerParameterType.Int:
                    animator.SetInteger(parameter.nameHash, parameter.defaultInt);
                    break;
                case AnimatorControllerParameterType.Trigger:
                    // Triggers have no default value; resetting clears a pending trigger so it
                    // cannot fire after the restore.
                    animator.ResetTrigger(parameter.nameHash);
                    break;
            }
        }
    }

    /// <summary>
    /// 异步读取模型动画资源
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="clip">异步读取的动画片段</param>
	public static void AsyncLoadBindClip(Animator animator, AnimationClip clip)
    {
        AnimatorOverrideController overrideController = new AnimatorOverrideController();

        int layerCount  = animator.layerCount; 
        // Each layer's state and progress are captured first, because assigning a new controller
        // below resets the Animator to its default states.
        var oldInfos = new AnimatorStateInfo[layerCount];
        for (int index = 0; index < layerCount; index++)
        {
            oldInfos[index] = animator.GetCurrentAnimatorStateInfo(index);
        }

        //--将旧的动画状态控制器指向新创建出来的AnimatorOverrideController
        overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;

        //--将传进来的animClip和原动画控制器中的动画进行置换
        overrideController[clip.name] = clip;
        // The indexer above replaces the base clip whose name equals clip.name, so the loaded clip
        // must carry the name of a clip in the base controller to take effect.
        animator.runtimeAnimatorController = overrideController;

        //--切换动画状态时使用Play方法，才能让动画播放顺序保持我们之前绑定的顺序
        animator.Update(0f);

        for (int index = 0; index < animator.layerCount; index++)
        {
            // Resumes each layer at its saved state and time, e.g. normalizedTime 0.4 restarts 40%
            // into the state instead of at 0.
            animator.Play(oldInfos[index].nameHash, index, oldInfos[index].normalizedTime);
        }
    }

    /// <summary>
    /// 设置参数值
    /// </summary>
    /// <param name="animator">动画组件</param>
    /// <param name="paramName">动画参数名称</param>
    /// <param name="value">参数值</param>
    public static void SetParameterValue(Animator animator, string paramName, float value)
    {
        // value is a float for every type. Bool and Trigger treat exactly 1 as true or set and
        // anything else as false or reset. Int truncates toward zero, e.g. 2.9 gives 2 and -1.5
        // gives -1. A name the controller has no parameter for is ignored.
        AnimatorControllerParameter parameter = GetParameter(animator, paramName);
        if (parameter == null)
            return;
        switch (parameter.type)
        {
            case AnimatorControllerParameterType.Bool:
                animator.SetBool(parameter.nameHash, value == 1);
                break;
            case AnimatorControllerParameterType.Float:
                animator.SetFloat(parameter.nameHash, value);
                break;
            case AnimatorControllerParameterType.Int:
                animator.SetInteger(parameter.nameHash, (int)value);
                break;
            case AnimatorControllerParameterType.Trigger:
                if (value == 1f)
                {
                    animator.SetTrigger(parameter.nameHash);
                }
                else
                {
                    animator.ResetTrigger(parameter.nameHash);
                }
                break;
        }
    }

    /// <summary>
    /// 设置参数值
    /// </summary>
    /// <param name="param">参数列表</param>
	public static void SetParameters(Animator animator, KeyValuePair<string, float>[] param)
    {
        if (param != null)
        {
            // A null array does nothing; entries apply in order, so a repeated name ends with its
            // last value.
            for (int index = 0; index < param.Length; index++)
            {
                SetParameterValue(animator, param[index].Key, param[index].Value);
            }
        }
    }

}
