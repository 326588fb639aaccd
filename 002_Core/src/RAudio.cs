/*
 * Synchronous AudioClip loader that caches each clip, including a null from a failed load, in a
 * static dictionary keyed by full name. The LoadByRoot and path overloads build that name and
 * defer to Load(fullname). Unload and UnloadAll only drop entries, so the next Load fetches again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音频加载类
/// </summary>
public class RAudio : ResourcePath {

    /// <summary>
    /// 音频目录（指定）
    /// </summary>
    public static readonly string kAudioPath = "Audio";

    public static AudioClip LoadByRoot(string name)
	{
        string fullname = ResourcePath.Fullname(kAudioPath, name); 

		return Load(fullname);
	}
	
	public static AudioClip Load(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name);

		return Load(fullname);
	}
	
	public static AudioClip Load(string fullname)
	{
		if (string.IsNullOrEmpty (fullname)) {
			return null;
		}

        if (audioDict.ContainsKey(fullname))
		{
            return audioDict[fullname];
		}
		
        AudioClip audioClip = AssetBundleRef.LoadAsset<AudioClip>(fullname);
        // Add cannot collide here because ContainsKey was checked just above. Because a null
        // result is stored, a missing clip is logged once and afterwards silently returns null.
        audioDict.Add(fullname, audioClip);
		if(audioClip == null){
            Print.LogError("load audio failure! fullname = " + fullname);
		}
        return audioClip;
	}
	
	public static void Unload(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name); 
        Unload(fullname);
	}
	
    public static void Unload(string fullname)
    {
        if (audioDict.ContainsKey(fullname))
        {
            audioDict.Remove(fullname);
        }
	}
	
	/// <summary>
	/// 释放缓存
	/// </summary>
	public static void UnloadAll()
	{
        audioDict.Clear();
	}
	
	/// <summary>
	/// 音频dictionary
	/// </summary>
    static Dictionary<string, AudioClip> audioDict = new Dictionary<string, AudioClip>();
}
