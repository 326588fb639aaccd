/*
 * Loads TextAsset data from asset bundles through AssetBundleRef and caches each result in a
 * static dictionary keyed by full name, including null for a failed load. ByRoot names resolve
 * under kDataPath. Unload and UnloadAll drop entries so the next call loads again.
 */
using System.Collections.Generic;
using UnityEngine;

public class RText : ResourcePath
{
	public static readonly string kDataPath = "Data";

	private static Dictionary<string, TextAsset> textDict = new Dictionary<string, TextAsset>();

	public static TextAsset LoadByRoot(string name)
	{
		string fullname = Fullname(kDataPath, name);
		return _Load(fullname);
	}

	public static TextAsset Load(string path, string name)
	{
		string fullname = Fullname(path, name);
		return _Load(fullname);
	}

	public static TextAsset Load(string fullname)
	{
		return _Load(fullname);
	}

	private static TextAsset _Load(string fullname)
	{
		if (string.IsNullOrEmpty(fullname))
		{
			return null;
		}

		if (textDict.ContainsKey(fullname))
		{
			return textDict[fullname];
		}

		TextAsset text = AssetBundleRef.LoadAsset<TextAsset>(fullname);
		textDict.Add(fullname, text);

		// A missing asset whose full name contains Data/CGConfig returns null without an error
		// log; that null is still cached.
		if (text == null && !fullname.Contains("Data/CGConfig"))
		{
			Print.LogError("load text failure! fullname = " + fullname);
		}
		return text;
	}

	#region Unload
	public static void Unload(string path, string name)
	{
		string fullname = Fullname(path, name);
		Unload(fullname);
	}

	public static void Unload(string fullname)
	{
		if (textDict.ContainsKey(fullname))
		{
			textDict.Remove(fullname);
		}
	}

	public static void UnloadAll()
	{
		textDict.Clear();
	}
	#endregion
}
