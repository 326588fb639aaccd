/*
 * Loads Font assets through AssetBundleRef and caches each result under its full name in a static
 * dictionary that both the synchronous Load and the coroutine-style LoadAsync read and fill.
 * LoadByRoot and LoadAsyncByRoot use the fixed "Font" folder, and the path overloads combine a
 * folder with a name; all of them end in the full-name variants. Unload and UnloadAll only clear
 * cache entries.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 字体加载类
/// </summary>
public class RFont : ResourcePath {

    /// <summary>
    /// 字体目录（指定）
    /// </summary>
    public static readonly string kFontPath = "Font";
	
	public static Font LoadByRoot(string name)
	{
        string fullname = ResourcePath.Fullname(kFontPath, name);

		return Load(fullname);
	}

	public static Font Load(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name); 

		return Load(fullname);
	}
	
	public static Font Load(string fullname)
	{
		if (string.IsNullOrEmpty (fullname)) {
			return null;
		}

        if (fontDict.ContainsKey(fullname))
		{
            return fontDict[fullname];
		}
		
        Font font = AssetBundleRef.LoadAsset<Font>(fullname);
        // A null font is cached too, so later calls skip the error log and return null until
        // Unload removes the key.
        fontDict.Add(fullname, font);
		if(font == null){
			Print.LogError("load text failure! fullname = " + fullname);
		}
        return font;
    }

    /// <summary>
    /// 空迭代(辅助)
    /// </summary>
    static IEnumerator FunctionEmpty()
    {
        yield break;
    }
	
	/// <summary>
	/// 异步加载文件 根目录
	/// </summary>
	public static IEnumerator LoadAsyncByRoot(string name, UnityAction<Font> callback)
    {
        string fullname = ResourcePath.Fullname(kFontPath, name); 

		return LoadAsync(fullname, callback);
	}

    public static IEnumerator LoadAsync(string path, string name, UnityAction<Font> callback)
	{
        string fullname = ResourcePath.Fullname(path, name);

        return LoadAsync(fullname, callback);
	}
	
	/// <summary>
	/// 异步加载文件 任意目录 
	/// </summary>
	public static IEnumerator LoadAsync(string fullname, UnityAction<Font> callback)
	{
		// The callback fires synchronously with null and an empty enumerator is returned, so a
		// caller yielding on the result finishes at once.
		if (string.IsNullOrEmpty (fullname)) {
			if(callback != null){
				callback.Invoke(null);
			}
			return FunctionEmpty();
		}

        // A cache hit also calls back before returning, so code placed after the LoadAsync call
        // may already see the font.
        if (fontDict.ContainsKey(fullname))
		{
            if(callback != null){
                callback(fontDict[fullname]);
			}
            return FunctionEmpty ();
		}
		
		return AssetBundleRef.LoadAssetAsync<Font>(fullname, (Font font) =>
		                                                     {
            // Indexer assignment tolerates a key that another request stored while this one was
            // pending.
            fontDict[fullname] = font;
			if(font == null){
				Print.LogError("load text failure! fullname = " + fullname);
			}
			if(callback != null){
				callback(font);
			}
		});
	}
	
	public static void Unload(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name); 

        Unload(fullname);
	}
	
    public static void Unload(string fullname)
    {
        if (fontDict.ContainsKey(fullname))
        {
            fontDict.Remove(fullname);
        }
	}
	
	/// <summary>
	/// 释放缓存
	/// </summary>
	public static void UnloadAll()
	{
        fontDict.Clear();
	}
	
	/// <summary>
	/// 字体dictionary
	/// </summary>
    static Dictionary<string, Font> fontDict = new Dictionary<string, Font>();
}
