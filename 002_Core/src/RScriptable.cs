/*
 * Finds components inside prefabs. Each prefab is loaded once through RPrefab.Load and cached in
 * this class's own dictionary keyed by prefab path, so it is also held by RPrefab's cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class RScriptable : Resource
{
	public static readonly string kScriptablePath = "Scriptable";

	private static Dictionary<string, GameObject> prefabDict = new Dictionary<string, GameObject>();

	/// <summary>
	/// Shows the intended call: fetch the SpriteRenderer named sprite01 from the prefab at sprites
	/// and read its sprite.
	/// </summary>
	void ForExample()
	{
		var sr = LoadAsset<SpriteRenderer>("sprites", "sprite01");
		if (sr != null)
		{
			var sprite = sr.sprite;
			if (sprite != null)
			{
				Debug.Log("sprite.name" + sprite.name);
			}
		}
	}

	public static T LoadAsset<T>(string prefabPath, string assetName) where T : Component
	{
		GameObject prefab = _Load(prefabPath);
		return ComponentFinder.FindByName<T>(prefab, assetName);
	}

	public static T[] LoadAllAssets<T>(string prefabPath) where T : Component
	{
		GameObject prefab = _Load(prefabPath);
		if (prefab != null)
		{
			// Passing true includes inactive children and the root itself. Returning null rather
			// than an empty array signals that the prefab did not load.
			return prefab.GetComponentsInChildren<T>(true);
		}
		return null;
	}

	/// <summary>
	/// A failed load is cached as null, so later calls return null without logging until Unload
	/// removes the path.
	/// </summary>
	private static GameObject _Load(string prefabPath)
	{
		if (string.IsNullOrEmpty(prefabPath))
		{
			return null;
		}

		if (prefabDict.ContainsKey(prefabPath))
		{
			return prefabDict[prefabPath];
		}

		GameObject prefab = RPrefab.Load(prefabPath);
		prefabDict.Add(prefabPath, prefab);
		
		if (prefab == null)
		{
			Print.LogError("load prefab failure! prefabPath = " + prefabPath);
		}
		return prefab;
	}

	#region Unload
	public static void Unload(string prefabPath)
	{
		if (prefabDict.ContainsKey(prefabPath))
		{
			prefabDict.Remove(prefabPath);
		}
	}

	public static void UnloadAll()
	{
		prefabDict.Clear();
	}
	#endregion
}
