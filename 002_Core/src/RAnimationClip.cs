/*
 * Loads AnimationClip assets by name through AssetBundleRef and keeps each result in a static
 * dictionary keyed by full name, so repeated requests reuse the first load. The root,
 * path-plus-name and full-name overloads, synchronous or asynchronous, all reduce to a full name
 * and pass it to _Load or _LoadAsync, which share that one cache. UnLoadAnimation and
 * UnLoadAllAnimation only drop dictionary entries.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 动画资源加载类
/// name：Slash.anim
/// Path:  Cartoon/Animation/Slash.anim
/// </summary>
public class RAnimationClip : ResourcePath {

	/// <summary>
	/// animation目录
	/// </summary>
    public static readonly string kAnimationPath = "Animation";
	public static readonly string kAnimationSleepPath = "Animation/sleep";

    public static AnimationClip LoadByRoot(string name)
	{
        string fullname = ResourcePath.Fullname(kAnimationPath, name); 

		return _Load(fullname);
	}

	public static AnimationClip Load(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name); 

		return _Load(fullname);
	}

	public static AnimationClip Load(string fullname)
	{
		return _Load(fullname);
	}
	
	private static AnimationClip _Load(string fullname)
	{
		// Null or empty names return null without touching the cache or logging.
		if (string.IsNullOrEmpty (fullname)) {
			return null;
		}
		
		if (animationClipDict.ContainsKey(fullname))
		{
			return animationClipDict[fullname];
		}
		
		// A failed load is still added as null, so later calls for the same name return the cached
		// null without retrying until UnLoadAnimation removes the entry.
		AnimationClip animationclip = AssetBundleRef.LoadAsset<AnimationClip>(fullname);
		animationClipDict.Add(fullname, animationclip);
		if(animationclip == null){
			Print.LogError("load Animation failure! fullname = " + fullname);
		}
		return animationclip;
    }
	
	/// <summary>
	///  空协程(辅助)
	/// </summary>
    static IEnumerator FunctionEmpty()
    {
        // Gives callers of the async methods an enumerator they can still yield on when the result
        // has already been delivered synchronously.
        yield break;
	}

    public static IEnumerator LoadAsyncByRoot(string name, UnityAction<AnimationClip> callback)
	{
        string fullname = ResourcePath.Fullname(kAnimationPath, name); 

		return _LoadAsync(fullname, callback);
	}
	
	public static IEnumerator LoadAsync(string path, string name, UnityAction<AnimationClip> callback)
	{
        string fullname = ResourcePath.Fullname(path, name); 

		return _LoadAsync(fullname, callback);
	}

    public static IEnumerator LoadAsync(string fullname, UnityAction<AnimationClip> callback)
    {
		return _LoadAsync (fullname, callback);
	}

	private static IEnumerator _LoadAsync(string fullname, UnityAction<AnimationClip> callback)
	{
		// Null, empty and cached names invoke the callback immediately, before this method
		// returns. Only an uncached name goes through AssetBundleRef.LoadAssetAsync, whose
		// enumerator is returned.
		if (string.IsNullOrEmpty (fullname)) {
			if(callback != null){
				callback.Invoke(null);
			}
		    return FunctionEmpty();
		}
		
        if (animationClipDict.ContainsKey(fullname))
		{
            if (callback != null) {
                callback(animationClipDict[fullname]);
            }
			return FunctionEmpty();
		}

		return AssetBundleRef.LoadAssetAsync<AnimationClip>(fullname, (AnimationClip animationclip) =>
		{
			// Uses indexer assignment rather than Add. If two async requests for the same name
			// start before either finishes, the later completion overwrites the stored entry
			// instead of throwing.
			animationClipDict[fullname] = animationclip;
			if(animationclip == null){
				Print.LogError("load Animation failure! fullname = " + fullname);
			}
			if(callback != null){
				callback(animationclip);
			}
		});
	}

	public static void UnLoadAnimation(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name); 
        UnLoadAnimation(fullname);
	}

    public static void UnLoadAnimation(string fullname)
    {
        // Removing the entry only forgets the cached reference, so the next Load fetches again
        // through AssetBundleRef.
        if (animationClipDict.ContainsKey(fullname))
        {
            animationClipDict.Remove(fullname);
        }
	}
	
	/// <summary>
	/// 释放缓存
	/// </summary>
	public static void UnLoadAllAnimation()
	{
		animationClipDict.Clear();
	}
	
	/// <summary>
	/// 动画dictionary
	/// </summary>
	static Dictionary<string, AnimationClip> animationClipDict = new Dictionary<string, AnimationClip>();
}
