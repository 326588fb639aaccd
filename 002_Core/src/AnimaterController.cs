using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the model's Animator states by name; names are recovered from the Animator's hashes.
/// </summary>
public class AnimaterController : MonoBehaviour
{
    public Animator animator;

    protected bool initiate;

    /// <summary>Loop flag and length of each clip of the controller, by clip name.</summary>
    private Dictionary<string, ClipInfo> clipDict = new Dictionary<string, ClipInfo>();
    /// <summary>State name by Animator.StringToHash of the name.</summary>
    private Dictionary<int, string> nameDict = new Dictionary<int, string>();

    /// <summary>True once Initiate has run: the model is loaded and its clips are read.</summary>
    public bool Completed
    {
        get { return initiate; }
    }

    public virtual void Initiate()
    {
        initiate = true;
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>();
        }

        clipDict.Clear();
        if (animator != null && animator.runtimeAnimatorController != null)
        {
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            for (int i = 0; i < clips.Length; i++)
            {
                AnimationClip clip = clips[i];
                if (clip == null || clipDict.ContainsKey(clip.name))
                {
                    continue;
                }
                clipDict.Add(clip.name, new ClipInfo(clip.isLooping, clip.length));
                GetHash(clip.name);
            }
        }
    }

    /// <summary>Puts the Animator back to normal speed and its parameters to their defaults.</summary>
    public virtual void Reset()
    {
        if (animator != null)
        {
            animator.speed = 1f;
            AnimatorUtils.RestoreDefault(animator);
        }
    }

    /// <summary>Per-step hook for subclasses; the Animator advances its states by itself.</summary>
    protected virtual void UpdateState()
    {
    }

    public virtual bool Play(string _stateName)
    {
        return _Play(_stateName, 0);
    }

    /// <summary>Plays the motion of a motion_resource row (the tables name motions by id).</summary>
    public bool Play(int _motionId)
    {
        motion_resourceData motionData = ExcelData.Instance.Getmotion_resourceData(_motionId);
        if (string.IsNullOrEmpty(motionData.name))
        {
            Print.LogError("can not find motion id:" + _motionId + " in motion_resource!");
            return false;
        }
        return Play(motionData.name);
    }

    /// <summary>Starts the state from its beginning; false when the layer has no such state.</summary>
    protected bool _Play(string _stateName, int _layer)
    {
        if (animator == null || string.IsNullOrEmpty(_stateName))
        {
            return false;
        }

        int hash = GetHash(_stateName);
        if (!animator.HasState(_layer, hash))
        {
            return false;
        }

        animator.Play(hash, _layer, 0f);
        return true;
    }

    /// <summary>Whether the base layer is in the named state.</summary>
    public bool IsState(string _stateName)
    {
        if (animator == null || string.IsNullOrEmpty(_stateName))
        {
            return false;
        }
        return animator.GetCurrentAnimatorStateInfo(0).shortNameHash == GetHash(_stateName);
    }

    /// <summary>Whether the base layer has a state of that name.</summary>
    public bool IsExist(string _stateName)
    {
        if (animator == null || string.IsNullOrEmpty(_stateName))
        {
            return false;
        }
        return animator.HasState(0, GetHash(_stateName));
    }

    /// <summary>Whether the clip of that name loops; false for an unknown clip.</summary>
    public bool IsLoop(string _stateName)
    {
        ClipInfo info;
        if (!string.IsNullOrEmpty(_stateName) && clipDict.TryGetValue(_stateName, out info))
        {
            return info.loop;
        }
        return false;
    }

    /// <summary>Length in seconds of the clip of that name; 0 for an unknown clip.</summary>
    public float GetLength(string _stateName)
    {
        ClipInfo info;
        if (!string.IsNullOrEmpty(_stateName) && clipDict.TryGetValue(_stateName, out info))
        {
            return info.length;
        }
        return 0f;
    }

    /// <summary>Name of the base layer's current state, empty when unknown.</summary>
    public string GetCurrentStateName()
    {
        if (animator == null)
        {
            return string.Empty;
        }
        int hash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
        string stateName;
        if (nameDict.TryGetValue(hash, out stateName))
        {
            return stateName;
        }
        return string.Empty;
    }

    private int GetHash(string _stateName)
    {
        int hash = Animator.StringToHash(_stateName);
        if (!nameDict.ContainsKey(hash))
        {
            nameDict.Add(hash, _stateName);
        }
        return hash;
    }
}
