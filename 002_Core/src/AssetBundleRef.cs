/*
 * Loads AssetBundles and the assets inside them, either synchronously or as Unity coroutines. Each
 * bundle is looked for first under the persistent root and then under the streaming root, and
 * Resources is the fallback when no bundle was opened. InitDependenciesAysnc has to run first: it
 * reads the platform manifest into Dependencies, and until then every load skips dependency
 * handling. Loading a bundle that Dependencies lists first loads its dependencies, which are kept
 * in ABDependencies and reused by later requests until UnLoadDependencies releases them. Bundles
 * opened only to read assets are unloaded with Unload(false) right after the read, unless they are
 * held in ABDependencies.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


/// <summary>
/// AssetBundle 引用
/// </summary>
public class AssetBundleRef
{
    /// <summary>
    /// 依赖记录
    /// </summary>
    private static Dictionary<string, string[]> Dependencies = new Dictionary<string, string[]>();

    /// <summary>
    /// 依赖资源的AssetBundle引用记录
    /// </summary>
    static Dictionary<string, AssetBundle> ABDependencies = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// 依赖初始化标记
    /// </summary>
    private static bool DependenciesInit = false;

    /// <summary>
    /// Empty iterator that LoadAsyncBy returns after it has already reported null, so the caller
    /// still has a coroutine to start.
    /// </summary>
    private static IEnumerator YieldBreak()
    {
        yield break;
    }

    /// <summary>
    /// 异步加载AssetBundle
    /// </summary>
    public static IEnumerator LoadAsync(string fullname, UnityAction<AssetBundle> callback)
    {
        // Runs as a coroutine, so even this null callback fires only once the caller starts or
        // yields the iterator. A cached dependency bundle is returned as is. Otherwise the listed
        // dependencies are loaded and cached, and then the bundle itself is loaded and handed to
        // callback without being cached.
        if (string.IsNullOrEmpty(fullname))
        {
            if (callback != null)
            {
                callback(null);
            }
            yield break;
        }

        // Cache and manifest lookups use the lower-cased name, e.g. UI/Main becomes ui/main, the
        // same case GetBundleName gives the path.
        string _fullname = fullname.ToLower();

        if (ABDependencies.ContainsKey(_fullname))
        {
            if (callback != null)
            {
                callback(ABDependencies[_fullname]);
            }
            yield break;
        }

        // Dependencies holds the full list from the manifest, direct and indirect. A nested call
        // for one dependency loads that dependency's own list first, so later names in this loop
        // are often already cached and return at once.
        if (Dependencies.ContainsKey(_fullname))
        {
            string[] DependenciesNames = Dependencies[_fullname];
            foreach (string name in DependenciesNames)
            {
                // Yielding the nested iterator makes Unity finish it before the loop goes on, so
                // dependencies load one at a time in list order.
                yield return LoadAsync(name, delegate(AssetBundle _assetBundle)
                {
                    // A name already cached keeps its first bundle. A null result is still stored,
                    // so later requests for that name get null from the cache without reading the
                    // file again.
                    if (!ABDependencies.ContainsKey(name))
                    {
                        ABDependencies.Add(name, _assetBundle);
                    }
                    if (_assetBundle == null)
                    {
                        Print.LogError("load AssetBundle failure! fullname = " + fullname);
                    }
                });
            }
        }

        // The main bundle is not added to ABDependencies, so the caller owns it. If GetBundlePath
        // finds the bundle in neither root it returns an empty path, and _LoadAsyncBy then reports
        // null.
        yield return _LoadAsyncBy(GetBundlePath(fullname), callback);
    }

    /// <summary>
    /// 异步加载AssetBundle
    /// </summary>
    public static IEnumerator LoadAsync(RootType rootType, string fullname, UnityAction<AssetBundle> callback)
    {
        // Same flow as the name-only overload, but the bundle itself is looked up only under
        // rootType. Its dependencies still go through the name-only LoadAsync, so they may come
        // from either root.
        if (string.IsNullOrEmpty(fullname))
        {
            if (callback != null)
            {
                callback(null);
            }
            yield break;
        }

        string _fullname = fullname.ToLower();

        if (ABDependencies.ContainsKey(_fullname))
        {
            if (callback != null)
            {
                callback(ABDependencies[_fullname]);
            }
            yield break;
        }

        if (Dependencies.ContainsKey(_fullname))
        {
            string[] DependenciesNames = Dependencies[_fullname];
            foreach (string name in DependenciesNames)
            {
                yield return LoadAsync(name, delegate(AssetBundle _assetBundle)
                {
                    if (!ABDependencies.ContainsKey(name))
                    {
                        ABDependencies.Add(name, _assetBundle);
                    }
                    if (_assetBundle == null)
                    {
                        Print.LogError("load AssetBundle failure! fullname = " + fullname);
                    }
                });
            }
        }

        yield return _LoadAsyncBy(GetBundlePath(rootType, fullname), callback);
    }

    /// <summary>
    /// 异步加载AssetBundle
    /// </summary>
    public static IEnumerator LoadAsyncBy(string bundlePath, UnityAction<AssetBundle> callback)
    {
        // Not an iterator: for an empty path the callback runs immediately during the call, before
        // any coroutine starts, and YieldBreak is returned in its place.
        if (string.IsNullOrEmpty(bundlePath))
        {
            if (callback != null)
            {
                callback(null);
            }
            return YieldBreak();
        }

        return _LoadAsyncBy(bundlePath, callback);
    }

    /// <summary>
    /// 异步加载AssetBundle
    /// </summary>
    private static IEnumerator _LoadAsyncBy(string bundlePath, UnityAction<AssetBundle> callback)
    {
        // Existence is checked first, so a missing file reaches the callback as null without a
        // load request being issued.
        if (string.IsNullOrEmpty(bundlePath) || !IsBundleExist(bundlePath))
        {
            if (callback != null)
            {
                callback(null);
            }

            yield break;
        }

        // Yielding the AssetBundleCreateRequest suspends the coroutine until the load finishes;
        // assetBundle is null if the file could not be opened as a bundle.
        AssetBundleCreateRequest _request = AssetBundle.LoadFromFileAsync(bundlePath);
        yield return _request;

        if (callback != null)
        {
            callback(_request.assetBundle);
        }
    }

    /// <summary>
    /// 异步加载 指定全名资源 并且 使用回调函数返回
    /// </summary>
    public static IEnumerator LoadAssetAsync(string fullname, UnityAction<UnityEngine.Object> callback)
    {
        // These public wrappers return the private iterator directly, so its empty-name check runs
        // only when the coroutine runs.
        return _LoadAssetAsync<UnityEngine.Object>(fullname, string.Empty, callback);
    }

    /// <summary>
    /// 异步加载 指定全名资源 并且 使用回调函数返回
    /// </summary>
    /// <param name="assetName">完整资源名称，如果为空则Asset名称赋值为fullname取最后名称</param>
    public static IEnumerator LoadAssetAsync(string fullname, string assetName, UnityAction<UnityEngine.Object> callback)
    {
        return _LoadAssetAsync<UnityEngine.Object>(fullname, assetName, callback);
    }

    /// <summary>
    /// 异步加载 指定全名的 所有资源 并且 使用回调函数返回
    /// </summary>
    public static IEnumerator LoadAllAssetsAsync(string fullname, UnityAction<UnityEngine.Object[]> callback)
    {
        return _LoadAllAssetsAsync<UnityEngine.Object>(fullname, callback);
    }

    /// <summary>
    /// 异步加载 指定全名资源 并且 使用回调函数返回
    /// </summary>
    public static IEnumerator LoadAssetAsync<T>(string fullname, UnityAction<T> callback) where T : UnityEngine.Object
    {
        return _LoadAssetAsync<T>(fullname, string.Empty, callback);
    }

    /// <summary>
    /// 异步加载 指定全名资源 并且 使用回调函数返回
    /// </summary>
    /// <param name="assetName">完整资源名称，如果为空则Asset名称赋值为fullname取最后名称</param>
	public static IEnumerator LoadAssetAsync<T>(string fullname, string assetName, UnityAction<T> callback) where T : UnityEngine.Object
    {
        return _LoadAssetAsync<T>(fullname, assetName, callback);
    }

    /// <summary>
    /// 异步加载 指定全名的 所有资源 并且 使用回调函数返回
    /// </summary>
    public static IEnumerator LoadAllAssetsAsync<T>(string fullname, UnityAction<T[]> callback) where T : UnityEngine.Object
    {
        return _LoadAllAssetsAsync<T>(fullname, callback);
    }

    private static IEnumerator _LoadAssetAsync<T>(string fullname, string assetName, UnityAction<T> callback) where T : UnityEngine.Object
    {
        // Chooses how to open the bundle. A name with manifest dependencies goes through
        // LoadAsync, which also loads and caches those dependencies. Any other name is opened
        // straight from GetBundlePath. Either way the bundle, or null, goes on to
        // _LoadAssetFromBundleAsync.
        if (string.IsNullOrEmpty(fullname))
        {
            if (callback != null)
            {
                callback(null);
            }
            yield break;
        }

        AssetBundle _assetbundle = null;
        string _fullname = fullname.ToLower();

        // Dependencies is keyed in lower case, so the check uses _fullname, while LoadAsync
        // receives the original name and lower-cases it itself.
        if (Dependencies.ContainsKey(_fullname))
        {
            yield return LoadAsync(fullname, delegate(AssetBundle _bundle)
            {
                _assetbundle = _bundle;
            });
        }
        else
        {
            string bundlePath = GetBundlePath(fullname);
            // An empty path means the bundle is in neither root; _assetbundle then stays null and
            // the Resources fallback is used.
            if (!string.IsNullOrEmpty(bundlePath))
            {
                AssetBundleCreateRequest _request_loadbundle = AssetBundle.LoadFromFileAsync(bundlePath);
                // The request is polled instead of yielded; in a Unity coroutine, yield return
                // false just waits one frame.
                while (!_request_loadbundle.isDone)
                {
                    yield return false;
                }
                _assetbundle = _request_loadbundle.assetBundle;
            }
        }

        yield return _LoadAssetFromBundleAsync<T>(_assetbundle, fullname, assetName, callback);
    }

    private static IEnumerator _LoadAllAssetsAsync<T>(string fullname, UnityAction<T[]> callback) where T : UnityEngine.Object
    {
        // Mirrors _LoadAssetAsync and opens the bundle the same two ways, then reads every asset
        // of type T from it.
        if (string.IsNullOrEmpty(fullname))
        {
            if (callback != null)
            {
                callback(null);
            }
            yield break;
        }

        AssetBundle _assetbundle = null;
        string _fullname = fullname.ToLower();

        if (Dependencies.ContainsKey(_fullname))
        {
            yield return LoadAsync(fullname, delegate(AssetBundle _bundle)
            {
                _assetbundle = _bundle;
            });
        }
        else
        {
            string bundlePath = GetBundlePath(fullname);
            if (!string.IsNullOrEmpty(bundlePath))
            {
                AssetBundleCreateRequest _request_loadbundle = AssetBundle.LoadFromFileAsync(bundlePath);

                while (!_request_loadbundle.isDone)
                {
                    yield return false;
                }

                _assetbundle = _request_loadbundle.assetBundle;
            }
        }

        yield return _LoadAllAssetFromBundleAsync<T>(_assetbundle, fullname, callback);
    }

    private static IEnumerator _LoadAssetFromBundleAsync<T>(AssetBundle bundle, string fullname, string assetName, UnityAction<T> callback) where T : UnityEngine.Object
    {
        // With a bundle, loads the asset named assetName; when assetName is empty, the name comes
        // from FileHelper.GetName(fullname). The bundle is then unloaded unless cached. Without a
        // bundle, fullname is loaded from Resources. A bundle that lacks the asset yields null
        // here, because Resources is tried only when no bundle was opened.
        T asset = null;
        if (bundle != null)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = FileHelper.GetName(fullname);
            }

            AssetBundleRequest _request_loadasset = bundle.LoadAssetAsync<T>(assetName);

            while (!_request_loadasset.isDone)
            {
                yield return false;
            }

            // The as T cast gives null when the loaded object is not a T.
            asset = _request_loadasset.asset as T;

            // Unload(false) frees the bundle but keeps the loaded asset alive for the caller; a
            // bundle cached as a dependency stays loaded.
            if (!ABDependencies.ContainsValue(bundle))
            {
                bundle.Unload(false);
            }

            if (callback != null)
            {
                callback(asset);
            }
        }
        else
        {
            // asset is still null on this branch, so the Resources lookup always runs, with
            // fullname used unchanged as the Resources path.
            if (asset == null)
            {
                ResourceRequest _request_resource = Resources.LoadAsync<T>(fullname);

                while (!_request_resource.isDone)
                {
                    yield return false;
                }

                asset = _request_resource.asset as T;
            }

            if (callback != null)
            {
                callback(asset);
            }
        }
    }

    private static IEnumerator _LoadAllAssetFromBundleAsync<T>(AssetBundle bundle, string fullname, UnityAction<T[]> callback) where T : UnityEngine.Object
    {
        T[] assets = null;
        if (bundle != null)
        {
            // When a bundle was opened, its result is passed on even if empty; no Resources
            // fallback is tried in that case.
            AssetBundleRequest _request_loadasset = bundle.LoadAllAssetsAsync<T>();

            while (!_request_loadasset.isDone)
            {
                yield return false;
            }

            // allAssets is an Object[]; only its T objects are kept in a T[].
            assets = _request_loadasset.allAssets.OfType<T>().ToArray();

            if (!ABDependencies.ContainsValue(bundle))
            {
                bundle.Unload(false);
            }

            if (callback != null)
            {
                callback(assets);
            }
        }
        else
        {
            // assets is still null here, so Resources.LoadAll always runs when no bundle was
            // opened.
            if (assets == null || assets.Length == 0)
            {
                // The Resources fallback loads the T assets of that path.
                assets = Resources.LoadAll<T>(fullname);
            }

            if (callback != null)
            {
                callback(assets);
            }
        }
    }

    #region 初始化 Dependencies



    /// <summary>
    /// 跨平台AssetBundle清单名称
    /// 所有平台AssetBundle会有一个统一的清单Assets文件夹所有文件生成的AssetBundle清单集合
    /// </summary>
    private static string AssetManifestName()
    {
        // Android and iPhone players get their own manifest name; every other platform, the editor
        // included, uses the Windows manifest.
        string tempManifestName = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            tempManifestName = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tempManifestName = "iOS";
        }
        else
        {
            tempManifestName = "Windows";
        }

        return tempManifestName;
    }

    /// <summary>
    /// 异步初始化 AssetBundle 依赖
    /// </summary>
    public static IEnumerator InitDependenciesAysnc()
    {
        // Returns at once only after a successful load. A failed load leaves the flag false, so
        // calling again retries.
        if (DependenciesInit)
        {
            yield break;
        }

        // Cleared before the reload so that entries from an earlier attempt cannot clash with
        // Dependencies.Add.
        Dependencies.Clear();
        yield return _LoadManifestAysnc();
    }

    #region AB清单异步加载

    /// <summary>
    /// AB清单异步加载
    /// </summary>
    private static IEnumerator _LoadManifestAysnc()
    {
        //不知道该资源属于 Streaming 还是 Persistent,两个地方都判断一下
        string _persistentManifestPath = GetMainfestBundlePath(RootType.Persistent, AssetManifestName());
        //Persistent 资源, 去掉后缀名
        _persistentManifestPath = PathHelper.RemoveSuffix(_persistentManifestPath, FileHelper.kAssetBundleSuffix);

        // GetMainfestBundlePath keeps the case of the platform name, unlike bundle paths, which
        // GetBundleName lower-cases.
        string _streamingManifestPath = GetMainfestBundlePath(RootType.Streaming, AssetManifestName());
        //Streaming 资源, 去掉后缀名
        _streamingManifestPath = PathHelper.RemoveSuffix(_streamingManifestPath, FileHelper.kAssetBundleSuffix);

        //先假设这个资源是属于 Persistent, 如果不存在则判断在 Streaming 是否存在
        string _manifestPath = string.Empty;
        // As in GetBundlePath, the persistent manifest wins when both exist, so it matches the
        // bundles that load from there.
        if (IsBundleExist(_persistentManifestPath))
        {
            _manifestPath = _persistentManifestPath;
        }
        else if (IsBundleExist(_streamingManifestPath))
        {
            _manifestPath = _streamingManifestPath;
        }

        AssetBundleCreateRequest manifestAB = null;
        manifestAB = AssetBundle.LoadFromFileAsync(_manifestPath);
        while (!manifestAB.isDone)
        {
            yield return false;
        }

        // If the manifest bundle or, below, the manifest asset cannot be loaded, init ends with
        // DependenciesInit false and Dependencies empty, and later loads skip dependency handling.
        if (manifestAB.assetBundle == null)
        {
            DependenciesInit = false;
            yield break;
        }

        // AssetBundleManifest is the fixed name Unity gives the manifest object inside the
        // platform manifest bundle.
        AssetBundleRequest request = manifestAB.assetBundle.LoadAssetAsync<AssetBundleManifest>("AssetBundleManifest");
        while (!request.isDone)
        {
            yield return false;
        }

        if (request.asset == null)
        {
            DependenciesInit = false;
            yield break;
        }

        AssetBundleManifest manifest = request.asset as AssetBundleManifest;
        string[] AssetBundlesNames = manifest.GetAllAssetBundles();
        foreach (string assetBundleName in AssetBundlesNames)
        {
            // GetAllDependencies returns direct and indirect dependencies. Bundles without any get
            // no entry, so the loaders' Dependencies.ContainsKey check also means the bundle has
            // dependencies.
            string[] allDependencies = manifest.GetAllDependencies(assetBundleName);
            if (allDependencies != null && allDependencies.Length > 0)
            {
                //allDependencies 默认所有依赖名字后面都会带个扩展名，这里去掉扩展名
                for (int i = 0; i < allDependencies.Length; i++)
                {
                    allDependencies[i] = PathHelper.RemoveSuffix(allDependencies[i], FileHelper.kAssetBundleSuffix);
                }

                //为了方便，AB记录名 去掉扩展名
                Dependencies.Add(PathHelper.RemoveSuffix(assetBundleName, FileHelper.kAssetBundleSuffix), allDependencies);
            }
        }
        // Set only after every manifest entry is recorded.
        DependenciesInit = true;
    }

    #endregion

    #endregion


    /// <summary>
    /// 卸载 AssetBundle 依赖
    /// </summary>
    public static void UnLoadDependencies(bool _unload)
    {
        _UnLoadDependencies(_unload);
    }

    private static void _UnLoadDependencies(bool _unload)
    {
        // Each cached bundle is unloaded with the caller's flag, skipping null entries left by
        // failed loads. True also destroys the objects loaded from a bundle; false keeps them
        // alive.
        foreach (KeyValuePair<string, AssetBundle> kvp in ABDependencies)
        {
            if (kvp.Value != null)
            {
                kvp.Value.Unload(_unload);
            }
        }
        // After clearing, the next load of any of these names reads it from file again.
        ABDependencies.Clear();
    }

    /// <summary>
    /// 载入 AssetBundle 依赖
    /// </summary>
    private static void LoadDependenciesSync(string fullname)
    {

        // Expects the lower-cased name that Load passes in. Each dependency goes through Load,
        // which first loads that dependency's own dependencies; the result, even null, is then
        // cached under the manifest name.
        if (Dependencies.ContainsKey(fullname))
        {
            string[] DependenciesNames = Dependencies[fullname];
            foreach (string name in DependenciesNames)
            {
                AssetBundle bundle = Load(name);
                if (!ABDependencies.ContainsKey(name))
                {
                    ABDependencies.Add(name, bundle);
                }
                if (bundle == null)
                {
                    Print.LogError("load AssetBundle failure! fullname = " + fullname);
                }
            }
        }
    }

    /// <summary>
    /// 载入 AssetBundle 依赖
    /// </summary>
    private static void LoadDependenciesSync(RootType rootType, string fullname)
    {
        // Same as the overload above, except that each dependency is read only from rootType.
        if (Dependencies.ContainsKey(fullname))
        {
            string[] DependenciesNames = Dependencies[fullname];
            foreach (string name in DependenciesNames)
            {
                AssetBundle bundle = Load(rootType, name);
                if (!ABDependencies.ContainsKey(name))
                {
                    ABDependencies.Add(name, bundle);
                }
                if (bundle == null)
                {
                    Print.LogError("load AssetBundle failure! fullname = " + fullname);
                }
            }
        }
    }

    private static IEnumerator CheckDependenciesCache(string fullname, UnityAction<AssetBundle> callback)
    {
        // Reports the cached bundle when the name is present; otherwise it finishes without
        // calling callback. The name is not lower-cased here.
        if (ABDependencies.ContainsKey(fullname))
        {
            if (callback != null)
            {
                callback(ABDependencies[fullname]);
            }
            yield break;
        }
    }

    /// <summary>
    /// 同步加载AssetBundle
    /// </summary>
    public static AssetBundle Load(string fullname)
    {
        if (string.IsNullOrEmpty(fullname))
        {
            return null;
        }

        string _fullname = fullname.ToLower();

        // A bundle cached as a dependency is returned as is, without reloading its dependencies.
        if (ABDependencies.ContainsKey(_fullname))
        {
            return ABDependencies[_fullname];
        }

        LoadDependenciesSync(_fullname);
        // The bundle comes from the persistent root if present, else the streaming root. An empty
        // path gives null through _LoadBy, and the result is not cached.
        return _LoadBy(GetBundlePath(fullname));
    }

    /// <summary>
    /// 同步加载AssetBundle
    /// </summary>
    public static AssetBundle Load(RootType rootType, string fullname)
    {
        if (string.IsNullOrEmpty(fullname))
        {
            return null;
        }

        string _fullname = fullname.ToLower();

        if (ABDependencies.ContainsKey(_fullname))
        {
            return ABDependencies[_fullname];
        }

        LoadDependenciesSync(rootType, _fullname);
        string bundlePath = GetBundlePath(rootType, fullname);
        // Unlike Load(string), existence is checked here at rootType only. A missing file returns
        // null after the dependencies have already been loaded.
        if (IsBundleExist(bundlePath))
        {
            return _LoadBy(bundlePath);
        }
        return null;
    }

    /// <summary>
    /// 同步加载AssetBundle
    /// </summary>
    public static AssetBundle LoadBy(string bundlePath)
    {
        if (string.IsNullOrEmpty(bundlePath))
        {
            return null;
        }
        return _LoadBy(bundlePath);
    }

    /// <summary>
    /// 同步加载AssetBundle
    /// </summary>
    private static AssetBundle _LoadBy(string bundlePath)
    {
        if (string.IsNullOrEmpty(bundlePath))
        {
            return null;
        }
        // Synchronous: blocks until the file is read, and returns null if it cannot be opened as a
        // bundle.
        return AssetBundle.LoadFromFile(bundlePath);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的资源信息
    /// </summary>
    public static UnityEngine.Object LoadAsset(string fullname)
    {
        return _LoadAsset<UnityEngine.Object>(fullname, string.Empty);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的资源信息
    /// </summary>
    public static UnityEngine.Object LoadAsset(string fullname, string assetName)
    {
        return _LoadAsset<UnityEngine.Object>(fullname, assetName);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的所有资源信息
    /// </summary>
    public static UnityEngine.Object[] LoadAllAssets(string fullname)
    {
        return _LoadAllAssets<UnityEngine.Object>(fullname);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的资源信息
    /// </summary>
    public static T LoadAsset<T>(string fullname) where T : UnityEngine.Object
    {
        return _LoadAsset<T>(fullname, string.Empty);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的资源信息
    /// </summary>
    public static T LoadAsset<T>(string fullname, string assetName) where T : UnityEngine.Object
    {
        return _LoadAsset<T>(fullname, assetName);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的所有资源信息
    /// </summary>
    public static T[] LoadAllAssets<T>(string fullname) where T : UnityEngine.Object
    {
        return _LoadAllAssets<T>(fullname);
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的资源信息
    /// </summary>
    private static T _LoadAsset<T>(string fullname, string assetName) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(fullname))
        {
            return null;
        }

        T ret = default(T);
        // Load brings in dependencies first. If this bundle is itself a cached dependency, Load
        // returns the cached instance, and the ContainsValue check below leaves it loaded.
        AssetBundle bundle = Load(fullname);

        if (bundle != null)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                assetName = FileHelper.GetName(fullname);
            }

            ret = bundle.LoadAsset<T>(assetName);
            // The bundle is unloaded right after the single asset is read, so each call reloads it
            // from file; a bundle cached as a dependency stays loaded.
            if (!ABDependencies.ContainsValue(bundle))
            {
                bundle.Unload(false);
            }
        }

        // Resources is tried both when no bundle was found and when the bundle has no matching
        // asset of type T.
        if (ret == null)
        {
            ret = Resources.Load<T>(fullname);
        }

        return ret;
    }

    /// <summary>
    /// 通过AssetBundle载入指定全名的所有资源信息
    /// </summary>
    private static T[] _LoadAllAssets<T>(string fullname) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(fullname))
        {
            return null;
        }

        T[] ret = null;
        AssetBundle bundle = Load(fullname);

        if (bundle != null)
        {
            // LoadAllAssets<T> returns only objects of type T; an empty array also triggers the
            // Resources fallback below.
            ret = bundle.LoadAllAssets<T>();
            if (!ABDependencies.ContainsValue(bundle))
            {
                bundle.Unload(false);
            }
        }

        if (ret == null || ret.Length == 0)
        {
            ret = Resources.LoadAll<T>(fullname);
        }
        return ret;
    }

    #region 打包工具

    /// <summary>
    /// Set once by the helper getter and reused for the rest of the run.
    /// </summary>
    private static AndroidJavaClass _helper = null;

    /// <summary>
    /// android工具类
    /// </summary>
    private static AndroidJavaClass helper
    {
        get
        {
            // On first use, creates the Java helper class and calls its static init with the
            // current Unity activity. AndroidJavaClass works only in an Android player, and only
            // IsBundleExist uses this getter, for paths containing !assets.
            if (_helper == null)
            {
                _helper = new AndroidJavaClass("brinolor.unity.helper.Unity3dHelper");
                // The UnityPlayer class reference is needed only to fetch the activity, so it is
                // disposed at the end of the block.
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    var activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
                    _helper.CallStatic("init", activity);
                }
            }
            return _helper;
        }
    }

    /// <summary>
    /// 获取 AB名（统一小写，以,/斜杠分割）
    /// </summary>
    public static string GetBundleName(string fullname)
    {
        // Example: UI\\Main becomes ui/main, the same case that LoadAsync and Load use for their
        // cache lookups.
        string bundleName = fullname.Replace("\\", "/");
        return bundleName.ToLower();
    }

    /// <summary>
    /// 获取 主AB文件名（Windows,Android或者IOS）
    /// </summary>
    public static string GetMainfestBundleName(string fullname)
    {
        // Only the separators are normalised; the manifest name keeps its case.
        return fullname.Replace("\\", "/");
    }

    /// <summary>
    /// 获取 AB路径（加载路径，依次先从外部存储进行尝试读取，没有则从包内进行读取）
    /// </summary>
    public static string GetBundlePath(string fullname)
    {
        // Both candidate paths are built first, and the persistent one wins when both exist. If
        // neither exists the result is an empty string, which the loaders treat as no bundle.
        string persistentPath = GetBundlePath(RootType.Persistent, fullname);
        string streamingPath = GetBundlePath(RootType.Streaming, fullname);

        string filePath = string.Empty;

        if (IsBundleExist(persistentPath))
        {
            filePath = persistentPath;
        }
        else if (IsBundleExist(streamingPath))
        {
            filePath = streamingPath;
        }

        return filePath;
    }

    /// <summary>
    /// 获取 AB路径（按指定路径进行获取）
    /// </summary>
    public static string GetBundlePath(RootType rootType, string fullname)
    {
        string bundleName = GetBundleName(fullname);
        return GetBundlePathBy(rootType, bundleName);
    }

    /// <summary>
    /// 获取 主AB路径（按指定路径进行获取）（Windows,Android或者IOS）
    /// </summary>
    public static string GetMainfestBundlePath(RootType rootType, string fullname)
    {
        string bundleName = GetMainfestBundleName(fullname);
        return GetBundlePathBy(rootType, bundleName);
    }

    /// <summary>
    /// 获取 AB路径（按指定路径指定AB文件名进行获取）
    /// </summary>
    public static string GetBundlePathBy(RootType rootType, string bundleName)
    {
        return PathHelper.CombineRoot(rootType, bundleName);
    }

    /// <summary>
    /// AB文件是否存在
    /// </summary>
    public static bool IsBundleExist(string bundlePath)
    {
        // Checked in order. A path whose lower-cased text contains files anywhere goes to
        // Unity3dHelper.isPackageFileExists with the persistent root prefix removed. Otherwise a
        // path containing !assets goes to the Java helper with the streaming root prefix removed.
        // Any other path is checked on the file system.
        if (bundlePath.ToLower().Contains("files"))
        {
            string _bundlePath = bundlePath.Replace(PathHelper.PersistentRoot + "/", string.Empty);
            return Unity3dHelper.isPackageFileExists(_bundlePath);
        }
        if (bundlePath.ToLower().Contains("!assets"))
        {
            string _bundlePath = bundlePath.Replace(PathHelper.StreamingRoot + "/", string.Empty);
            return helper.CallStatic<bool>("isFileExists", _bundlePath);
        }

        // FileInfo.Exists returns false for a missing file or for a directory, without throwing.
        System.IO.FileInfo bundleFile = new System.IO.FileInfo(bundlePath);
        return bundleFile.Exists;
    }

    #endregion
}
