/// <summary>
/// Turns animation clip names into AnimaterBlendState values and answers questions about each
/// state. The part of a clip name after its first '@' is taken as the state name. That name is
/// checked against a cached array of the enum's names and then parsed with ConvertUtils.GetEnum. An
/// unknown name is logged as an error and mapped to AnimaterBlendState.count. IsLoop and InEvent
/// return false for every state, and their string overloads parse the name first.
/// </summary>
public class AnimaterBlendStateUtils
{
    //动画混合时动画剪辑中分割状态名字和状态信息的字符串
    public static readonly string BlendKey = "AND";
    /// <summary>存放AnimaterBlendState的名字数组</summary>
    public static string[] BlendStateNames;

    #region 辅助函数

    /// <summary>ClipName转BlendStateName</summary>
    public static string ToBlendStateName(string clipName)
    {
        // Example: "hero@attack" gives "attack". A name with no '@' makes IndexOf return -1, so
        // the whole name is returned.
        int index = clipName.IndexOf("@");
        return clipName.Substring(index >= 0 ? index + 1 : 0);
    }

    /// <summary>ClipName转BlendState</summary>
    public static AnimaterBlendState ToBlendState(string clipName)
    {
        string blendStateName = ToBlendStateName(clipName);
        if (IsExist(blendStateName))
        {
            return ConvertUtils.GetEnum<AnimaterBlendState>(blendStateName);
        }
        else
        {
            Print.LogError("clipName to AnimaterBlendState failure! clipName = " + clipName);
            return AnimaterBlendState.count;
        }
    }

    #endregion


    #region 特有的函数

    /// <summary>判断BlendState是否存在</summary>
    public static bool IsExist(string _blendStateName)
    {
        if (BlendStateNames == null)
        {
            // The enum names are read on the first call and reused by every later call.
            BlendStateNames = System.Enum.GetNames(typeof(AnimaterBlendState));
        }
        foreach (string name in BlendStateNames)
        {
            if (name == _blendStateName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>动画状态是否循环</summary>
    public static bool IsLoop(AnimaterBlendState _blendState)
    {
        return false;
    }
    /// <summary>动画状态是否循环</summary>
    public static bool IsLoop(string _blendStateName)
    {
        return IsLoop(ConvertUtils.GetEnum<AnimaterBlendState>(_blendStateName));
    }

    /// <summary>是否是在动画事件中进行的混合状态</summary>
    public static bool InEvent(AnimaterBlendState _blendState)
    {
        return false;
    }
    /// <summary>是否是在动画事件中进行的混合状态</summary>
    public static bool InEvent(string _blendStateName)
    {
        return InEvent(ConvertUtils.GetEnum<AnimaterBlendState>(_blendStateName));
    }
    #endregion
}
