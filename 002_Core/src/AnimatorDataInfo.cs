/*
 * Serializable asset describing an animator: states keyed by name hash (clip, layer, default flag)
 * and, per source state hash, a list of transitions with one condition and a destination. Lookups
 * over states use List.Find on structs. A miss therefore returns a default struct with hash 0, a
 * null clip and a false default flag, not null. Transition groups are classes, so their lookups
 * return null when absent.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class AnimatorDataInfo : ScriptableObject
{
    /// <summary>
    /// Numbering follows Unity's editor AnimatorConditionMode.
    /// </summary>
    [System.Serializable]
    public enum AnimatorConditionMode
    {
        If = 1,
        IfNot = 2,
        Greater = 3,
        Less = 4,
        Equals = 6,
        NotEqual = 7
    }

    [System.Serializable]
    public struct AnimatorStateDataInfo
    {
        public int nameHash;
        public string clipName;
        public int layer;
        public bool isdefault;
    }

    [System.Serializable]
    public struct AnimatorCondition
    {
        public AnimatorConditionMode mode;
        public string parameter;
        public float threshold;
    }


    [System.Serializable]
    public struct AnimatorTransitionInfo
    {
        public AnimatorCondition condition;
        public int destionstate;

        public void SetCodition(AnimatorConditionMode mode, string param, float threshold)
        {
            condition.mode = mode;
            condition.parameter = param;
            condition.threshold = threshold;
        }
    }


    /// <summary>
    /// A class rather than a struct, so Find on mTransitions can return null and the list can be
    /// appended to in place.
    /// </summary>
    [System.Serializable]
    public class AnimatorStateTransitionDataInfo
    {
        public int nameHash;
        public List<AnimatorTransitionInfo> transitions;
    }




    /// <summary>
    /// Private and without SerializeField, so Unity does not save it in the asset.
    /// </summary>
    string mAnimatorName;

    public string AnimatorName
    {
        get { return mAnimatorName; }
        set { mAnimatorName = value; }
    }

    [SerializeField]
    List<AnimatorStateDataInfo> mStates = new List<AnimatorStateDataInfo>();
    [SerializeField]
    List<AnimatorStateTransitionDataInfo> mTransitions = new List<AnimatorStateTransitionDataInfo>();

    public void AddAnimatorState(int nameHash, string clipName, int layer , bool _isdefault)
    {
        AnimatorStateDataInfo info;
        info = new AnimatorStateDataInfo();
        info.nameHash = nameHash;
        info.clipName = clipName;
        info.layer = layer;
        info.isdefault = _isdefault;

        // Contains compares all four fields. The same hash with a different clip or flag adds a
        // second entry, and Find then returns the first one.
        if (!mStates.Contains(info))
            mStates.Add(info);

    }

    public bool IsDefaultState(int nameHash)
    {
        // An unknown hash yields false through the default struct.
        return mStates.Find(e => (e.nameHash == nameHash)).isdefault;
    }

    public AnimatorStateDataInfo GetState(int nameHash)
    {
        return mStates.Find(e => (e.nameHash == nameHash));
    }

    public bool HaveClip(string clipName)
    {
        for(int i = 0 ; i < mStates.Count; i++)
        {
            if (mStates[i].clipName == clipName)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Creates the group for a new source hash on first use. Transitions are appended without any
    /// duplicate check.
    /// </summary>
    public void AddTransitionInfo(int nameHash, AnimatorTransitionInfo info)
    {
        AnimatorStateTransitionDataInfo transition = mTransitions.Find(e => (e.nameHash == nameHash));
        if (transition == null)
        {
            transition = new AnimatorStateTransitionDataInfo();
            transition.nameHash = nameHash;
            transition.transitions = new List<AnimatorTransitionInfo>();
            mTransitions.Add(transition);
        }

        AnimatorTransitionInfo t_info;

        t_info = new AnimatorTransitionInfo();

        t_info.condition = info.condition;
        t_info.destionstate = info.destionstate;
        transition.transitions.Add( t_info );
    }


    public int GetAnimatorStateNameHash(int layer ,string clipName)
    {
        // Returns 0 when no state matches both the layer and the clip.
        return mStates.Find(e => ( e.clipName == clipName && e.layer == layer)).nameHash;
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by callers change the asset data. Returns
    /// null when the state has no transitions.
    /// </summary>
    public List<AnimatorTransitionInfo> GetTransitions(int nameHash)
    {
        AnimatorStateTransitionDataInfo transition = mTransitions.Find(e => (e.nameHash == nameHash));
        if (transition != null)
            return transition.transitions;
        else
            return null;
        
    }

    public AnimatorStateDataInfo GetDefaultState()
    {
        return mStates.Find(e => (e.isdefault));
    }

    public string GetDefaultClip()
    {
        // With no default state, the default struct yields a null clip name.
        return GetDefaultState().clipName;
    }

}
