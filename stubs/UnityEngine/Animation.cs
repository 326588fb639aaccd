// Stand-in for the Unity engine's animation: Animator, AnimatorStateInfo, RuntimeAnimatorController,
// Animation, AnimationCurve, StateMachineBehaviour. The controllers are art and missing, so an
// Animator is a blank placeholder: it accepts every state name, plays it from Play on the frame
// clock (a blank clip of one second), keeps parameter values and has no clips or transitions.
// Not Unity: just enough to run the project.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9,
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;

        public int nameHash
        {
            get { return Animator.StringToHash(name); }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;

        public int shortNameHash
        {
            get { return hash; }
        }

        public int nameHash
        {
            get { return hash; }
        }

        /// <summary>Time in the state, in lengths of its (blank, one second) clip.</summary>
        public float normalizedTime
        {
            get { return time; }
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips
        {
            get { return new AnimationClip[0]; }
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip clip;
                return overrides.TryGetValue(name, out clip) ? clip : null;
            }
            set { overrides[name] = value; }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        private readonly Dictionary<int, float> values = new Dictionary<int, float>();
        private int stateHash;
        private float stateTime;

        public static int StringToHash(string name)
        {
            // A stable hash of the name (FNV-1a), the same in every run.
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name)
                    h = (h ^ c) * 16777619;
                return h;
            }
        }

        public AnimatorControllerParameter[] parameters
        {
            // Always empty, where Unity lists the controller's parameters, so a check that a
            // parameter exists finds none.
            get { return new AnimatorControllerParameter[0]; }
        }

        public int layerCount
        {
            get { return 1; }
        }

        public int GetLayerIndex(string layerName)
        {
            return layerName == "Base Layer" ? 0 : -1;
        }

        public bool HasState(int layerIndex, int stateID)
        {
            // True for any state on layer 0, where Unity checks the controller for that state.
            return layerIndex == 0;
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            stateTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { hash = stateHash, time = stateTime };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            // Always empty, where Unity gives the clips of the playing state.
            return new AnimatorClipInfo[0];
        }

        public void Update(float deltaTime)
        {
            stateTime += deltaTime * speed;
        }

        internal override void EngineUpdate()
        {
            Update(Time.deltaTime);
        }

        public void StopRecording()
        {
        }

        private float Get(int id)
        {
            float v;
            return values.TryGetValue(id, out v) ? v : 0f;
        }

        public bool GetBool(int id)
        {
            return Get(id) != 0f;
        }

        public void SetBool(int id, bool value)
        {
            values[id] = value ? 1f : 0f;
        }

        public float GetFloat(int id)
        {
            return Get(id);
        }

        public void SetFloat(int id, float value)
        {
            values[id] = value;
        }

        public int GetInteger(int id)
        {
            return (int)Get(id);
        }

        public void SetInteger(int id, int value)
        {
            values[id] = value;
        }

        public void SetTrigger(int id)
        {
            // A trigger stays set until ResetTrigger, since there are no transitions to use it up
            // as Unity's do.
            values[id] = 1f;
        }

        public void ResetTrigger(int id)
        {
            values[id] = 0f;
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>The legacy Animation component; its clips are art, so each plays for one second.</summary>
    public class Animation : Behaviour
    {
        private string playing;
        private float end;

        public bool Play(string animation)
        {
            playing = animation;
            end = Time.time + 1f;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name && Time.time < end;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Keys joined by straight lines (Unity's are smooth curves).</summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public int length
        {
            get { return keys.Length; }
        }

        public Keyframe this[int index]
        {
            get { return keys[index]; }
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
