/*
 * Loads prefabs from asset bundles through AssetBundleRef, keeps each result in a static cache
 * keyed by full name, and makes copies of them. Every public overload builds a full name with
 * Fullname (using kPrefabPath for the ByRoot forms) and passes it to _Load or _LoadAsync. The
 * Generate overloads then hand the cached prefab to Generate(Object) or Generate(Object,
 * Transform), which clone, rename and parent it. Async variants return an IEnumerator and report
 * through a callback, which fires at once when the name is empty or already cached. Deletions
 * advance a shared counter that runs Resources.UnloadUnusedAssets in batches, and the Unload
 * methods only forget cache entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RPrefab : ResourcePath
{
	/// <summary>
	/// Root folder used by every ByRoot overload when building a full name.
	/// </summary>
	public static readonly string kPrefabPath = "Prefab";

	/// <summary>
	/// Cache shared by the sync and async paths. A key may map to null when its load failed, and it
	/// stays that way until Unload or UnloadAll removes it.
	/// </summary>
	private static Dictionary<string, GameObject> prefabDict = new Dictionary<string, GameObject>();

	/// <summary>
	/// Counts Delete calls since the last Resources.UnloadUnusedAssets; UnloadUnusedAssets holds
	/// the threshold.
	/// </summary>
	private static int index = 0;

	#region Exists
	/// <summary>
	/// Only reports whether a load has been attempted and cached, without touching the asset
	/// bundle. It returns true for a name whose load failed.
	/// </summary>
	public static bool HasPrefabByRoot(string name)
	{
		string fullname = Fullname(kPrefabPath, name);
		return prefabDict.ContainsKey(fullname);
	}

	public static bool HasPrefab(string path, string name)
	{
		string fullname = Fullname(path, name);
		return prefabDict.ContainsKey(fullname);
	}

	public static bool HasPrefab(string fullname)
	{
		return prefabDict.ContainsKey(fullname);
	}
	#endregion

	#region Load
	public static GameObject LoadByRoot(string name)
	{
		string fullname = Fullname(kPrefabPath, name);
		return _Load(fullname);
	}

	public static GameObject Load(string path, string name)
	{
		string fullname = Fullname(path, name);
		return _Load(fullname);
	}

	public static GameObject Load(string fullname)
	{
		return _Load(fullname);
	}

	/// <summary>
	/// Empty names return null and are not cached. A cached name returns its stored value, even if
	/// that is null. Otherwise the bundle result is stored with Add before the null check, so a
	/// failed load is logged once and later calls return null without retrying.
	/// </summary>
	private static GameObject _Load(string fullname)
	{
		if (string.IsNullOrEmpty(fullname))
		{
			return null;
		}

		if (prefabDict.ContainsKey(fullname))
		{
			return prefabDict[fullname];
		}

		GameObject prefab = AssetBundleRef.LoadAsset<GameObject>(fullname);
		prefabDict.Add(fullname, prefab);
		
		if (prefab == null)
		{
			Print.LogError("load prefab failure! fullname = " + fullname);
		}
		return prefab;
	}
    #endregion
	
	#region Generate
	/// <summary>
	/// Loads and then clones. If the load returned null, Generate(Object) returns null too, so
	/// callers must check the result.
	/// </summary>
	public static GameObject GenerateByRoot(string name)
	{
		GameObject prefab = LoadByRoot(name);
		return Generate(prefab);
	}

	public static GameObject Generate(string path, string name)
	{
		GameObject prefab = Load(path, name);
        return Generate(prefab);
	}

	public static GameObject Generate(string fullname)
    {
		GameObject prefab = Load(fullname);
		return Generate(prefab);
	}

	public static GameObject GenerateByRoot(string name, Transform parent)
	{
		GameObject prefab = LoadByRoot(name);
		return Generate(prefab, parent);
	}

	public static GameObject Generate(string path, string name, Transform parent)
	{
		GameObject prefab = Load(path, name);
		return Generate(prefab, parent);
	}

	public static GameObject Generate(string fullname, Transform parent)
	{
		GameObject prefab = Load(fullname);
		return Generate(prefab, parent);
	}
	#endregion
	
	#region Generate<T>
	/// <summary>
	/// Clones the prefab and gives the new instance to BehaviourRef.GetComponent, which picks out
	/// the T component.
	/// </summary>
	public static T GenerateByRoot<T>(string name) where T : Component
	{
		GameObject obj = GenerateByRoot(name);
		return BehaviourRef.GetComponent<T>(obj);
	}

	public static T Generate<T>(string path, string name) where T : Component
	{
		GameObject obj = Generate(path, name);
		return BehaviourRef.GetComponent<T>(obj);
	}

	public static T Generate<T>(string fullname) where T : Component
    {
		GameObject obj = Generate(fullname);
		return BehaviourRef.GetComponent<T>(obj);
	}

	public static T GenerateByRoot<T>(string name, Transform parent) where T : Component
	{
		GameObject obj = GenerateByRoot(name, parent);
		return BehaviourRef.GetComponent<T>(obj);
	}

	public static T Generate<T>(string path, string name, Transform parent) where T : Component
	{
		GameObject obj = Generate(path, name, parent);
		return BehaviourRef.GetComponent<T>(obj);
	}

	public static T Generate<T>(string fullname, Transform parent) where T : Component
    {
		GameObject obj = Generate(fullname, parent);
		return BehaviourRef.GetComponent<T>(obj);
	}
	#endregion

	#region Async
	/// <summary>
	/// Finishes on its first MoveNext. It is returned when the result was already delivered
	/// synchronously, so callers still get an enumerator to step.
	/// </summary>
	private static IEnumerator FunctionEmpty()
	{
		yield break;
	}
	#endregion

	#region LoadAsync
	public static IEnumerator LoadAsyncByRoot(string name, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(kPrefabPath, name);
		return _LoadAsync(fullname, callback);
	}

	public static IEnumerator LoadAsync(string path, string name, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(path, name);
		return _LoadAsync(fullname, callback);
	}

	public static IEnumerator LoadAsync(string fullname, UnityAction<GameObject> callback)
    {
		return _LoadAsync(fullname, callback);
	}

	/// <summary>
	/// In the empty and cached cases the callback runs before this method returns. Only an uncached
	/// name defers the callback into the delegate given to AssetBundleRef.LoadAssetAsync, so it
	/// runs whenever that loader invokes the delegate.
	/// </summary>
	private static IEnumerator _LoadAsync(string fullname, UnityAction<GameObject> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{
			if (callback != null)
			{
				callback(null);
			}
			return FunctionEmpty();
		}

		if (prefabDict.ContainsKey(fullname))
		{
			if (callback != null)
			{
				callback(prefabDict[fullname]);
			}
			return FunctionEmpty();
		}
		return AssetBundleRef.LoadAssetAsync<GameObject>(fullname, delegate(GameObject prefab) {
			// Uses indexer assignment rather than Add because two async loads for the same name
			// can both be pending. The second one to finish would make Add throw on the existing
			// key.
			prefabDict[fullname] = prefab;
			if (prefab == null)
			{
				Print.LogError("load prefab failure! fullname = " + fullname);
			}
			
			if (callback != null)
			{
				callback(prefab);
			}
		});
	}
	#endregion

	#region GenerateAsync
	public static IEnumerator GenerateAsyncByRoot(string name, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(kPrefabPath, name);
		return _GenerateAsync(fullname, callback);
	}

	public static IEnumerator GenerateAsync(string path, string name, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(path, name);
        return _GenerateAsync(fullname, callback);
	}

	public static IEnumerator GenerateAsync(string fullname, UnityAction<GameObject> callback)
    {
		return _GenerateAsync(fullname, callback);
	}

	/// <summary>
	/// A cached prefab is cloned right away; otherwise the clone happens inside the _LoadAsync
	/// callback. A failed load passes null to Generate, so the callback receives null, and an empty
	/// name gives null without any load attempt.
	/// </summary>
	private static IEnumerator _GenerateAsync(string fullname, UnityAction<GameObject> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{
			if (callback != null)
			{
				callback(null);
			}
			return FunctionEmpty();
		}

		if (prefabDict.ContainsKey(fullname))
		{
			GameObject obj = Generate(prefabDict[fullname]);
			if (callback != null)
			{
				callback(obj);
			}
			return FunctionEmpty();
		}
		return _LoadAsync(fullname, delegate(GameObject prefab) {
			GameObject obj = Generate(prefab);
			if (callback != null)
			{
				callback(obj);
			}
		});
	}
	#endregion

	#region GenerateAsync
	public static IEnumerator GenerateAsyncByRoot(string name, Transform parent, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(kPrefabPath, name);
        return _GenerateAsync(fullname, parent, callback);
	}

	public static IEnumerator GenerateAsync(string path, string name, Transform parent, UnityAction<GameObject> callback)
	{
		string fullname = Fullname(path, name);
        return _GenerateAsync(fullname, parent, callback);
	}

	public static IEnumerator GenerateAsync(string fullname, Transform parent, UnityAction<GameObject> callback)
    {
		return _GenerateAsync(fullname, parent, callback);
	}

	/// <summary>
	/// Follows the same flow as the parentless version, but Generate(Object, Transform) places the
	/// clone under parent.
	/// </summary>
	private static IEnumerator _GenerateAsync(string fullname, Transform parent, UnityAction<GameObject> callback)
	{
		if (string.IsNullOrEmpty(fullname))
		{
			if (callback != null)
			{
				callback(null);
			}
			return FunctionEmpty();
		}

		if (prefabDict.ContainsKey(fullname))
		{
			GameObject obj = Generate(prefabDict[fullname], parent);
			if (callback != null)
			{
				callback(obj);
			}
			return FunctionEmpty();
		}
		return _LoadAsync(fullname, delegate(GameObject prefab) {
			GameObject obj = Generate(prefab, parent);
			if (callback != null)
			{
				callback(obj);
			}
		});
	}
	#endregion

	#region GenerateAsync<T>
	public static IEnumerator GenerateAsyncByRoot<T>(string name, UnityAction<T> callback) where T : Component
	{
		string fullname = Fullname(kPrefabPath, name);
        return _GenerateAsync(fullname, callback);
	}

	public static IEnumerator GenerateAsync<T>(string path, string name, UnityAction<T> callback) where T : Component
	{
		string fullname = Fullname(path, name);
        return _GenerateAsync(fullname, callback);
	}

	public static IEnumerator GenerateAsync<T>(string fullname, UnityAction<T> callback) where T : Component
    {
		return _GenerateAsync(fullname, callback);
	}

	/// <summary>
	/// In both the immediate and the deferred path, the clone's T component is fetched with
	/// BehaviourRef.GetComponent before the callback runs.
	/// </summary>
	private static IEnumerator _GenerateAsync<T>(string fullname, UnityAction<T> callback) where T : Component
	{
		if (string.IsNullOrEmpty(fullname))
		{
			if (callback != null)
			{
				callback(null);
			}
			return FunctionEmpty();
		}

		if (prefabDict.ContainsKey(fullname))
		{
			GameObject obj = Generate(prefabDict[fullname]);
			T t = BehaviourRef.GetComponent<T>(obj);
			if (callback != null)
			{
				callback(t);
			}
			return FunctionEmpty();
		}
		return _LoadAsync(fullname, delegate(GameObject prefab) {
			GameObject obj = Generate(prefab);
			T t = BehaviourRef.GetComponent<T>(obj);
			if (callback != null)
			{
				callback(t);
			}
		});
	}
	#endregion

	#region GenerateAsync<T>
	public static IEnumerator GenerateAsyncByRoot<T>(string name, Transform parent, UnityAction<T> callback) where T : Component
    {
		string fullname = Fullname(kPrefabPath, name);
        return _GenerateAsync(fullname, parent, callback);
	}

	public static IEnumerator GenerateAsync<T>(string path, string name, Transform parent, UnityAction<T> callback) where T : Component
	{
		string fullname = Fullname(path, name);
        return _GenerateAsync(fullname, parent, callback);
	}

	public static IEnumerator GenerateAsync<T>(string fullname, Transform parent, UnityAction<T> callback) where T : Component
    {
		return _GenerateAsync(fullname, parent, callback);
	}

	private static IEnumerator _GenerateAsync<T>(string fullname, Transform parent, UnityAction<T> callback) where T : Component
	{
		if (string.IsNullOrEmpty(fullname))
		{
			if (callback != null)
			{
				callback(null);
			}
			return FunctionEmpty();
		}

		if (prefabDict.ContainsKey(fullname))
		{
			GameObject obj = Generate(prefabDict[fullname], parent);
			T t = BehaviourRef.GetComponent<T>(obj);
			if (callback != null)
			{
				callback(t);
			}
			return FunctionEmpty();
		}
		return _LoadAsync(fullname, delegate(GameObject prefab) {
			GameObject obj = Generate(prefab, parent);
			T t = BehaviourRef.GetComponent<T>(obj);
			if (callback != null)
			{
				callback(t);
			}
		});
	}
	#endregion

	#region original
	/// <summary>
	/// Instantiate names the copy after its source with "(Clone)" appended. That suffix and every
	/// "_hd" are stripped, so a source named Hero_hd gives an instance named Hero.
	/// </summary>
	public static GameObject Generate(Object original)
	{
		if (original == null)
		{
			return null;
		}
		var obj = Object.Instantiate(original) as GameObject;
		obj.name = obj.name.Replace("(Clone)", string.Empty).Replace("_hd", string.Empty);
		return obj;
	}

	public static GameObject Generate(Object original, Transform parent)
	{
		if (original == null)
		{
			return null;
		}
		var obj = Object.Instantiate(original) as GameObject;
		obj.name = obj.name.Replace("(Clone)", string.Empty).Replace("_hd", string.Empty);
		// SetParent keeps the world pose, so the local values are reset afterwards to put the
		// clone at the parent's origin.
		obj.transform.SetParent(parent);
		// UI objects get a zero anchored position and a zero size delta, which makes their size
		// equal to their anchor area inside the parent. Other objects get zero local position and
		// rotation. Both kinds get unit scale.
		if (obj.transform is RectTransform)
		{
			RectTransform rt = obj.transform as RectTransform;
			rt.anchoredPosition = Vector2.zero;
			rt.sizeDelta = Vector2.zero;
			rt.localScale = Vector3.one;
		}
		else
		{
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}
		// Only the root object takes the parent's layer; its children keep the layers stored in
		// the prefab.
		if (parent != null)
		{
			obj.layer = parent.gameObject.layer;
		}
		return obj;
	}
	#endregion

	#region RemoveObject
	/// <summary>
	/// Destroy removes the object at the end of the current frame. Each call also advances the
	/// batched UnloadUnusedAssets counter.
	/// </summary>
	public static void Delete(Object obj)
	{
		if (obj != null)
		{
			Object.Destroy(obj);
            UnloadUnusedAssets();
        }
	}

	/// <summary>
	/// The object goes after delay seconds, but the unload counter advances now.
	/// </summary>
	public static void Delete(Object obj, float delay)
	{
		if (obj != null)
		{
            Object.Destroy(obj, delay);
            UnloadUnusedAssets();
        }
	}

	/// <summary>
	/// DestroyImmediate removes the object within this call instead of at frame end.
	/// </summary>
	public static void DeleteImmediate(Object obj)
	{
		if (obj != null)
		{
			Object.DestroyImmediate(obj);
            UnloadUnusedAssets();
        }
	}
    #endregion

    #region UnloadUnusedAssets
    /// <summary>
    /// Runs Resources.UnloadUnusedAssets once every 1001 calls. The post-increment compares the old
    /// value, so calls that see index 0 through 999 return early, and the call that sees 1000
    /// resets the counter and unloads.
    /// </summary>
    private static void UnloadUnusedAssets()
    {
        if (index++ < 1000)
        {
            return;
        }
        index = 0;
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Unload
    public static void Unload(string path, string name)
	{
		string fullname = Fullname(path, name);
		Unload(fullname);
	}

	/// <summary>
	/// Only drops the cache entry, and instances already generated stay in the scene. The next Load
	/// for the name asks AssetBundleRef again, which also retries a name whose earlier failure was
	/// cached as null.
	/// </summary>
	public static void Unload(string fullname)
	{
		if (prefabDict.ContainsKey(fullname))
		{
			prefabDict.Remove(fullname);
		}
	}

	/// <summary>
	/// Forgets every cached prefab, including cached failures. RScriptable keeps its own separate
	/// cache, which this does not clear.
	/// </summary>
	public static void UnloadAll()
	{
		prefabDict.Clear();
	}
	#endregion
}
