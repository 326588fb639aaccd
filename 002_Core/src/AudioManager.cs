/*
 * Plays sound effects and one background track, giving each clip a new GameObject with an
 * AudioSource made by the seven-argument PlayAudio. Effect sources are parented under the
 * effMusicParent child found in Awake and use the effect volume. The background source sits under
 * the manager itself and is reused across tracks. Instance finds or spawns the manager object on
 * first use and marks it to survive scene loads. A separate playSource field holds one single-shot
 * source, and IsPlaying, GetPlaying and EndSource act on it.
 */
using UnityEngine;



public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Parent of all effect sources; volume changes, stops and removals act on its AudioSource
    /// children.
    /// </summary>
    private GameObject effMusicParent = null;
    private static AudioManager m_pInstance = null;
    public const string PREFABNAME = "AudioManager";
    public const string AUDIONAME = "Audio:";
    private AudioSource m_BackgroundSource = null;

    private AudioSource playSource = null;

    private float _effectVolume = 1.0f;
    /// <summary>
    /// The background starts quieter than effects, at 0.6 against 1.0.
    /// </summary>
    private float _backGroundVolume = 0.6f;


    void Awake()
    {
        if (effMusicParent == null)
        {
            // The manager object needs a direct child named effMusicParent for this lookup to
            // succeed.
            effMusicParent = base.transform.FindChild("effMusicParent").gameObject;
        }
    }

    public float EffectVolum
    {

        get
        {
            return _effectVolume;
        }
        set
        {
            // The value is stored even with no parent. Only sources alive now are updated; later
            // sources read EffectVolum when they are created.
            _effectVolume = value;

            if (effMusicParent == null) return;
            AudioSource[] sourceArray = effMusicParent.GetComponentsInChildren<AudioSource>();
            for (int j = 0; j < sourceArray.Length; j++)
            {
                sourceArray[j].volume = _effectVolume;
            }
        }
    }

    public float BackGroundVolum
    {

        get
        {
            return _backGroundVolume;
        }
        set
        {
            _backGroundVolume = value;

            //背景音乐的进度条需要马上改变，而不仅仅改变下一次走这里时候的Volum
            if (m_BackgroundSource != null)
            {
                m_BackgroundSource.volume = _backGroundVolume;
            }
        }
    }


    
    /// <summary>
    /// Returns the text after the last slash, so 'Sound/ui/click' gives 'click'; a path with no
    /// slash is returned whole.
    /// </summary>
    string GetClipName(string sFilePath)
    {
        string sClipName = null;
        if (sFilePath.Contains("/"))
        {
            int idx = sFilePath.LastIndexOf("/");
            sClipName = sFilePath.Substring(idx + 1);
        }
        else
        {
            sClipName = sFilePath;
        }
        return sClipName;
    }

    public static AudioManager Instance()
    {
        if (m_pInstance == null)
        {
            GameObject pManager = GameObject.Find(PREFABNAME);
            if (pManager == null)
            {
                // A generated object is renamed to PREFABNAME, matching the name that Find looks
                // for above.
                pManager = RPrefab.Generate(RPrefab.kPrefabPath, PREFABNAME);
                pManager.name = PREFABNAME;
            }

            m_pInstance = pManager.AddComponent<AudioManager>();
            Object.DontDestroyOnLoad(pManager);
        }
        return m_pInstance;
    }

    /// <summary>
    /// Only one single-shot source exists at a time. While playSource is set, the clip is still
    /// loaded but nothing new plays, and true is returned.
    /// </summary>
    public bool PlayAudio(string sFilePath,  string SourceType)
    {
        if (string.IsNullOrEmpty(sFilePath))
            return false;
        AudioClip pClip = RAudio.LoadByRoot(sFilePath);
        if (pClip == null)
            return false;
        if (playSource == null)
        {
            if (effMusicParent == null) return false;
            playSource = PlayAudio(pClip, (effMusicParent.transform), this.EffectVolum, 1.0f, false, true);
            // Setting name on the component renames its GameObject to SourceType.
            playSource.name = SourceType;
            playSource.Play();
        }
        return true;        
    }

    public AudioSource GetPlaying()
    {
        return playSource;
    }
    /// <summary>
    /// 获取音频长
    /// </summary>
    public float GetAudioLength(int _audioID)
    {
        // An ID of zero or below gives 0 without a table lookup.
        if(_audioID <= 0)
            return 0;
        string _audioPath = ExcelData.Instance.Getvoice_dialogueData(_audioID).voice_name;
        if(!string.IsNullOrEmpty(_audioPath))
            return GetAudioLength(_audioPath);
        return 0;
    }
    /// <summary>
    /// 获取音频长
    /// </summary>
    public float GetAudioLength(string _clipName)
    {
        // Returns the clip length in seconds, or 0 when the clip does not load.
        AudioClip clip = RAudio.Load(ResourcePath.kSound + "/" + _clipName);
        if (clip != null)
        {
            return clip.length;
        }
        return 0;
    }

    /// <summary>
    /// 播放复苏语音
    /// </summary>
    public void PlayAudio(int AudioID)
    {
        if(AudioID <= 0)
            return;
        string _audioPath = ExcelData.Instance.Getvoice_dialogueData(AudioID).voice_name;
        if(!string.IsNullOrEmpty(_audioPath))
            this.Play(_audioPath);
    }

    /// <summary>
    /// 开启一个音效 （RAudio）
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public bool Play(string _name)
    {
        return Play(_name, false);
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public bool Play(string _name, bool loop)
    {
        // A zero or negative effect volume skips playback and returns false.
        if (EffectVolum <= 0)
            return false;

        if (effMusicParent == null)
            return false;

        AudioClip pClip = RAudio.Load(ResourcePath.kSound + "/" + _name);
        if (pClip == null)
            return false;
        AudioSource pSource = PlayAudio(pClip, (effMusicParent.transform), this.EffectVolum, 1.0f, loop, true);
        if (pSource != null)
        {
            //停止其他音乐的播放
            StopEffectAll();
            pSource.Play();
        }
        return true;
    }
    /// <summary>
    /// 播放声音片段
    /// </summary>
    public static bool Play(string sName, float delay)
    {
        // Returns true whatever the instance call did.
        Instance().PlayAudio(sName, false, delay);
        return true;
    }
    private AudioSource PlayAudio(string sFilePath, bool bLoop)
    {
        if (EffectVolum <= 0)
            return null;
        if (effMusicParent == null) return null;
        AudioClip pClip = RAudio.LoadByRoot(sFilePath);
        AudioSource pSource = PlayAudio(pClip, (effMusicParent.transform), this.EffectVolum, 1.0f, bLoop, true);
        if (pSource != null)
            pSource.Play();
        return pSource;
    }
    public AudioManager PlayAudio(string sFilePath, bool bLoop, float delay)
    {
        // At zero volume this returns the manager without playing; with no parent it returns null.
        if (EffectVolum <= 0)
            return this;
        if (effMusicParent == null) return null;
        AudioClip pClip = RAudio.LoadByRoot(sFilePath);
        AudioSource pSource = PlayAudio(pClip, (effMusicParent.transform), this.EffectVolum, 1.0f, bLoop, true);
        if (pSource != null)
        {
            // A positive delay starts the source through PlayDelayed, in seconds; zero or less
            // plays at once.
            if (delay > 0)
                pSource.PlayDelayed(delay);
            else
                pSource.Play();
        }
        return this;
    }

    public void StopEffect(string sFilePath, float delay)
    {
        if (effMusicParent == null) return;
        string sClipName = GetClipName(sFilePath);
        AudioSource[] sourceArray = effMusicParent.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource pSource in sourceArray)
        {
            if (sClipName.Equals(pSource.clip.name))
                pSource.Stop();
        }
    }

    public void EndSource()
    {
        if (null != playSource)
        {
            playSource.Stop();
            // Destroy here removes only the AudioSource component, not its GameObject.
            Destroy(playSource);
            playSource = null;
        }
    }

    public bool IsPlaying()
    {
        if (playSource != null)
        {
            return playSource.isPlaying;
        }
        return false;
    }

    public void StopEffectAll()
    {
        if (effMusicParent == null) return;
        AudioSource[] sourceArray = effMusicParent.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource pSource in sourceArray)
        {
            pSource.Stop();
        }

        if (playSource != null)
        {
            playSource.Stop();
        }
    }

    public void RemoveEffectAll()
    {
        if (effMusicParent == null) return;
        AudioSource[] sourceArray = effMusicParent.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource pSource in sourceArray)
        {
            pSource.Stop();

            // Each stopped source's GameObject goes to RPrefab.Delete with its clip length as the
            // second argument.
            RPrefab.Delete(pSource.gameObject, pSource.clip.length);
        }
    }
    /// <summary>
    /// 为背景音乐设置Clip，然后Play
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="bLoop"></param>
    /// <returns></returns>
    public AudioSource PlayBackground(string sName, bool bLoop)
    {
        //如果正在播放的背景音乐就是需要播放的，就直接return
        if (m_BackgroundSource != null && m_BackgroundSource.clip != null && sName == m_BackgroundSource.clip.name)
        {
            return m_BackgroundSource;
        }
        AudioClip pClip = RAudio.Load(ResourcePath.kSound + "/" + sName);
        if (m_BackgroundSource == null)
        {
            // The first background source is a child of this manager and is never auto-deleted.
            // Later calls swap its clip and take the new bLoop value.
            m_BackgroundSource = PlayAudio(pClip, base.gameObject.transform, this.BackGroundVolum, 1.0f, bLoop, false);
        }
        else
        {
            m_BackgroundSource.clip = pClip;
            m_BackgroundSource.loop = bLoop;
        }
        if (m_BackgroundSource != null)
        {
            // On the reused branch, Play restarts the source with the new clip and loop setting.
            m_BackgroundSource.Play();
        }
        return m_BackgroundSource;
    }

    public void StopBackground()
    {
        if (m_BackgroundSource != null)
        {
            m_BackgroundSource.Stop();
        }
    }
    public void PauseBackground()
    {
        if (m_BackgroundSource != null)
        {
            m_BackgroundSource.Pause();
        }
    }
    public void PlayBackground()
    {
        if (m_BackgroundSource != null)
        {
            m_BackgroundSource.Play();
        }
    }
    public AudioSource PlayAudio(AudioClip clip, Transform emitter, bool loop, bool bAutoDel)
    {
        // The shorter overloads fill in volume and pitch of 1.0. With an emitter the point is
        // Vector3.zero; without one the emitter is null and the point is used.
        return PlayAudio(clip, emitter, 1.0f, 1.0f, loop, bAutoDel);
    }

    public AudioSource PlayAudio(AudioClip clip, Transform emitter, float volume, float pitch, bool loop, bool bAutoDel)
    {
        return PlayAudio(clip, emitter, Vector3.zero, volume, pitch, loop, bAutoDel);
    }

    public AudioSource PlayAudio(AudioClip clip, Vector3 point, float volume, float pitch, bool loop, bool bAutoDel)
    {
        return PlayAudio(clip, null, point, volume, pitch, loop, bAutoDel);
    }

    public AudioSource PlayAudio(AudioClip clip, Transform emitter, Vector3 point, float volume, float pitch, bool loop, bool bAutoDel)
    {
        if (clip == null)
        {
            return null;
        }

        // Create an empty game object
        GameObject go = new GameObject(AUDIONAME + clip.name);
        if (emitter != null)
        {
            // A parented source starts at the emitter's position and moves with it; point is
            // ignored in that case.
            go.transform.SetParent(emitter);
            go.transform.position = emitter.position;
        }
        else
        {
            go.transform.position = point;
        }
        
        // Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        // Looping clips are never handed to RPrefab.Delete and must be stopped or removed by the
        // caller.
        if (bAutoDel && !loop)
        {
            RPrefab.Delete(go, clip.length);
        }
        return source;
    }
}
