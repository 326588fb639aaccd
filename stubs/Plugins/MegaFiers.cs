// Stand-in for the MegaFiers morph plug-in (not served by any registry): MegaMorph (a morph whose
// animation time runs while animate is on) and MegaMorphAnimator (named clips over the morph's
// timeline). No mesh is deformed: only the timing that the project reads.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame the animator moves its time through the current clip at the clip's speed, wrapping it
/// within start to end on Loop or holding it at end, and writes it to its morph's animtime; a morph
/// advances animtime itself only while animate is on.
/// </summary>
public enum MegaRepeatMode
{
    Loop,
    Clamp,
}

public class MegaMorph : MonoBehaviour
{
    public string Label = string.Empty;
    public bool UseLimit;
    public bool animate;
    public float animtime;
    public float looptime;
    public MegaRepeatMode repeatMode = MegaRepeatMode.Loop;

    void Update()
    {
        if (!animate)
            return;
        animtime += Time.deltaTime;
        if (repeatMode == MegaRepeatMode.Clamp)
            animtime = Mathf.Min(animtime, looptime);
        else if (looptime > 0f)
            animtime %= looptime;
    }
}

public class MegaMorphAnimClip
{
    public string name;
    public float start;
    public float end;
    public MegaRepeatMode loop;
    public float speed = 1f;

    public MegaMorphAnimClip(string name, float start, float end, MegaRepeatMode loop)
    {
        this.name = name;
        this.start = start;
        this.end = end;
        this.loop = loop;
    }
}

public class MegaMorphAnimator : MonoBehaviour
{
    public List<MegaMorphAnimClip> clips = new List<MegaMorphAnimClip>();
    public bool PlayOnStart;
    public MegaMorph morph;
    public int current;
    public float sourceFPS = 30f;
    private float time;
    private bool playing;

    public void AddClip(string name, float start, float end, MegaRepeatMode loop)
    {
        clips.Add(new MegaMorphAnimClip(name, start, end, loop));
    }

    public void PlayClip(string name)
    {
        int index = clips.FindIndex(c => c.name == name);
        if (index < 0)
            return;
        current = index;
        time = clips[index].start;
        playing = true;
    }

    /// <summary>The time on the morph's timeline, in seconds.</summary>
    public float GetTime()
    {
        return time;
    }

    void Start()
    {
        if (PlayOnStart && clips.Count > 0)
            PlayClip(clips[current].name);
    }

    void Update()
    {
        if (!playing || current >= clips.Count)
            return;
        MegaMorphAnimClip clip = clips[current];
        time += Time.deltaTime * clip.speed;
        if (time > clip.end)
        {
            if (clip.loop == MegaRepeatMode.Loop && clip.end > clip.start)
                time = clip.start + (time - clip.start) % (clip.end - clip.start);
            else
                time = clip.end;
        }
        if (morph != null)
            morph.animtime = time;
    }
}
