/*
 * Serves assets from asset bundles through an in-memory cache. The bundle's load type in its name
 * data picks one of three behaviours: read only from the cache, load and cache on a miss, or load,
 * cache and then unload the bundle. Synchronous loads check the isLoading flag and the names, and
 * LoadAsset and LoadAllAsset lower-case the bundle name before the lookup. Cached objects go into
 * objectDic through SaveAssets, and whole-bundle loads also record the requested type in
 * allAssetsTypeDic. Only that record lets GetLoadedAllAssetsByType answer from the cache, and the
 * unload methods clear both maps together for a bundle when asked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AssetManager : AssetBundleManager
{
    /// <summary>
    /// Cache of loaded assets: bundle name, then asset name in any case, then at most one object
    /// per runtime type, so a texture and a sprite sharing a name can both be kept.
    /// </summary>
    Dictionary<string, Dictionary<string, List<UnityEngine.Object>>> objectDic = new Dictionary<string, Dictionary<string, List<UnityEngine.Object>>>();

    /// <summary>
    /// Bundles whose assets were all cached, with the types they were loaded as; only these answer
    /// a load of all assets from the cache.
    /// </summary>
    Dictionary<string, List<System.Type>> allAssetsTypeDic = new Dictionary<string, List<System.Type>>();



    /// <summary>
    /// 根据assetBundleName和assetName读取资源，而不是bundle.LoadAsset<T>();
    /// 在AssetBundleConfig.xml里面，该AssetBundle为LoadOnlyBegin或AutoSave时，从asset管理类里面读取，否则从AssetBundle里面读取；
    /// </summary>
    public T LoadAsset<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
    {
        // Every public load refuses to run while the preload flag is set; it logs and returns
        // null.
        if (isLoading)
        {
            Print.LogError("正在预加载资源，不允许读取资源");
            return null;
        }

        if (string.IsNullOrEmpty(assetBundleName) || string.IsNullOrEmpty(assetName))
        {
            Print.LogError("assetBundleName或assetName不能为空");
            return null;
        }
        // Lower-casing lets the name-data lookup and the cache keys agree; asset names need no
        // change because the inner cache dictionary ignores case.
        assetBundleName = assetBundleName.ToLower();


        //验证assetBundleName的正确性
        AssetBundleNameSinlgeData abnData = nameData.GetSingleDataByAssetBundleName(assetBundleName);
        if (abnData == null)
        {
            Print.LogError("AssetBundle名字错误，或者此AssetBundle不存在");
            return null;
        }


        // A load type not handled below reaches the final return null.
        switch (abnData.loadType)
        {
            case AssetBundleLoadType.AutoSaveABDestroyAB:
                // A hit needs an object cached under this name whose runtime type is T or derives
                // from T.
                T cached = GetLoadedAssetByType<T>(assetBundleName, assetName);
                if (cached != null)
                {
                    return cached;
                }

                string error;
                // The error text filled here is not read; a null bundle only leads to the log
                // below.
                LoadedAssetBundle loadedAssetBundle = GetLoadedAssetBundle(assetBundleName, out error);
                if (loadedAssetBundle != null)
                {
                    // The bundle is unloaded right after the asset is cached (OnSaveAsset unloads
                    // with false), so the loaded asset itself is returned.
                    T asset = loadedAssetBundle.assetBundle.LoadAsset<T>(assetName);
                    // OnSaveAsset logs and returns early when asset is null, so a missing asset
                    // gives null with nothing cached and no unload.
                    OnSaveAsset(assetBundleName, asset);
                    return asset;
                }
                else
                {
                    Print.LogError("此AssetBundle不支持同步加载");
                    return null;
                }
            case AssetBundleLoadType.SaveABLoadAssetsOnBegin:
                // This type never loads anything itself: a cache miss returns null.
                return GetLoadedAssetByType<T>(assetBundleName, assetName);
            case AssetBundleLoadType.SaveABAutoSaveAssets:
                T returnObj = GetLoadedAssetByType<T>(assetBundleName, assetName);
                if (returnObj != null)
                {
                    return returnObj;
                }
                // Unlike the first case, no unload follows here; the asset is only cached so that
                // later calls hit it.
                returnObj = LoadAssetInternal<T>(assetBundleName, assetName);
                if (returnObj == null)
                {
                    return null;
                }
                SaveAssets(assetBundleName, returnObj);
                return returnObj;
        }
        return null;
    }

    /// <summary>
    /// 异步加载的是AssetBundle
    /// </summary>
    public AssetBundleLoadAssetOperation LoadAssetAsync<T>(string assetBundleName, string assetName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssetsUnloadAB) where T : UnityEngine.Object
    {
        if (isLoading)
        {
            Print.LogError("正在预加载资源，不允许读取资源");
            return null;
        }
        if (string.IsNullOrEmpty(assetBundleName) || string.IsNullOrEmpty(assetName))
        {
            Print.LogError("assetBundleName或assetName不能为空");
            return null;
        }

        // The name is not lower-cased here as it is in LoadAsset, so a mixed-case name misses the
        // cache keyed by lower-case names and goes to the async load, as does a name cached only as
        // another type.
        T cached = GetLoadedAssetByType<T>(assetBundleName, assetName);
        if (cached != null)
        {
            // A hit is wrapped in a simulation operation, so the caller gets the same operation
            // type on a hit as on a miss.
            return new AssetBundleLoadAssetOperationSimulation(cached);
        }
        // Both flags pass through unchanged to the inherited async loader, which decides how they
        // govern loading and caching.
        return LoadAssetInternalAsync<T>(assetBundleName, assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
    }

    public T[] LoadAllAsset<T>(string assetBundleName) where T : UnityEngine.Object
    {
        if (isLoading)
        {
            Print.LogError("正在预加载资源，不允许读取资源");
            return null;
        }
        if (string.IsNullOrEmpty(assetBundleName))
        {
            Print.LogError("assetBundleName不能为空");
            return null;
        }
        assetBundleName = assetBundleName.ToLower();


        //验证assetBundleName的正确性
        AssetBundleNameSinlgeData abnData = nameData.GetSingleDataByAssetBundleName(assetBundleName);
        if (abnData == null)
        {
            Print.LogError("AssetBundle名字错误，或者此AssetBundle不存在");
            return null;
        }
        switch (abnData.loadType)
        {
            case AssetBundleLoadType.AutoSaveABDestroyAB:
                // Returns null unless all assets of the bundle were cached as T or a base of T.
                T[] cachedAll = GetLoadedAllAssetsByType<T>(assetBundleName);
                if (cachedAll != null)
                {
                    return cachedAll;
                }

                string error;
                LoadedAssetBundle loadedAssetBundle = GetLoadedAssetBundle(assetBundleName, out error);
                if (loadedAssetBundle != null)
                {
                    // LoadAllAssets<T> returns only assets of T, and OnSaveAllAssets caches them
                    // with T recorded before unloading the bundle. The result is read back through
                    // the cache, so it holds one object per name and type. If the bundle holds no
                    // T, OnSaveAllAssets logs and stops with nothing recorded, and the read-back
                    // returns null.
                    OnSaveAllAssets(assetBundleName, loadedAssetBundle.assetBundle.LoadAllAssets<T>(), typeof(T));
                    return GetLoadedAllAssetsByType<T>(assetBundleName);
                }
                else
                {
                    Print.LogError("此AssetBundle不支持同步加载");
                    return null;
                }
            case AssetBundleLoadType.SaveABLoadAssetsOnBegin:
                return GetLoadedAllAssetsByType<T>(assetBundleName);
            case AssetBundleLoadType.SaveABAutoSaveAssets:
                T[] returnOA = GetLoadedAllAssetsByType<T>(assetBundleName);
                if (returnOA != null)
                {
                    return returnOA;
                }
                // Each asset is cached before T is recorded as the bundle's all-assets type. The
                // next call's lookup at the top of this case needs both.
                returnOA = LoadAllAssetInternal<T>(assetBundleName);
                if (returnOA == null)
                {
                    Print.LogError("读取资源失败");
                    return null;
                }
                for (int i = 0; i < returnOA.Length; i++)
                {
                    SaveAssets(assetBundleName, returnOA[i]);
                }
                SaveAllAssetsType(assetBundleName, typeof(T));
                return returnOA;
        }
        return null;
    }

    public AssetBundleLoadAssetOperation LoadAllAssetAsync<T>(string assetBundleName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssets) where T : UnityEngine.Object
    {
        if (isLoading)
        {
            Print.LogError("正在预加载资源，不允许读取资源");
            return null;
        }
        if (string.IsNullOrEmpty(assetBundleName))
        {
            Print.LogError("assetBundleName不能为空");
            return null;
        }

        // Only a bundle whose assets were all cached as T or a base of T counts as a hit; the
        // result is then an empty array if it holds no asset of type T.
        T[] cachedAll = GetLoadedAllAssetsByType<T>(assetBundleName);
        if (cachedAll != null)
        {
            return new AssetBundleLoadAssetOperationSimulation(cachedAll);
        }

        return LoadAllAssetInternalAsync<T>(assetBundleName, isAsyncWhenLoadAsset, isAutoSaveAssets);
    }

    #region 资源保存

    /// <summary>
    /// Caches one asset and then unloads its bundle, so the cache holds the object before the
    /// bundle goes. A null object is logged with the all-assets message and nothing is cached or
    /// unloaded.
    /// </summary>
    public void OnSaveAsset(string assetBundleName, UnityEngine.Object obj)
    {
        if (obj == null)
        {
            Print.LogError("预先读取AssetBundle AllAsssets失败，AssetBundleName: " + assetBundleName);
            return;
        }

        SaveAssets(assetBundleName, obj);

        // With three arguments this calls the inherited overload, not the four-argument one below,
        // so the cache is left intact.
        UnloadAssetBundle(assetBundleName, false, false);

        if (isLog)
        {
            Print.Log("成功加载了AssetBundle：" + assetBundleName + "  以及LoadAll所有资源");
        }
    }


    /// <summary>
    /// Caches every object in the array under one bundle and records type as the type they were all
    /// loaded as. A null or empty array is rejected before anything is cached, recorded or
    /// unloaded.
    /// </summary>
    public void OnSaveAllAssets(string assetBundleName, UnityEngine.Object[] oArray, System.Type type)
    {
        if (oArray == null || oArray.Length == 0)
        {
            Print.LogError("预先读取AssetBundle AllAsssets失败，AssetBundleName: " + assetBundleName);
            return;
        }

        for (int i = 0; i < oArray.Length; i++)
        {
            SaveAssets(assetBundleName, oArray[i]);
        }
        SaveAllAssetsType(assetBundleName, type);

        UnloadAssetBundle(assetBundleName, false, false);

        if (isLog)
        {
            Print.Log("成功加载了AssetBundle：" + assetBundleName + "  以及LoadAll所有资源");
        }
    }

    /// <summary>
    /// 资源保存类型不能重复
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="o"></param>
    private void SaveAssets(string assetBundleName, UnityEngine.Object o)
    {
        if (!objectDic.ContainsKey(assetBundleName))
        {
            // The inner dictionary ignores case, so 'Icon' and 'icon' share one list.
            objectDic.Add(assetBundleName, new Dictionary<string, List<UnityEngine.Object>>(StringComparer.OrdinalIgnoreCase));
        }
        if (!objectDic[assetBundleName].ContainsKey(o.name))
        {
            objectDic[assetBundleName].Add(o.name, new List<UnityEngine.Object>());
        }

        List<UnityEngine.Object> olist = objectDic[assetBundleName][o.name];
        // Only the first object of each exact runtime type is kept. A second Texture2D named 'bg'
        // is skipped, while a Sprite named 'bg' is added beside it.
        for (int i = 0; i < olist.Count; i++)
        {
            if (o.GetType() == olist[i].GetType())
            {
                return;
            }
        }
        objectDic[assetBundleName][o.name].Add(o);
    }

    /// <summary>
    /// Records that all assets of the bundle were cached as that type.
    /// </summary>
    private void SaveAllAssetsType(string assetBundleName, System.Type type)
    {
        if (!allAssetsTypeDic.ContainsKey(assetBundleName))
        {
            allAssetsTypeDic.Add(assetBundleName, new List<System.Type>());
        }
        // Repeats are not filtered, but lookups use Exists, so an extra entry for the same type
        // changes no result.
        allAssetsTypeDic[assetBundleName].Add(type);
    }








    /// <summary>
    /// 卸载AssetBundle，设置是否清除已经读取的资源，以及是否强制卸载过程中出现的被隐形依赖的AssetBundle
    /// </summary>
    protected void UnloadAssetBundle(string assetBundleName, bool isClearLoadedAssets, bool unloadAllLoadedObjects, bool ignoreReference)
    {
        // Both cache maps are cleared only when objectDic has the bundle. The bundle itself is
        // unloaded in every case by the inherited three-argument overload.
        if (isClearLoadedAssets && objectDic.ContainsKey(assetBundleName))
        {
            objectDic.Remove(assetBundleName);
            allAssetsTypeDic.Remove(assetBundleName);
        }
        UnloadAssetBundle(assetBundleName, unloadAllLoadedObjects, ignoreReference);
    }

    /// <summary>
    /// 卸载AssetBundle，设置是否清除已经读取的资源，以及是否强制卸载过程中出现的被隐形依赖的AssetBundle
    /// </summary>
    public void UnLoadAllAssetBundleByAssetBundleTagName(string tagName, bool isClearLoadedAssets, bool unloadAllLoadedObjects, bool ignoreReference)
    {
        if (isClearLoadedAssets)
        {
            // Keys are collected first because removing from objectDic while enumerating its keys
            // throws.
            List<string> nameList = new List<string>();
            foreach (var k in this.objectDic.Keys)
            {
                // IndexOf(tagName) == 0 picks keys that start with the tag, using
                // culture-sensitive comparison; an empty tag matches every key.
                if (k.IndexOf(tagName) == 0)
                {
                    nameList.Add(k);
                }
            }
            for (int i = 0; i < nameList.Count; i++)
            {
                this.objectDic.Remove(nameList[i]);
                this.allAssetsTypeDic.Remove(nameList[i]);
            }
        }
        // Overload resolution sends this call to the inherited three-argument version.
        UnLoadAllAssetBundleByAssetBundleTagName(tagName, unloadAllLoadedObjects, ignoreReference);
    }
    #endregion

    #region 资源获得
    /// <summary>
    /// The bundle-name lookup is case-sensitive and the asset-name lookup is not. The first object
    /// in the list that casts to T wins, so a request for UnityEngine.Object gets whichever type
    /// was cached first.
    /// </summary>
    public T GetLoadedAssetByType<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
    {
        if (objectDic.ContainsKey(assetBundleName))
        {
            if (objectDic[assetBundleName].ContainsKey(assetName))
            {
                List<UnityEngine.Object> olist = objectDic[assetBundleName][assetName];
                for (int i = 0; i < olist.Count; i++)
                {
                    T t = olist[i] as T;
                    if (t != null)
                    {
                        return t;
                    }
                }
            }
        }
        return null;
    }

    public T[] GetLoadedAllAssetsByType<T>(string assetBundleName) where T : UnityEngine.Object
    {
        List<System.Type> types;
        // Passes when some recorded type is T or a base of T. After a load as Object, a request
        // for Texture2D passes and filters the cache; after a load as Texture2D, a request for
        // Object returns null.
        if (objectDic.ContainsKey(assetBundleName) && allAssetsTypeDic.TryGetValue(assetBundleName, out types) && types.Exists(type => type.IsAssignableFrom(typeof(T))))
        {
            Dictionary<string, List<UnityEngine.Object>> dic = objectDic[assetBundleName];
            List<T> tList = new List<T>();
            // Every cached object of the bundle that casts to T is collected, including ones
            // cached by single-asset loads, in dictionary enumeration order.
            foreach (List<UnityEngine.Object> listO in dic.Values)
            {
                foreach (UnityEngine.Object o in listO)
                {
                    T t = o as T;
                    if (t != null)
                    {
                        tList.Add(t);
                    }
                }
            }
            return tList.ToArray();
        }
        else
        {
            return null;
        }
    }





    #endregion
}
