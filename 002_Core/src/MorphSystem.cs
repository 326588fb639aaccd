/*
 * Plays queued sequences of morph clips defined by a tab-separated config. Init parses the
 * MorConfig text into MorClipData by name and wires the child MegaMorph to a MegaMorphAnimator.
 * PlayMorph reads clip names, durations and delays from a morph_configData row, rebuilds the
 * animator's clip list and fills a queue of MorClip. Update takes one clip at a time, starts it
 * after its delay through Invoke and ticks it until its Timer reaches 0, then moves on. When
 * nothing is queued and the accompany type is Sleep, it queues sleep_stand again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MorphSystem : MonoBehaviour {

    /// <summary>
    /// Null means no clip is active, which lets Update take the next one from the queue.
    /// </summary>
    private MorClip CurrentMorClip;

    private MegaMorph morph;
    private MegaMorphAnimator morphAnimator;

    /// <summary>
    /// Holds the parsed config rows keyed by name; when names repeat, the first row read is kept.
    /// </summary>
    private Dictionary<string,MorClipData> morClipDatas = new Dictionary<string,MorClipData>();

    /// <summary>
    /// Each clip name is registered with the animator only once, while QueueClips still gets every
    /// occurrence.
    /// </summary>
    private Dictionary<string,MorClip> morClips = new Dictionary<string,MorClip>();

    private Queue<MorClip> QueueClips = new Queue<MorClip>();

    void Update() {
        if (CurrentMorClip == null && QueueClips.Count > 0) {
            CurrentMorClip = QueueClips.Dequeue();
            PlayMorph();
        } else if (CurrentMorClip == null && MapInfo.accompanyType == ACCOMPANY_TYPE.Sleep) //没有待动画播放
        {
            string[] name = new string[] {
                "sleep_stand",
            };
            int[] duration = new int[] {
                10000
            };
            // A new int array is all zeros, so sleep_stand starts with no delay.
            int[] delay = new int[1];
            PlayMorph(name, duration, delay, false);
        }
        
        if (CurrentMorClip != null) {
            CurrentMorClip.Tick();
            // The clip counts as done only when Timer reads exactly 0; the next frame then
            // dequeues the following one.
            if (CurrentMorClip.Timer == 0) {
                CurrentMorClip = null;
            }
        }
        
    }

    /// <summary>
    /// 系统初始化
    /// </summary>
    public void Init() {
        // Components are wired only when the config loads; otherwise they stay null and PlayMorph
        // later logs "component is not init".
        if (LoadClipData()) {
            if (morph == null) {
                morph = GetComponentInChildren<MegaMorph>();
            }
            morph.UseLimit = false;
            morph.animate = false;

            if (morphAnimator == null) {
                morphAnimator = BehaviourRef.GetComponent<MegaMorphAnimator>(gameObject);
            }

            morphAnimator.PlayOnStart = false;
            morphAnimator.morph = morph;

            Print.Log("MorphSystem init ok !!!    morClipDatas:" + morClipDatas.Count);
        }
    }

    public void PlayMorph(int _morphDataId) {

    }

    public void PlayMorph(int _morphDataId, float _time) {
        // Ids below 1 are rejected, and a returned row whose id is 0 is treated as not found.
        if (_morphDataId < 1) {
            Print.LogError("MorphData ID :" + _morphDataId);
            return;
        }

        morph_configData data = ExcelData.Instance.Getmorph_configData(_morphDataId);
        if (data.id == 0) {
            Print.LogError("MorphData is null !!!! :" + _morphDataId);
            return;
        }

        // The three lists are matched by index, and PlayMorph checks that their lengths agree.
        string[] name = StringUtils.SpliteString(data.clipsname, StringUtils.Tag1);
        int[] duration = StringUtils.SpliteInt(data.times, StringUtils.Tag1);
        int[] delay = StringUtils.SpliteInt(data.delays, StringUtils.Tag1);

        PlayMorph(name, duration, delay, true);
    }

    public void PlayMorph(string _morphDataId, float _time) {
        if (string.IsNullOrEmpty(_morphDataId)) {
            return;
        }
        PlayMorph(int.Parse(_morphDataId), _time);
    }

    public void PlayMorph(int _morphDataId, float _time, bool _speak) {

    }

    /// <summary>
    /// Starting a sequence replaces whatever was playing. It empties the animator clips, the
    /// registry and the queue, cancels a pending delayed start and drops the current clip.
    /// </summary>
    public void PlayMorph(string[] _names, int[] _durations, int[] _delays,bool _speak) {
        int length = _names.Length;
        if (length != _durations.Length || length != _delays.Length) {
            Print.LogError("Data err !!!   _names:" + _names.Length + " _durations:" + _durations.Length + " _delays:" + _delays.Length);
            return;
        }

        if (morph == null || morphAnimator == null) {
            Print.LogError("component is not init");
            return;
        }

        if (morClipDatas.Count == 0) {
            Print.LogError("No has morClipDatas !!!!");
            return;
        }

        if (morphAnimator.clips.Count > 0) {
            morphAnimator.current = (morphAnimator.clips.Count - 1);
            morphAnimator.clips.Clear();
        }

        if (morClips.Count > 0) {
            morClips.Clear();
        }

        if (QueueClips.Count > 0) {
            QueueClips.Clear();
        }

        CancelMorph();
        CurrentMorClip = null;

        for (int i = 0; i < _names.Length; i++) {
            string _name = _names[i];
            // Empty names and names missing from the config are skipped, while i still indexes the
            // matching duration and delay.
            if (!string.IsNullOrEmpty(_name)) {

                MorClipData data = GetMorClipData(_name);

                if ( data != null) {

                    MorClip[] clips = data.GetMorClips(TimeUtils.GetSecondTime(_durations[i]), TimeUtils.GetSecondTime(_delays[i]));

                    for (int j = 0; j < clips.Length; j++) {
                        if (!morClips.ContainsKey(clips[j].Name)) {
                            morClips.Add(clips[j].Name, clips[j]);
                            morphAnimator.clips.Add(clips[j].AnimClip);
                        }
                        QueueClips.Enqueue(clips[j]);
                    }
                }
            }
        }
        // The animator index returns to the first registered clip once the new list is built.
        morphAnimator.current = 0;
    }

    /// <summary>
    /// Expects CurrentMorClip to be set, which Update does before calling.
    /// </summary>
    private void PlayMorph() {
        CancelMorph();
        if (CurrentMorClip.Delay > 0) {
            // Invoke takes seconds, so Delay is used here as a number of seconds.
            Invoke("DelayPlayMorph", CurrentMorClip.Delay);
        } else {
            DelayPlayMorph();
        }
    }

    private void CancelMorph() {
        if (IsInvoking("DelayPlayMorph")) {
            CancelInvoke("DelayPlayMorph");
        }
    }

    /// <summary>
    /// 表情延迟播放
    /// </summary>
    private void DelayPlayMorph() {
        // Plays at speed 1 with the loop mode already stored on the clip.
        _PlayMorph(CurrentMorClip.Name, CurrentMorClip.AnimClip.loop, 1);
        CurrentMorClip.Play();
    }

    private void _PlayMorph(string _clipname, MegaRepeatMode _loop, float _speed) {
        // Does nothing when the name was not registered with the animator.
        MegaMorphAnimClip clip = morphAnimator.clips.Find(e => e.name == _clipname);
        if (clip != null) {
            clip.loop = _loop;
            clip.speed = _speed;
            morphAnimator.PlayClip(_clipname);
        }
    }

    /// <summary>
    /// 加载配置数据
    /// </summary>
    /// <returns></returns>
    private bool LoadClipData() {
        if (morClipDatas.Count > 0) {
            morClipDatas.Clear();
        }

        string data = string.Empty;
       
        try {
            TextAsset textAsset = RText.Load("Mor", "MorConfig");
            if (textAsset != null) {
                System.IO.Stream s = new System.IO.MemoryStream(textAsset.bytes);
                System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.UTF8);

                // The first line is skipped as a header. Each row needs at least six tab-separated
                // fields, and shorter rows are logged and skipped.
                sr.ReadLine();
                data = sr.ReadLine();

                while (data != null) {
                    string[] fields = data.Split('\t');
                    if (fields.Length >= 6) {
                        MorClipData morData = new MorClipData(fields);
                      
                        if (!morClipDatas.ContainsKey(morData.name))
                        {
                            morClipDatas.Add(morData.name, morData);
                        }
                    } else {
                        Print.LogError("load data error : " + data);
                    }
                    data = sr.ReadLine();
                }
                sr.Close();
                s.Close();
                // Returns true even if no row was valid. False means the asset was missing or
                // parsing threw.
                return true;
            }
        } catch (System.Exception e) {
            // The log shows the line being parsed when the exception was thrown.
            Print.LogError("parse text failure! line = " + data);
            Print.LogException(e);
        }
        return false;
    }

    private MorClipData GetMorClipData(string _dataName) {
        if (morClipDatas.ContainsKey(_dataName)) {
            return morClipDatas[_dataName];
        }
        return null;
    }
}
