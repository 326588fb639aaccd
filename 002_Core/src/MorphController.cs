/*
 * Plays facial morph animations in two ways. Shared clips are frame ranges on one common
 * MegaMorph, labelled phiz_feizhuangshu_00, and are registered with a MegaMorphAnimator on first
 * use. Special morphs are separate MegaMorph components, found by label, restarted from time 0 and
 * tracked in a list until they finish. A single flag lets only one shared clip run at a time.
 * PlayUnSpecialAnimEmo clears it, and it is set again either by Update when the animator nears the
 * clip end or by RetsetMorph. RetsetMorph is scheduled by Invoke and also returns the face to the
 * neutral clip. Speech chains random phiz_shuohua clips through Invoke of _PlaySpeak until the
 * requested seconds are used up.
 */
using UnityEngine;
using System.Collections.Generic;


public class MorphController : MonoBehaviour {
    /// <summary>
    /// Holds the MegaMorph components under this object, filled by a child scan whenever the list
    /// is null or empty; ReSet empties it so the next lookup scans again.
    /// </summary>
    private List<MegaMorph> mMegaMorphs;
    private MegaMorphAnimator mMMA;
    /// <summary>
    /// Lists the special morphs now playing; Update removes each one once it reports finished.
    /// </summary>
    private List<MorphContex> mMorphPlaying = new List<MorphContex>();
    /// <summary>
    /// Holds the last shared clip started; Update compares the animator time against its End.
    /// </summary>
    private MorphAnimaClipContex mCurrentMorphAnimClipContex;
    /// <summary>
    /// While this is false, PlayUnSpecialAnimEmo returns at once, so requests that arrive during a
    /// shared clip are dropped, not queued.
    /// </summary>
    private bool mCanPlayMorphAnimClip = true;

    /// <summary>
    /// Start and End are frame numbers. PlayUnSpecialAnimEmo turns them into seconds by dividing by sourceFPS.
    /// At 30 fps, frames 96 to 131 become 3.2 s to about 4.37 s.
    /// </summary>
    private List<MegaMorphAnimationInfo> mMorphAnimationInfo = new List<MegaMorphAnimationInfo>()
    {
		new MegaMorphAnimationInfo("phiz_zhayan_001", 0, 8),
		new MegaMorphAnimationInfo("phiz_gaoxing_001", 10, 20),
		new MegaMorphAnimationInfo("phiz_weixiao_001", 27, 35),
		new MegaMorphAnimationInfo("phiz_wubiaoqing_001", 40, 41),
		new MegaMorphAnimationInfo("phiz_fennu_001", 45, 55),
		new MegaMorphAnimationInfo("phiz_beishang_001", 61, 70),
		new MegaMorphAnimationInfo("phiz_weiqu_001", 79, 89),
        new MegaMorphAnimationInfo("phiz_shuohua_001", 96, 131),
        new MegaMorphAnimationInfo("phiz_shuohua_002", 146, 181),
	};


    /// <summary>
    /// Holds the seconds of speech still owed; each _PlaySpeak step subtracts the length of the
    /// clip it just started.
    /// </summary>
    private float SpeakDuration;

    /// <summary>
    /// Invoke and CancelInvoke look up the method by this name, so it must match RetsetMorph
    /// exactly.
    /// </summary>
    private string FunctionName = "RetsetMorph";

    /// <summary>
    /// Because the animator's clip list ends up empty, the next PlayUnSpecialAnimEmo registers
    /// every table clip again.
    /// </summary>
    public void ReSet()
    {
        if (mMegaMorphs != null)
        {
            mMegaMorphs.Clear();
        }
        if (mMMA != null)
        {
            mMMA.clips.Clear();
        }
    }
    private MegaMorph GetCommonMorph()
    {
        if (mMegaMorphs == null || mMegaMorphs.Count == 0)
        {
            mMegaMorphs = new List<MegaMorph>(GetComponentsInChildren<MegaMorph>());

        }
        // Returns null when no morph carries this label; PlayUnSpecialAnimEmo then does nothing.
        return mMegaMorphs.Find(e => e.Label == "phiz_feizhuangshu_00");
    }

    private MegaMorph GetSpecialMorph(string label)
    {
        if (mMegaMorphs == null || mMegaMorphs.Count == 0)
        {
            mMegaMorphs = new List<MegaMorph>(GetComponentsInChildren<MegaMorph>());
        }
        return mMegaMorphs.Find(e => e.Label == label);
    }

    /// <summary>
    /// 播放非专属表情
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="duration">Duration.毫秒</param>
    /// <param name="loop">Loop.播放模式</param>
    /// <param name="speed">Speed.播放速度</param>
    public void PlayUnSpecialAnimEmo(string name, int duration, MegaRepeatMode loop = MegaRepeatMode.Clamp, float speed = 1.0f, UnityEngine.Events.UnityAction<MegaMorphAnimClip> finishCallBack = null)
    {
        if (!mCanPlayMorphAnimClip)
        {
            return;
        }

        MegaMorph morph = GetCommonMorph();

        if (string.IsNullOrEmpty(name) || morph == null)
        {
            return;
        }

        if (mMMA == null)
        {
            mMMA = Utility.GetOrAddComponent<MegaMorphAnimator>(gameObject);

        }

        if (mMMA == null)
        {
            return;
        }

        // Clips are registered only while the animator has none, and each one is stored with
        // Clamp; the loop mode passed by the caller is applied later, to the chosen clip only.
        if (mMMA.clips.Count == 0)
        {
            mMMA.PlayOnStart = true;
            mMMA.morph = morph;
            for (int i = 0; i < mMorphAnimationInfo.Count; i++)
            {
                MegaMorphAnimationInfo info = mMorphAnimationInfo[i];
                mMMA.AddClip(info.Name, (float)info.Start / mMMA.sourceFPS, (float)info.End / mMMA.sourceFPS, MegaRepeatMode.Clamp);
            }
        }

        if (mCanPlayMorphAnimClip)
        {
            // The flag is cleared before the lookup and restored when the name is unknown, so a
            // bad name does not block later calls.
            mCanPlayMorphAnimClip = false;

            MegaMorphAnimClip clip = mMMA.clips.Find(e => e.name == name);
            if (clip == null)
            {
                mCanPlayMorphAnimClip = true;
                return;
            }
            clip.speed = speed;
            clip.loop = loop;
            mCurrentMorphAnimClipContex = new MorphAnimaClipContex(clip, finishCallBack);
            mMMA.PlayClip(name);


            // Any pending reset from an earlier clip is cancelled so that its timer cannot cut
            // this clip short.
            if (IsInvoking(FunctionName))
            {
                CancelInvoke(FunctionName);
            }

            // Speech clips schedule no reset, because _PlaySpeak chains them and resets at the
            // end; for other clips a duration of 1500 ms becomes an Invoke after 1.5 s.
            if (!name.StartsWith("phiz_shuohua_00"))
            {
                Invoke(FunctionName, duration * 0.001f);
            }


        }
    }


    /// <summary>
    /// 开始说话.持续时间单位是秒
    /// </summary>
    public void PlaySpeak(float duration)
    {
        SpeakDuration = duration;
        _PlaySpeak();
    }

    /// <summary>
    /// 停止说话
    /// </summary>
    public void StopSpeak()
    {
        SpeakDuration = 0;
        if (IsInvoking("_PlaySpeak"))
        {
            CancelInvoke("_PlaySpeak");
        }

        RetsetMorph();
    }

    private void _PlaySpeak()
    {
        // Random.Range with int arguments excludes the upper bound, so this yields 1 or 2, giving
        // phiz_shuohua_001 or phiz_shuohua_002.
        int randIndex = Random.Range(1, 3);
        // This 1 s fallback applies when the animator or clip is not yet registered, as on the
        // very first call before PlayUnSpecialAnimEmo creates them.
        float duration = 1f;
        string name = "phiz_shuohua_00" + randIndex;

        MegaMorphAnimClip clip = null;
        if (mMMA != null)
        {
            clip = mMMA.clips.Find(e => e.name == name);

        }

        if (clip != null)
        {
            // With sourceFPS at 30, frames 96 to 131 give 4.367 - 3.2, about 1.167 s, which
            // becomes 1166 ms below.
            duration = clip.end - clip.start;
        }
        int duractionMills = (int)(duration * 1000);

        PlayUnSpecialAnimEmo(name, duractionMills);

        // For example, PlaySpeak(2) leaves about 0.833 s after the first clip, so a second clip
        // starts. The last clip can run past the requested time.
        SpeakDuration -= duration;

        if (SpeakDuration > 0)
        {
            Invoke("_PlaySpeak", duration);
        }
        else
        {
            // When the time is used up, RetsetMorph returns the face to phiz_wubiaoqing_001.
            CancelInvoke("_PlaySpeak");
            SpeakDuration = 0;
            RetsetMorph();
        }
    }

    /// <summary>
    /// A context equals another for the same morph, so replaying a morph that is still tracked
    /// restarts it but keeps the first context and its callback; the new callback is not stored.
    /// </summary>
    public void PlaySpecialAnimEmo(string name, UnityEngine.Events.UnityAction<MegaMorph> finishCallBack = null)
    {
        MegaMorph morph = GetSpecialMorph(name);
        if (morph != null)
        {
            morph.repeatMode = MegaRepeatMode.Clamp;

            MorphContex morphContex = new MorphContex(morph, finishCallBack);

            if (!mMorphPlaying.Contains(morphContex))
            {
                mMorphPlaying.Add(morphContex);

            }

            morphContex.Play();
        }
    }

    private void Update()
    {
        // The loop runs backward so that removing an entry does not skip the one after it.
        for (int i = mMorphPlaying.Count - 1; i >= 0; i--)
        {
            MorphContex contex = mMorphPlaying[i];
            if (contex.IsFinished)
            {
                contex.OnFinished();
                mMorphPlaying.Remove(contex);
            }
        }

        // A clip counts as done once the animator time is within 0.2 of its end time. The flag is
        // set first, so the callback fires once per clip.
        if (mMMA != null && !mCanPlayMorphAnimClip && mCurrentMorphAnimClipContex != null && Mathf.Abs(mMMA.GetTime() - mCurrentMorphAnimClipContex.End) <= 0.2f)
        {
            mCanPlayMorphAnimClip = true;
            mCurrentMorphAnimClipContex.OnFinished();
        }
    }

    /// <summary>
    /// Plays the neutral clip unless it is the current one, then reopens the flag. It does nothing
    /// at all until some shared clip has been started.
    /// </summary>
    private void RetsetMorph()
    {
        if (mCurrentMorphAnimClipContex == null)
            return;

        if (!mCurrentMorphAnimClipContex.GetAnimaClipName().Equals("phiz_wubiaoqing_001") && mMMA != null)
        {
            mMMA.PlayClip("phiz_wubiaoqing_001");
        }

        mCanPlayMorphAnimClip = true;

    }





    /// <summary>
    /// Pairs a special morph with the callback to run when it finishes.
    /// </summary>
    private class MorphContex
    {
        private MegaMorph mMorph;
        private UnityEngine.Events.UnityAction<MegaMorph> mCallBack;

        public MorphContex(MegaMorph morph, UnityEngine.Events.UnityAction<MegaMorph> callBack)
        {
            mMorph = morph;
            mCallBack = callBack;
        }


        public void Play()
        {
            // Setting animtime to 0 restarts the morph from its beginning even if it was mid-play.
            mMorph.animate = true;
            mMorph.animtime = 0;
        }

        // Contexts of the same morph are equal, so replaying a label adds no second one.
        public override bool Equals(object obj)
        {
            MorphContex other = obj as MorphContex;
            return other != null && other.mMorph == mMorph;
        }

        public override int GetHashCode()
        {
            return mMorph.GetHashCode();
        }

        /// <summary>
        /// The callback runs only when the morph has finished. The animate flag is turned off only
        /// when a callback exists.
        /// </summary>
        public void OnFinished()
        {

            if (IsFinished)
            {
                Print.Log("专属morph:" + mMorph.Label + " is play finished !!!!!!!!!");
                if (mCallBack != null)
                {
                    mCallBack(mMorph);
                    mMorph.animate = false;
                }
            }
        }

        public bool IsFinished
        {
            get { 
                // This is an exact float comparison between the morph's current time and its loop
                // time.
                return mMorph.animtime == mMorph.looptime;
            }
        }
    }


    /// <summary>
    /// Wraps a shared clip with the callback PlayUnSpecialAnimEmo was given.
    /// </summary>
    private class MorphAnimaClipContex
    {
        private MegaMorphAnimClip mMorphAnimaClip;
        private UnityEngine.Events.UnityAction<MegaMorphAnimClip> mCallBack;

        public MorphAnimaClipContex(MegaMorphAnimClip clip, UnityEngine.Events.UnityAction<MegaMorphAnimClip> callBack)
        {
            mMorphAnimaClip = clip;
            mCallBack = callBack;
        }

        public void OnFinished()
        {
            Print.Log("非专属morphAnimClip:" + mMorphAnimaClip.name + " is play finished !!!!!!!!!");
            if (mCallBack != null)
            {
                mCallBack(mMorphAnimaClip);
            }
        }

        public float End
        {
            get
            {
                // The clip end is in seconds, because clips are added with frame numbers divided
                // by sourceFPS.
                return mMorphAnimaClip.end;
            }
        }

        public string GetAnimaClipName()
        {
            return mMorphAnimaClip.name;
        }
    }

    /// <summary>
    /// Holds a clip name with its start and end frame numbers in the shared morph's timeline.
    /// </summary>
    private struct MegaMorphAnimationInfo
    {
        public string Name;
        public int Start;
        public int End;

        public MegaMorphAnimationInfo(string name, int start, int end)
        {
            Name = name;
            Start = start;
            End = end;
        }
    }
}
