/*
 * Loads Unity AssetBundles either from the StreamingAssets folder shipped with the app or from a
 * server, choosing between them by comparing a package version, a server version and a version
 * saved in PlayerPrefs. InitAssetBundleManager fetches those versions and both manifests, then
 * either preloads from StreamingAssets only or, bundle by bundle, compares hashes to decide
 * whether the local copy or the server/cache copy is used, recording that choice in
 * isUseStreamingOrDownloadDic. Load calls queue WWW requests in downLoadingWWWDic and operations
 * in inProgressOperationList. Each frame Update moves finished requests into loadedAssetBundlesDic
 * with reference counts, runs queued operations only when no request is pending and
 * isCanLoadAssets is true, and recomputes progress. Unloading lowers the counts of a bundle and of
 * its recorded dependencies. The initialization coroutine must finish before any other load call,
 * because every lookup relies on the manifests and the map it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// AssetBundle加载类，所有加载通过此类
/// </summary>
public abstract class AssetBundleManager : MonoBehaviour
{
    #region 变量定义
    /****** 资源加载状态 改变 状态委托 ******/
    public delegate void AssetBundleStateChangeDelegate(AssetBundleLoadingStateType stateType);

    /****** 资源AssetBundle的相对路径 ******/
    private const string AssetBundlesPath = "AssetBundles/";

    /****** 资源服务器的根地址 ******/
    public readonly string serverRootURL = "http://203.0.113.1:9999/";

    /****** 是否在Console输出日志 ******/
    public bool isLog = false;

    /****** 是否只使用StreamingAssets下的文件 ******/
    public bool isOnlyUseStreamingAssets = false;

    /****** StreamingAssets文件下的Manifest文件，该文件记录了所有的AssetBundle依赖关系---参见：http://docs.unity3d.com/ScriptReference/AssetBundleManifest.html ******/
    public AssetBundleManifest streamingManifest;
    /****** 服务器上的Manifest文件，该文件记录了所有的AssetBundle依赖关系---参见：http://docs.unity3d.com/ScriptReference/AssetBundleManifest.html ******/
    public AssetBundleManifest assetBundleManifest;
    /****** 资源名字表  ******/
    public AssetBundleNameData nameData;

    /****** 后端代码需要的流文件，这个变量记录调用加载AB方法后该ab是否正在使用中，以便对流文件操作防止多加载 ******/
    private Dictionary<string, bool> isUseStreamingOrDownloadDic = new Dictionary<string, bool>();

    /****** 已经加载的所有AssetBundle的Dic ******/
    private Dictionary<string, LoadedAssetBundle> loadedAssetBundlesDic = new Dictionary<string, LoadedAssetBundle>();

    /****** 正在下载或从磁盘读取的所有AssetBundle的Dic ******/
    private Dictionary<string, DownloadingWWW> downLoadingWWWDic = new Dictionary<string, DownloadingWWW>();

    /****** 正在下载或从磁盘读取的失败的所有AssetBundle的Dic  因为下载失败通过StartCoroutine下载时会放到下一帧导致会执行有依赖文件但是给顶层的依赖加载发起的时机 ******/
    private Dictionary<string, string> downloadingErrorDic = new Dictionary<string, string>();

    /****** 正在执行Load的操作List ******/
    private List<AssetBundleLoadOperation> inProgressOperationList = new List<AssetBundleLoadOperation>();

    /****** 已加载的所有AssetBundled的依赖资源的Dic ******/
    private Dictionary<string, string[]> dependencieDic = new Dictionary<string, string[]>();

    /****** AssetBundle 状态改变委托 ******/
    private AssetBundleStateChangeDelegate stateChangeDelegate = null;

    /****** 是否可以加载资源，当为false时，InProgressOperationList中的任务不会执行 ******/
    private bool isCanLoadAssets = true;

    /****** 标记是否正在加载阶段 ******/
    protected bool isLoading = false;

    /****** 服务器版本号 ******/
    private int serverVersion;

    /****** StreamingAssets文件夹的URL ******/
    private string streamingAssetURL;
    /****** 网络下载的URL ******/
    private string downloadingURL;

    /****** 当前下载进度 ******/
    private float downloadingPrograss;

    /****** 最大进度数，用于计算下载进度，该数值根据资源加载的状态方式有关 ******/
    private int maxPrograssNumber;
    /****** 数量最多的需要更新和下载的AB的数量，用于资源下载阶段的进度显示 ******/
    private int maxWWWNumber;
    /****** 数量最多的需要只在磁盘上进行Load操作的AB的数量，用于资源下载阶段的进度显示 ******/
    private int maxLoadAssetOperateNumber;

    /****** 资源卸载计时 ******/
    private float timeCount = 0;

    /****** 一帧内允许 执行的InProgressOperationList.Update数量 ******/
    private const int MaxMutipleOperationNumber = 5;
    #endregion

    #region 公开方法
    /// <summary>
    /// 构造方法，无任何逻辑处理，为了关闭对AssetBundleManager实例化
    /// </summary>
    protected AssetBundleManager()
    {
    }

    /// <summary>
    /// 当前下载进度
    /// </summary>
    /// 返回值为：0-1，1为100%
    public float Prograss { get { return downloadingPrograss; } }

    /// <summary>
    /// 初始化AssetBundleManager（内部已经调用了AssetBundleManager.Instance.StartUpdate()），所有对AB操作的接口，均只能在AssetBundleManager初始化后方能调用，否则脚本报错
    /// </summary>
    /// <param name="stateChangeDelegate">资源加载状态 改变 委托</param>
    /// <returns>IEnumerator</returns>
    public IEnumerator InitAssetBundleManager(AssetBundleStateChangeDelegate stateChangeDelegate = null)
    {
        // Stored for every later stage; null is allowed, and every call site checks it before
        // invoking.
        this.stateChangeDelegate = stateChangeDelegate;
        // Gives null for platforms outside the switch, and string concatenation then leaves only
        // the surrounding separators in both URLs.
        string platfromFolderForAssetBundles = GetPlatformFolderForAssetBundles(Application.platform);
        // Passing true makes the editor read bundles from the process working directory instead of
        // the packaged folder; on Android the result is the jar URL followed by
        // "AssetBundles/Android/".
        streamingAssetURL = GetStreamingAssetsPath(true) + AssetBundlesPath + platfromFolderForAssetBundles + "/";
        // The server keeps the same relative layout, so one bundle name resolves against either
        // base URL.
        downloadingURL = serverRootURL + AssetBundlesPath + platfromFolderForAssetBundles + "/";

        //1. 获取Manifest文件以实现对AssetBundle信息的操作       //2. 获取资源版本号
        WWW packageVersionWWW = new WWW(GetStreamingAssetsPath(false) + "PackageVersion.txt");
        // Yielding a WWW suspends the coroutine until the request completes, so error and text are
        // valid on the next line.
        yield return packageVersionWWW;
        // A missing package version file ends initialization without notifying the delegate,
        // unlike the later steps.
        if (packageVersionWWW.error != null)
        {
            Print.LogError(packageVersionWWW.error);
            yield break;
        }
        // int.Parse throws if the file holds anything other than an integer.
        int packageVersion = int.Parse(packageVersionWWW.text);
        Print.Log("AssetBundleManager  packageVersion = " + packageVersion);

        //3. 从StreamingAssets加载Manifest文件
        WWW streamingWWW = new WWW(streamingAssetURL + platfromFolderForAssetBundles);
        // The manifest bundle is named after the platform folder itself, so the URL ends with the
        // folder name twice, for example ".../Android/Android".
        yield return streamingWWW;
        if (streamingWWW.error != null)
        {
            if (stateChangeDelegate != null)
                stateChangeDelegate(AssetBundleLoadingStateType.NetworkError);
            Print.LogError(streamingWWW.error);
            yield break;
        }
        // The manifest object is read out and the bundle is then unloaded with false, which frees
        // the bundle but keeps the manifest asset alive.
        AssetBundle streamingAssetBundle = streamingWWW.assetBundle;
        streamingManifest = streamingAssetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        streamingAssetBundle.Unload(false);

        //4. 不仅使用StreamingAssets数据
        if (!isOnlyUseStreamingAssets)
        {
            //5.1.获取服务器版本文件
            WWW serverVersionWWW = new WWW(serverRootURL + "AssetBundles/ServerVersion.txt");
            // The server version file sits at one fixed path shared by all platforms.
            yield return serverVersionWWW;
            if (serverVersionWWW.error != null)
            {
                if (stateChangeDelegate != null)
                    stateChangeDelegate(AssetBundleLoadingStateType.NetworkError);
                Print.LogError(serverVersionWWW.error);
                yield break;
            }
            // serverVersion is stored in a field because the download stage later writes it to
            // PlayerPrefs as the new CurrentVersion.
            serverVersion = int.Parse(serverVersionWWW.text);
            Print.Log("AssetBundleManager  serverVersion = " + serverVersion);

            //5.2.获取服务器资源版本
            string serverAssetBundleManifest = downloadingURL + platfromFolderForAssetBundles;
            // The server manifest is the authority for which bundles exist and for their hashes
            // when the cache is used.
            WWW serverAssetBundleManifestWWW = new WWW(serverAssetBundleManifest);
            yield return serverAssetBundleManifestWWW;
            if (serverAssetBundleManifestWWW.error != null)
            {
                if (stateChangeDelegate != null)
                    stateChangeDelegate(AssetBundleLoadingStateType.NetworkError);
                Print.LogError(serverAssetBundleManifestWWW.error);
                yield break;
            }
            // Same extraction as the local manifest: load the manifest asset, then drop the bundle
            // but keep the object.
            AssetBundle serverAssetBundle = serverAssetBundleManifestWWW.assetBundle;
            assetBundleManifest = serverAssetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            serverAssetBundle.Unload(false);
        }

        //7-6.如果只使用原资源---------------BEGIN
        if (isOnlyUseStreamingAssets)
        {
            // Streaming-only mode skips all version checks and loads the packaged bundles.
            yield return StartCoroutine(LoadAllStreamingAssetBundleForBegin());
        }
        else//5.不只使用原资源
        {
            //6.检查本地版本是否需要从网络更新
            int currentVersion = PlayerPrefs.GetInt("CurrentVersion", 0);
            // CurrentVersion defaults to 0 when never saved. Example: package 3, server 5, current
            // 0 skips the next two branches and asks to download; package 3, server 3 falls back
            // to the packaged bundles.
            if (packageVersion > serverVersion || currentVersion > serverVersion)
            {
                Print.LogError("严重错误，本包版本号比服务器版本号还要大 currentVersion : " + currentVersion + "  packageVersion： " + packageVersion + "  serverVersion: " + serverVersion);
                // After logging, the coroutine waits one frame and ends without loading anything.
                yield return null;
            }
            else if (packageVersion == serverVersion)
            {
                Print.Log("检测到包版本与服务器版本一直，清除缓存并改成只使用流数据模式");
                // The packaged bundles already match the server, so cached downloads are discarded
                // and only StreamingAssets is used.
                Caching.CleanCache();
                isOnlyUseStreamingAssets = true;
                yield return StartCoroutine(LoadAllStreamingAssetBundleForBegin());
            }
            else if (currentVersion == serverVersion)
            {
                Print.Log("检测到当前版本与服务器版本一致，说明是最新版本，开始读取资源");
                isOnlyUseStreamingAssets = false;
                // A previous update already finished, so false lets cache reads and asset loading
                // run as one phase with a single progress range.
                yield return StartCoroutine(DownloadOrLoadCathOrLoadStreamingAssetBundleForBegin(false));
            }
            else if (currentVersion < serverVersion)
            {
                // Nothing is loaded here; the caller must react to NeedDownloadAssetBundle by
                // running StartUpdate or ConfiremToDownload.
                Print.Log("检测到当前版本与服务器版本不一致，提示是否下载资源");
                isOnlyUseStreamingAssets = false;
                // Old cached bundles are removed before the new download begins.
                Caching.CleanCache();
                if (stateChangeDelegate != null)
                    stateChangeDelegate(AssetBundleLoadingStateType.NeedDownloadAssetBundle);
            }
            else
            {
                Print.LogError("严重错误，未知版本号状态， currentVersion : " + currentVersion + "  packageVersion： " + packageVersion + "  serverVersion: " + serverVersion);
            }
        }
    }

    /// <summary>
    /// 开始下载，以上重载方法中只进行了第一阶段的处理，也就是取得版本号，询问是否下载，如果是，则会调用此方法开始对资源进行下载，watchupdate()方法可以用来看到下载状态
    /// </summary>
    /// <returns>IEnumerator</returns>
    public IEnumerator StartUpdate()
    {
        Print.Log("开始下载资源！");
        // Does no work of its own beyond logging and handing over to ConfiremToDownload.
        yield return ConfiremToDownload();
    }

    /// <summary>
    /// 询问是否下载，如果是，则会调用此方法开始对资源进行下载，watchupdate()方法可以用来看到下载状态
    /// </summary>
    /// <returns>IEnumerator</returns>
    public IEnumerator ConfiremToDownload()
    {
        Print.Log("确认可以下载，并开始下载资源");
        // true separates the download phase from the asset load phase, and CurrentVersion is saved
        // only between them.
        yield return DownloadOrLoadCathOrLoadStreamingAssetBundleForBegin(true);
    }

    /// <summary>
    /// 根据平台，获取StreamingAsset路径
    /// </summary>
    /// <returns>StreamingAsset路径</returns>
    public string GetStreamingAssetsPath(bool isConsiderEditor)
    {
        // With isConsiderEditor true the editor uses the working directory as a file URL, so
        // bundles are read from the build output instead of the project's StreamingAssets.
        if (Application.isEditor && isConsiderEditor)
        {
            return "file://" + Environment.CurrentDirectory.Replace("\\", "/") + "/";  // Use the build output folder directly.
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer ||
                 Application.platform == RuntimePlatform.OSXPlayer ||
                 Application.platform == RuntimePlatform.OSXEditor ||
                 Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Desktop players, and the editor when the flag is false, read StreamingAssets under
            // the data path.
            return "file:///" + Application.dataPath + "/StreamingAssets/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android StreamingAssets lives inside the package, so a jar URL with "!/assets/"
            // is needed.
            return "jar:file:///" + Application.dataPath + "!/assets/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS StreamingAssets content is stored under the Raw folder of the data path.
            return "file://" + Application.dataPath + "/Raw/";
        }
        else
        {
            Print.LogError("未知平台，StreamingAssets路径获取错误");
            // Callers concatenate this result directly, so an unknown platform yields a URL
            // without a base.
            return null;
        }
    }


    /// <summary>
    /// 根据assetbundle的名字获取已经加载了的AssetBundle
    /// </summary>
    /// <param name="assetBundleName">assetBundle的名字</param>
    /// <param name="error">如果是因为网络等原因造成无法获取，可以通过此参数获取error</param>
    /// <returns>assetBundle包装类对象，包括此ab的引用计数，以及名字等</returns>
    public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
    {
        // A recorded download failure takes priority: the method returns null and passes the
        // failure text out through error.
        if (downloadingErrorDic.TryGetValue(assetBundleName, out error))
        {
            return null;
        }
        LoadedAssetBundle bundle = null;
        // A bundle still downloading, or never requested, is absent here, so the caller receives
        // null with error left null.
        loadedAssetBundlesDic.TryGetValue(assetBundleName, out bundle);
        if (bundle == null)
        {
            return null;
        }

        // The array is replaced by TryGetValue; with no dependency record the bundle counts as
        // ready on its own.
        var dependencies = new string[0];
        if (!dependencieDic.TryGetValue(assetBundleName, out dependencies))
        {
            return bundle;
        }

        // Every recorded dependency must also be loaded, otherwise null tells the caller to wait;
        // a dependency with a recorded error instead returns the bundle together with that
        // dependency's error text.
        foreach (var dependency in dependencies)
        {
            if (downloadingErrorDic.TryGetValue(dependency, out error))
            {
                return bundle;
            }
            LoadedAssetBundle dependencyBundle;
            loadedAssetBundlesDic.TryGetValue(dependency, out dependencyBundle);
            if (dependencyBundle == null)
            {
                return null;
            }
        }
        return bundle;
    }

    /// <summary>
    /// 一级加载接口-----»加载assetbundle的接口，可以同时导入直接依赖和间接依赖的assetbundle
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="isSaveAssetBundle">如果当前调用的是LoadAsset等方法，并且没有此assetbundle或依赖，是否主动保存该assetbundle在内存中便于操作，这个情况只会是多次使用资源，这样不用读取磁盘和内存里新建一个了，如果执行到Full方法，参数为false，其他操作参数都为true</param>
    /// <param name="isLoadingAssetBundleManifest">是否在加载的是AssetBundleManifest文件，只有此文件需要，如果是LoadAssetBundle()方法加载，应该传入false</param>
    protected void LoadAssetBundleAsync(string assetBundleName, bool isSaveAssetBundle, bool isLoadingAssetBundleManifest)
    {
        // Dependencies are requested before the bundle itself, so they are already queued or
        // loaded when the bundle finishes; the manifest bundle has no dependency entry to look up.
        if (!isLoadingAssetBundleManifest)
        {//如果不是加载 Manifest文件
            LoadDependenciesAsync(assetBundleName, isSaveAssetBundle);
        }
        LoadAssetBundleInternalAsync(assetBundleName, isSaveAssetBundle, isLoadingAssetBundleManifest);
    }

    /// <summary>
    /// 一级加载接口-----»加载assetbundle的接口，可以同时导入直接依赖和间接依赖的assetbundleB
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <returns>assetbundle</returns>
    protected AssetBundle LoadAssetBundle(string assetBundleName)
    {
        // Synchronous path: performs no file or network access, it only adds references to bundles
        // already in loadedAssetBundlesDic.
        LoadDependencies(assetBundleName);
        return LoadAssetBundleInternal(assetBundleName);

    }

    /// <summary>
    ///  二级加载接口----»加载assetbundle的内部实现，不加载依赖，依赖在 LoadAssetBundle() 和 LoadAssetBundleAsync() 执行
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="isSaveAssetBundle">如果当前调用的是LoadAsset等方法，并且没有此assetbundle，是否主动保存该assetbundle在内存中便于操作，如果执行到Full方法，参数为false，其他操作参数都为true</param>
    /// <param name="isLoadingAssetBundleManifest">是否在加载的是AssetBundleManifest文件，只有此文件需要，如果是LoadAssetBundle()方法加载，应该传入false</param>
    /// <returns>如果正在加载或者已经加载了返回true，否则没有此assetbundle或者出现问题返回false</returns>
    protected bool LoadAssetBundleInternalAsync(string assetBundleName, bool isSaveAssetBundle, bool isLoadingAssetBundleManifest)
    {
        LoadedAssetBundle bundle = null;
        loadedAssetBundlesDic.TryGetValue(assetBundleName, out bundle);
        if (bundle != null)
        {
            // A request that does not keep the bundle leaves the count untouched, so it can never
            // cause an extra unload later.
            if (isSaveAssetBundle)
            {
                bundle.referencedCount++;
            }
            return true;
        }
        if (downLoadingWWWDic.ContainsKey(assetBundleName))
        {

            // A keep request joining a running download marks it to be stored. Example: a first
            // request with false creates the entry with count 0; a second with true raises it to 1
            // and the bundle is kept when done.
            if (isSaveAssetBundle)
            {
                downLoadingWWWDic[assetBundleName].referencedCount++;
                downLoadingWWWDic[assetBundleName].isSaveAssetBundle = true;
            }
            return true;
        }
        //说明调用了不存在的AB 如果是本机因为是直接将AB文件移到StreamingAssets文件所以不会报错
        if (!isUseStreamingOrDownloadDic.ContainsKey(assetBundleName))
        {
            Print.LogError("要加载的AB不存在，Name: " + assetBundleName);
            return false;
        }

        WWW download = null;
        bool useStreaming = isUseStreamingOrDownloadDic[assetBundleName];
        string url = string.Empty;
        // The map value picks the base URL: true means the packaged copy, false means the server
        // copy.
        if (useStreaming)
        {
            url = streamingAssetURL + assetBundleName;
        }
        else
        {
            url = downloadingURL + assetBundleName;
        }

        // Packaged bundles and the manifest are read directly; server bundles go through the cache
        // keyed by the server manifest hash, so an unchanged bundle is not downloaded again.
        if (isLoadingAssetBundleManifest || useStreaming)
        {
            download = new WWW(url);
        }
        else
        {
            download = WWW.LoadFromCacheOrDownload(url, assetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
        }

        //重新下载时清除上次失败的记录
        downloadingErrorDic.Remove(assetBundleName);
        // The initial count is 1 for a keep request and 0 otherwise; false is returned because the
        // bundle is only queued, not yet available.
        downLoadingWWWDic.Add(assetBundleName, new DownloadingWWW(download, isSaveAssetBundle ? 1 : 0, isSaveAssetBundle));
        return false;
    }

    /// <summary>
    /// 二级加载接口----»加载assetbundle的内部实现，不加载依赖，依赖在 LoadAssetBundle() 和 LoadAssetBundleAsync() 执行
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <returns>assetbundle，可能为空，表示ab不存在</returns>
    protected AssetBundle LoadAssetBundleInternal(string assetBundleName)
    {
        LoadedAssetBundle bundle = null;
        // Never starts a download: the bundle must already be loaded, in which case its count
        // rises and it is returned.
        loadedAssetBundlesDic.TryGetValue(assetBundleName, out bundle);
        if (bundle != null)
        {
            bundle.referencedCount++;
            return bundle.assetBundle;
        }
        Print.LogError("获取AssetBundle失败，AssetBundleName: " + assetBundleName);
        return null;
    }

    /// <summary>
    ///  二级加载接口----»游戏刚开始时调用，用于加载所有的流资源，类似开源资源集合包
    /// </summary>
    /// <returns>IEnumerator</returns>
    protected IEnumerator LoadAllStreamingAssetBundleForBegin()
    {
        // Runs only in streaming-only mode; the mixed mode uses
        // DownloadOrLoadCathOrLoadStreamingAssetBundleForBegin.
        if (!isOnlyUseStreamingAssets)
            yield break;
        isLoading = true;
        string[] allAssetBundlesName = streamingManifest.GetAllAssetBundles();
        for (int i = 0; i < allAssetBundlesName.Length; i++)
        {
            // Every bundle is marked as coming from StreamingAssets; Dictionary.Add throws on a
            // repeated name, so this pass can run only once per manager.
            isUseStreamingOrDownloadDic.Add(allAssetBundlesName[i], true);
        }

        // First pass only counts work for progress. Example: four BeginLoad bundles, one
        // DontSaveABOnBegin and two SaveABLoadAssetsOnBegin give maxWWWNumber 3,
        // maxLoadAssetOperateNumber 2, maxPrograssNumber 5.
        for (int i = 0; i < allAssetBundlesName.Length; i++)
        {
            AssetBundleNameSinlgeData nameData = this.nameData.GetSingleDataByAssetBundleName(allAssetBundlesName[i]);
            if (nameData == null)
            {
                Print.LogError("AssetBundle名字错误，或者此AssetBundle不存在");
                continue;
            }
            //略过动态加载的
            if (nameData.timingType != AssetBundleLoadTimingType.BeginLoad)
            {
                continue;
            }
            if (nameData.loadType != AssetBundleLoadType.DontSaveABOnBegin)
            {
                if (nameData.loadType == AssetBundleLoadType.SaveABLoadAssetsOnBegin)
                {
                    // The load-all operation is queued now but cannot run yet, because
                    // isCanLoadAssets is set to false before this coroutine first yields.
                    AssetBundleLoadOperation operation = new AssetBundleLoadAllAssetsOperationFull(allAssetBundlesName[i], typeof(UnityEngine.Object), false, true);
                    inProgressOperationList.Add(operation);
                    maxLoadAssetOperateNumber++;
                }
                maxWWWNumber++;
            }
        }

        // Holds queued operations back until every bundle request has finished.
        isCanLoadAssets = false;
        maxPrograssNumber = maxWWWNumber + maxLoadAssetOperateNumber;
        for (int i = 0; i < allAssetBundlesName.Length; i++)
        {
            AssetBundleNameSinlgeData nameData = this.nameData.GetSingleDataByAssetBundleName(allAssetBundlesName[i]);
            if (nameData == null)
            {
                Print.LogError("AssetBundle名字错误，或者此AssetBundle不存在");
                continue;
            }
            //略过动态加载的
            if (nameData.timingType != AssetBundleLoadTimingType.BeginLoad)
            {
                continue;
            }
            if (nameData.loadType != AssetBundleLoadType.DontSaveABOnBegin)
            {
                //这个是为控制并发数
                if (downLoadingWWWDic.Count >= MaxMutipleOperationNumber)
                {
                    yield return null;
                }
                // true keeps each startup bundle in memory with a reference, so it stays loaded
                // for later asset requests.
                LoadAssetBundleAsync(allAssetBundlesName[i], true, false);
            }
        }
        // Downloads must all leave the dictionary, finished or failed, before operations are
        // released; the coroutine then waits for the queue to empty.
        while (downLoadingWWWDic.Count != 0)
        {
            yield return null;
        }
        isCanLoadAssets = true;
        while (inProgressOperationList.Count != 0)
        {
            yield return null;
        }
        isLoading = false;
    }

    /// <summary>
    /// 二级加载接口----»游戏刚开始时，切换到更新模式下载或加载assetbundles的接口，如果需要更新，提示是否下载
    /// </summary>
    /// <param name="isSeparateDownloadingAndLocalLoad">是否将下载阶段与本地加载阶段分开，为true说明需要更新，先下载完成并记录版本号再加载资源，为false直接就读缓存</param>
    /// <returns>IEnumerator</returns>
    protected IEnumerator DownloadOrLoadCathOrLoadStreamingAssetBundleForBegin(bool isSeparateDownloadingAndLocalLoad)
    {
        // Only runs in mixed mode; streaming-only mode has its own startup routine.
        if (isOnlyUseStreamingAssets)
            yield break;
        // Both manifests are needed, one for local hashes and one for the server list and hashes;
        // if either is missing nothing is loaded and isLoading stays false.
        if (streamingManifest == null || assetBundleManifest == null)
        {
            if (streamingManifest == null)
            {
                Print.LogError("需要网络下载，但是streamingManifest文件为空");
            }
            if (assetBundleManifest == null)
            {
                Print.LogError("需要网络下载，但是assetBundleManifest文件为空");
            }
            yield break;
        }
        isLoading = true;
        // Operations stay blocked until the request phase is over.
        isCanLoadAssets = false;
        string[] allStreamingAssetBundleNames = streamingManifest.GetAllAssetBundles();
        string[] allServerAssetBundleNames = assetBundleManifest.GetAllAssetBundles();

        // Local hashes are gathered by name so each server bundle can be compared with its
        // packaged copy.
        Dictionary<string, Hash128> allStreamingAssetsHashDic = new Dictionary<string, Hash128>();

        // loadTypes is indexed in the same order as the server names; names with no configuration
        // entry keep the array's default value.
        AssetBundleLoadType[] loadTypes = new AssetBundleLoadType[allServerAssetBundleNames.Length];
        Dictionary<string, bool> needDownloadDic = new Dictionary<string, bool>();

        for (int i = 0; i < allStreamingAssetBundleNames.Length; i++)
        {
            allStreamingAssetsHashDic.Add(allStreamingAssetBundleNames[i], streamingManifest.GetAssetBundleHash(allStreamingAssetBundleNames[i]));
        }
        for (int i = 0; i < allServerAssetBundleNames.Length; i++)
        {
            AssetBundleNameSinlgeData nameData = this.nameData.GetSingleDataByAssetBundleName(allServerAssetBundleNames[i]);

            if (nameData == null)
            {
                Print.LogError("AssetBundle名字错误，或者此AssetBundle不存在");
                continue;
            }
            //动态加载的AB不加载
            if (nameData.timingType == AssetBundleLoadTimingType.BeginLoad)
            {
                loadTypes[i] = nameData.loadType;
            }
            else
            {
                loadTypes[i] = AssetBundleLoadType.DontSaveABOnBegin;
            }

            // A bundle needs the server copy when it is absent from the packaged manifest or its
            // hash string differs from the packaged one.
            if (!allStreamingAssetsHashDic.ContainsKey(allServerAssetBundleNames[i]) || assetBundleManifest.GetAssetBundleHash(allServerAssetBundleNames[i]).ToString() != allStreamingAssetsHashDic[allServerAssetBundleNames[i]].ToString())
            {
                needDownloadDic.Add(allServerAssetBundleNames[i], true);
                if (isLog)
                    Print.Log("检测到AssetBundle: " + allServerAssetBundleNames[i] + " 需要更新或者读取缓存");
            }
            //这一步不能放在上一步之上，因为保证字典里面ab的顺序相同
            bool isUseStream = !needDownloadDic.ContainsKey(allServerAssetBundleNames[i]);
            // Only bundles with a configuration entry reach this line, so unconfigured bundles are
            // missing from the map and later load requests for them are refused.
            isUseStreamingOrDownloadDic.Add(allServerAssetBundleNames[i], isUseStream);
        }
        // Counting pass for progress; a DontSaveABOnBegin bundle with a changed hash is counted
        // because it still has to be downloaded into the cache.
        for (int i = 0; i < allServerAssetBundleNames.Length; i++)
        {
            AssetBundleLoadType loadType = loadTypes[i];
            if (loadType == AssetBundleLoadType.Invalide)
            {
                continue;
            }
            bool isNeedDownload = needDownloadDic.ContainsKey(allServerAssetBundleNames[i]);
            if (loadType != AssetBundleLoadType.DontSaveABOnBegin || isNeedDownload)
            {
                if (loadType == AssetBundleLoadType.SaveABLoadAssetsOnBegin)
                {
                    AssetBundleLoadOperation operation = new AssetBundleLoadAllAssetsOperationFull(allServerAssetBundleNames[i], typeof(UnityEngine.Object), false, true);
                    inProgressOperationList.Add(operation);
                    maxLoadAssetOperateNumber++;
                }
                maxWWWNumber++;
            }
        }
        // With separated phases, progress first covers downloads only and is reset to the
        // operation count afterwards.
        if (isSeparateDownloadingAndLocalLoad)
        {
            maxPrograssNumber = maxWWWNumber;
        }
        else
        {
            maxPrograssNumber = maxWWWNumber + maxLoadAssetOperateNumber;
        }

        for (int i = 0; i < allServerAssetBundleNames.Length; i++)
        {
            AssetBundleLoadType loadType = loadTypes[i];
            if (loadType == AssetBundleLoadType.Invalide)
            {
                continue;
            }
            bool isNeedDownload = needDownloadDic.ContainsKey(allServerAssetBundleNames[i]);
            if (loadType != AssetBundleLoadType.DontSaveABOnBegin || isNeedDownload)
            {
                // Same one-frame throttle as the streaming-only startup routine.
                if (downLoadingWWWDic.Count >= MaxMutipleOperationNumber)
                {
                    yield return null;
                }
                //loadType != DontSaveABOnBegin || isNeedDownload就说明加载的是必须要加载到内存的东西，不包含内存中的资源加载类型则要么需要下载并不需要加载资源，要么什么都不做
                if (loadType == AssetBundleLoadType.DontSaveABOnBegin && isNeedDownload)
                {
                    LoadAssetBundleAsync(allServerAssetBundleNames[i], false, false);
                }
                else
                {
                    // All other counted bundles are kept in memory with one reference.
                    LoadAssetBundleAsync(allServerAssetBundleNames[i], true, false);
                }
            }
        }
        if (isSeparateDownloadingAndLocalLoad)
        {
            if (stateChangeDelegate != null)
            {
                stateChangeDelegate(AssetBundleLoadingStateType.DownloadingAssetBundle);
            }
            // Waits until every request leaves the dictionary; failed requests leave it too, so
            // reaching the next line does not mean every download succeeded.
            while (downLoadingWWWDic.Count != 0)
            {
                yield return null;
            }
            // Saving the server version here makes the next start take the "current equals server"
            // branch and read from the cache.
            PlayerPrefs.SetInt("CurrentVersion", serverVersion);
            if (stateChangeDelegate != null)
            {
                stateChangeDelegate(AssetBundleLoadingStateType.LoadingAssetBundle);
            }
            // Progress restarts from zero and now counts only the queued load operations.
            maxPrograssNumber = maxLoadAssetOperateNumber;
            downloadingPrograss = 0;
            // Releases the queued operations now that no request is pending.
            isCanLoadAssets = true;
            while (inProgressOperationList.Count != 0)
            {
                yield return null;
            }
        }
        else
        {
            // Merged mode reports LoadingAssetBundle straight away and does not save
            // CurrentVersion.
            if (stateChangeDelegate != null)
            {
                stateChangeDelegate(AssetBundleLoadingStateType.LoadingAssetBundle);
            }
            while (downLoadingWWWDic.Count != 0)
            {
                yield return null;
            }
            //加载到内存的时候不需要更新CurrentVersion
            isCanLoadAssets = true;
            while (inProgressOperationList.Count != 0)
            {
                yield return null;
            }
        }
        // Cleared only after both requests and operations have drained.
        isLoading = false;
    }

    /// <summary>
    /// AssetBundleManager内部方法----»异步加载assetbundle的所有依赖
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="isSaveAssetBundle">是否是要保留资源在内存中，是的话传入true，不是则false</param>
    protected void LoadDependenciesAsync(string assetBundleName, bool isSaveAssetBundle)
    {
        string[] dependenceNames = null;
        // Unknown names return silently; LoadAssetBundleInternalAsync logs the error for the main
        // bundle.
        if (!isUseStreamingOrDownloadDic.ContainsKey(assetBundleName))
        {
            return;
        }
        // Dependencies come from the same manifest as the bundle's own source, because the
        // packaged and server manifests can list different dependencies.
        bool useStreaming = isUseStreamingOrDownloadDic[assetBundleName];
        if (useStreaming)
        {
            if (streamingManifest != null)
            {
                // GetAllDependencies returns direct and indirect dependencies, so one flat loop
                // covers the whole tree without recursion.
                dependenceNames = streamingManifest.GetAllDependencies(assetBundleName);
            }
        }
        else
        {
            if (assetBundleManifest != null)
            {
                dependenceNames = assetBundleManifest.GetAllDependencies(assetBundleName);
            }
        }
        if (dependenceNames == null || dependenceNames.Length == 0)
        {
            return;
        }
        // The list is recorded for GetLoadedAssetBundle's readiness check and for
        // UnloadDependencies, and a later call replaces it.
        dependencieDic[assetBundleName] = dependenceNames;

        for (int i = 0; i < dependenceNames.Length; i++)
        {
            // Each dependency receives the same keep flag as the requesting bundle, so
            // dependencies gain a reference whenever their parent does.
            LoadAssetBundleInternalAsync(dependenceNames[i], isSaveAssetBundle, false);
        }
    }

    /// <summary>
    /// AssetBundleManager内部方法----»同步获取assetbundle的所有已加载依赖
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    protected void LoadDependencies(string assetBundleName)
    {
        // Synchronous counterpart: records dependencies and adds references only to those already
        // loaded; each missing one is logged and skipped.
        string[] dependenceNames = null;
        if (!isUseStreamingOrDownloadDic.ContainsKey(assetBundleName))
        {
            return;
        }
        bool useStreaming = isUseStreamingOrDownloadDic[assetBundleName];
        if (useStreaming)
        {
            if (streamingManifest != null)
            {
                dependenceNames = streamingManifest.GetAllDependencies(assetBundleName);
            }
        }
        else
        {
            if (assetBundleManifest != null)
            {
                dependenceNames = assetBundleManifest.GetAllDependencies(assetBundleName);
            }
        }
        if (dependenceNames == null || dependenceNames.Length == 0)
        {
            return;
        }
        dependencieDic[assetBundleName] = dependenceNames;

        for (int i = 0; i < dependenceNames.Length; i++)
        {
            LoadAssetBundleInternal(dependenceNames[i]);
        }
    }

    /// <summary> 
    /// 在完整Assets资源名字的情况下加载单个资源-----»用AssetBundle类型起名是因为这个方法内部调用了加载AssetBundle的方法
    /// </summary>
    /// <typeparam name="T">资源类型</typeparam>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="assetName">资源的名字</param>
    /// <param name="isAsyncWhenLoadAssets">是否异步读取资源，如果为true，块数较大的资源不会产生卡顿大约16ms，建议开启</param>
    /// <param name="isAutoSaveAssetsUnloadAB">加载资源后是否自动保存缓存，减少回收次数</param>
    /// <returns>AssetBundleLoadAssetOperation动作对象，表示一次操作，callback方法设置AssetBundleLoadAssetOperation.LoadAssetDelegate，在此回调里保存接收到的物体体</returns>
    protected AssetBundleLoadAssetOperation LoadAssetInternalAsync<T>(string assetBundleName, string assetName, bool isAsyncWhenLoadAssets, bool isAutoSaveAssetsUnloadAB) where T : UnityEngine.Object
    {
        // The bundle name is lowercased because Unity stores AssetBundle names in lowercase; the
        // asset name is left as given.
        assetBundleName = assetBundleName.ToLower();
        AssetBundleLoadAssetOperation operation = null;
        // Requests the bundle with a reference, then queues the operation, which runs once all
        // requests finish and isCanLoadAssets is true.
        LoadAssetBundleAsync(assetBundleName, true, false);
        operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, typeof(T), isAsyncWhenLoadAssets, isAutoSaveAssetsUnloadAB);

        // The caller keeps the returned operation to read its result when it completes.
        inProgressOperationList.Add(operation);
        return operation;
    }

    /// <summary>
    /// 在完整Assets资源名字的情况下加载单个assetbundle中的所有资源-----»用AssetBundle类型起名是因为这个方法内部调用了加载AssetBundle的方法
    /// </summary>
    /// <typeparam name="T">资源类型</typeparam>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="isAsyncWhenLoadAssets">是否异步读取资源，如果为true，块数较大的资源不会产生卡顿大约16ms，建议开启</param>
    /// <param name="isAutoSaveAssets">加载资源后是否自动保存缓存，减少回收次数</param>
    /// <returns>AssetBundleLoadAssetOperation动作对象，表示一次操作，callback方法设置AssetBundleLoadAssetOperation.LoadAssetDelegate，在此回调里保存接收到的物体体</returns>
    protected AssetBundleLoadAssetOperation LoadAllAssetInternalAsync<T>(string assetBundleName, bool isAsyncWhenLoadAssets, bool isAutoSaveAssets) where T : UnityEngine.Object
    {
        // Same flow as the single-asset version, but the operation loads every asset of type T in
        // the bundle.
        assetBundleName = assetBundleName.ToLower();
        AssetBundleLoadAssetOperation operation = null;
        LoadAssetBundleAsync(assetBundleName, true, false);
        operation = new AssetBundleLoadAllAssetsOperationFull(assetBundleName, typeof(T), isAsyncWhenLoadAssets, isAutoSaveAssets);

        inProgressOperationList.Add(operation);
        return operation;
    }

    /// <summary>
    /// 在完整Assets资源名字的情况下加载单个资源，只能由内部loadtype不是DontSaveABOnBegin的调用，如果自己调用可能获取不到资源，原因如下：采用此方法加载资源已全部转为异步，而此方法之后的代码是同步，同步代码执行时调用LoadAssetInternal方法的的资源可能还加载完成可能还没有加载完成，导致此资源还在内存中或者还没在内存中，会导致获取不到或重复加载
    /// </summary>
    /// <typeparam name="T">资源类型</typeparam>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="assetName">资源的名字</param>
    /// <returns>读取的资源，注意检查是否为空</returns>
    protected T LoadAssetInternal<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
    {
        assetBundleName = assetBundleName.ToLower();
        // Gives null unless the bundle was already loaded, typically by the startup routines.
        AssetBundle bundle = LoadAssetBundle(assetBundleName);
        if (bundle == null)
        {
            return null;
        }
        // Every successful call adds a reference to the bundle without releasing one.
        return bundle.LoadAsset<T>(assetName);
    }

    /// <summary>
    /// 在完整Assets资源名字的情况下加载单个assetbundle中的所有资源，只能由内部loadtype不是DontSaveABOnBegin的调用，如果自己调用可能获取不到资源，原因：采用此方法加载资源已全部转为异步，而此方法之后的代码是同步，同步代码执行时调用LoadAssetInternal方法的的资源可能还加载完成可能还没有加载完成，导致此资源还在内存中或者还没在内存中，会导致获取不到或重复加载
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <returns>读取的资源，注意检查是否为空</returns>
    protected T[] LoadAllAssetInternal<T>(string assetBundleName) where T : UnityEngine.Object
    {
        assetBundleName = assetBundleName.ToLower();
        // Same precondition as LoadAssetInternal: the bundle must already be in memory.
        AssetBundle bundle = LoadAssetBundle(assetBundleName);

        if (bundle == null)
        {
            return null;
        }
        return bundle.LoadAllAssets<T>();
    }

    /// <summary>
    /// 异步加载场景所在的assetbundle，并创建加载场景的操作
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="levelName">场景的名字</param>
    /// <param name="isAdditive">是否要卸载以前加载过的场景，true为不卸载</param>
    /// <returns></returns>
    public AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
    {
        // The level operation is queued like asset operations and runs after pending requests
        // finish.
        assetBundleName = assetBundleName.ToLower();
        AssetBundleLoadOperation operation = null;
        LoadAssetBundleAsync(assetBundleName, true, false);
        operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);

        inProgressOperationList.Add(operation);

        return operation;
    }

    /// <summary>
    /// 获取场景所在的assetbundle并加载场景
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="levelName">场景的名字</param>
    /// <param name="isAdditive">为true时异步加载场景，否则同步加载</param>
    public void LoadLevel(string assetBundleName, string levelName, bool isAdditive)
    {
        assetBundleName = assetBundleName.ToLower();
        // The returned bundle is only counted; the scene is loaded by name, which requires its
        // bundle to be in memory.
        AssetBundle bundle = LoadAssetBundle(assetBundleName);
        // isAdditive chooses only between asynchronous and synchronous loading; both calls use the
        // default scene load mode.
        if (isAdditive)
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName);
        else
            UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    }

    /// <summary>
    /// 根据名称标记卸载一个类
    /// </summary>
    /// <param name="tagName">标记，比如需要卸载某一章节缓存的Assetbundle 则path就是chapterName+"/"</param>
    /// <param name="unloadAllLoadedObjects">是否同时卸载从该assetbundle加载出的所有对象</param>
    /// <param name="ignoreReference">是否无视引用计数，因为游戏刚开始时需要传入true释放无用资源</param>
    protected void UnLoadAllAssetBundleByAssetBundleTagName(string tagName, bool unloadAllLoadedObjects, bool ignoreReference)
    {
        // Names are gathered first because unloading removes entries from loadedAssetBundlesDic,
        // which is not allowed while enumerating it.
        List<string> tempList = new List<string>();
        foreach (string abName in loadedAssetBundlesDic.Keys)
        {
            // IndexOf equal to 0 means a prefix match. Example: tag "chapter1/" selects
            // "chapter1/map" but not "common/chapter1/map".
            if (abName.IndexOf(tagName) == 0)
            {
                tempList.Add(abName);
            }
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            UnloadAssetBundle(tempList[i], unloadAllLoadedObjects, ignoreReference);
        }
    }

    /// <summary>
    /// 卸载assetbundle
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="unloadAllLoadedObjects">是否同时卸载从该assetbundle加载出的所有对象</param>
    /// <param name="ignoreReference">是否无视引用计数，因为游戏刚开始时需要传入true释放无用资源</param>
    protected void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObjects, bool ignoreReference)
    {
        string error;
        // Bundles that are missing, failed, or have an unloaded dependency are skipped entirely.
        LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
        if (bundle == null)
        {
            return;
        }
        int subReference;
        // ignoreReference subtracts the whole count so the bundle reaches zero. Example: count 3
        // with ignoreReference unloads at once; without it the count only falls to 2.
        if (ignoreReference)
        {
            subReference = bundle.referencedCount;
        }
        else
        {
            subReference = 1;
        }
        bool isUnloaded = UnloadAssetBundleInternal(assetBundleName, unloadAllLoadedObjects, subReference);
        // Dependencies get the same amount subtracted, so with ignoreReference they lose the
        // parent's count rather than their own.
        UnloadDependencies(assetBundleName, unloadAllLoadedObjects, subReference, isUnloaded);
    }

    /// <summary>
    /// 卸载依赖，公开实现是为了 区分函数调用
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="unloadAllLoadedObjects">是否同时卸载从该assetbundle加载出的所有对象</param>
    /// <param name="subReference">为了区分ignoreReference变量</param>
    /// <param name="isChildUnloadSuccess">依赖打AB的子依赖是否卸载成功，成功了才能移除Dic中的ab记录</param>
    protected void UnloadDependencies(string assetBundleName, bool unloadAllLoadedObjects, int subReference, bool isChildUnloadSuccess)
    {
        string[] dependencies = null;
        // Only bundles whose dependencies were recorded by a load call have anything to release
        // here.
        if (!dependencieDic.TryGetValue(assetBundleName, out dependencies))
            return;

        foreach (var dependency in dependencies)
        {
            // Each dependency is released without checking its own dependencies, which is enough
            // because the recorded list is already the full tree.
            UnloadAssetBundleInternal(dependency, unloadAllLoadedObjects, subReference);
        }
        // The record stays while the parent is still loaded, so a later unload can lower the
        // dependencies again.
        if (isChildUnloadSuccess)
        {
            dependencieDic.Remove(assetBundleName);
        }
    }

    /// <summary>
    /// 卸载assetbundle的内部实现
    /// </summary>
    /// <param name="assetBundleName">assetbundle的名字</param>
    /// <param name="unloadAllLoadedObjects">是否同时卸载从该assetbundle加载出的所有对象</param>
    /// <param name="subReference">为了区分ignoreReference变量</param>
    /// <returns>如果不存在，中断操作，直接改为true  如果有内存中已存在，引用计数大于1不能释放，则改为false  否则true</returns>
    protected bool UnloadAssetBundleInternal(string assetBundleName, bool unloadAllLoadedObjects, int subReference)
    {
        string error;
        // A bundle that is not loaded counts as already released, which lets UnloadDependencies go
        // on to remove the record.
        LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
        if (bundle == null)
            return true;

        bundle.referencedCount -= subReference;
        // Reaching zero or below unloads the bundle; unloadAllLoadedObjects decides whether assets
        // loaded from it are destroyed too.
        if (bundle.referencedCount <= 0)
        {
            bundle.assetBundle.Unload(unloadAllLoadedObjects);
            loadedAssetBundlesDic.Remove(assetBundleName);
            if (isLog)
                Print.Log("释放了AssetBundle: " + assetBundleName + "    Ref: " + bundle.referencedCount);
            return true;
        }
        return false;
    }
    #endregion

    #region AE方法

    /// <summary>
    /// 每帧刷新，主要刷新下载AB状态，执行进度等操作
    /// </summary>
    void Update()
    {
        // Order matters: finished requests become loaded bundles first, so operations running in
        // the same frame can already see them, and progress is computed last.
        UpdateDownloadingWWW();
        UpdateInPrograssOperationList();
        UpdateDownloadingPrograss();
    }

    /// <summary>
    /// 每帧刷新下载状态，检查是否正在下载
    /// </summary>
    void UpdateDownloadingWWW()
    {
        if (downLoadingWWWDic.Count <= 0)
        {
            return;
        }
        // Finished and failed keys are collected and removed after the loop, since a Dictionary
        // cannot be changed while it is being enumerated.
        List<string> downErrorKey = new List<string>();
        foreach (var item in downLoadingWWWDic)
        {
            DownloadingWWW download = item.Value;
            if (download.www.error != null)
            {
                // The failure is recorded so GetLoadedAssetBundle reports it;
                // LoadAssetBundleInternalAsync clears it before any retry, so the key is never
                // added twice.
                downloadingErrorDic.Add(item.Key, download.www.error);
                Print.LogError(download.www.error + "  " + item.Key);
                downErrorKey.Add(item.Key);
                if (stateChangeDelegate != null)
                {
                    // The delegate fires once for each failed bundle, not once per batch.
                    stateChangeDelegate(AssetBundleLoadingStateType.DownloadError);
                }
                continue;
            }
            if (download.www.isDone)
            {
                // Checked after the error test, so a failed request is never added to the loaded
                // bundles.
                AddDownloadedAssetBundleToLoadedDic(item.Key, download);
                downErrorKey.Add(item.Key);
            }
        }
        foreach (string key in downErrorKey)
        {
            // Failed and finished requests are both disposed and removed, which is what lets the
            // waiting loops in the startup routines end.
            DownloadingWWW www = downLoadingWWWDic[key];
            www.www.Dispose();
            downLoadingWWWDic.Remove(key);
        }
    }

    /// <summary>
    /// 给以下载的资源包添加引用计数
    /// </summary>
    /// <param name="assetBundleName">资源包名字</param>
    /// <param name="downloadingWWW">资源包的下载对象</param>
    void AddDownloadedAssetBundleToLoadedDic(string assetBundleName, DownloadingWWW downloadingWWW)
    {
        // Only requests marked to keep are stored; download-only requests leave nothing in memory
        // here.
        if (downloadingWWW.isSaveAssetBundle)
        {
            // The count carried by the request becomes the bundle's count. Example: two keep
            // requests for one name give a loaded count of 2.
            loadedAssetBundlesDic.Add(assetBundleName, new LoadedAssetBundle(downloadingWWW.www.assetBundle, downloadingWWW.referencedCount));
        }
        if (isLog)
            Print.Log("成功下载或加载了AssetBundle: " + assetBundleName + " 的流数据");
    }

    /// <summary>
    /// 执行所有等待加载的操作
    /// </summary>
    void UpdateInPrograssOperationList()
    {
        // Both gates must be open: the startup routines can close the first, and any pending
        // request closes the second.
        if (!isCanLoadAssets)
        {
            return;
        }
        if (downLoadingWWWDic.Count != 0)
        {
            return;
        }
        int finishedTimes = 0;
        int i = 0;
        // The index advances only when an operation stays, because RemoveAt shifts the next one
        // into the same slot.
        while (i < inProgressOperationList.Count)
        {
            //操作中false说明 1.没有Ab 2.操作的类型是加载一个ab包的整个asset资源而不使用manage的接口，注意操作将返回true如果同时isdone为false则不移除操作，isdone为true强制移出队列
            inProgressOperationList[i].Update();
            if (inProgressOperationList[i].IsDone())
            {
                inProgressOperationList.RemoveAt(i);
                finishedTimes++;
                // After five completions in one frame the loop stops, so operations later in the
                // list are not updated until the next frame.
                if (finishedTimes >= MaxMutipleOperationNumber)
                {
                    break;
                }
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>
    /// 更新当前下载及执行进程
    /// </summary>
    void UpdateDownloadingPrograss()
    {
        // Zero means no startup load has set a range, and it also prevents a division by zero.
        if (maxPrograssNumber == 0)
        {
            return;
        }
        // Remaining work is pending requests plus queued operations. Example: maxPrograssNumber 5
        // with one request and one operation left gives (5 - 2) / 5 = 0.6.
        downloadingPrograss = (float)(maxPrograssNumber - (downLoadingWWWDic.Count + inProgressOperationList.Count)) / maxPrograssNumber;
    }

    /// <summary>
    /// 卸载资源
    /// </summary>
    void UpdateUnloadUnusedAssets()
    {
        // Adds up frame time and, once more than 300 seconds have passed, unloads unused assets,
        // forces a full garbage collection and restarts the timer.
        timeCount = timeCount + Time.deltaTime;
        if (timeCount > 5 * 60)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect(2);
            timeCount = 0;
        }
    }
    #endregion

    /// <summary>
    /// 根据不同平台获取到不同Asset文件夹
    /// </summary>
    /// <param name="platform">平台枚举</param>
    /// <returns>Asset文件夹名称</returns>
    static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
    {
        // The editor and the player on one desktop OS share a folder, so both read the same bundle
        // builds; unlisted platforms get null.
        switch (platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "OSX";
            default:
                return null;
        }
    }
}

#region 辅助类
/****** 用于在可视化编辑器Assets中配置的相关 ******/
/// <summary>
/// AssetBundle单元数据，用于构成AssetBundle配置的基本单元格
/// </summary>
[Serializable]
public class AssetBundleNameSinlgeData : ICloneable
{
    /****** 名称或者路径 ******/
    public string namePath;
    /****** 像StreamingAssets下的文件夹这种，用于单个AssetBundle嫌麻烦打包对应的路径倍选中的文件夹 ******/
    public string folderPath;
    /****** 像Common/Config.ab 这种包名，用于打包时包名（这只是一个简单起名，打包的时候默认是已本身路径的文件名为包名的） ******/
    public string filePath;
    /****** 标记，记录namePath是文件还是文件夹 ******/
    public bool isFolderOrFile;
    /****** 资源分类标记 ******/
    public AssetBundlePakeType tagType;
    /****** 标记，资源加载时资源是否要保存在内存中，加载后一直存在还是内存与磁盘对换 ******/
    public AssetBundleLoadType loadType;
    /****** 标记，资源加载的时机 ******/
    public AssetBundleLoadTimingType timingType;
    /****** 记录不同的运行时机情况 ******/
    public int branchLoadID;
    /// <summary>
    /// 克隆方法
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
        // Every field is a string, enum, bool or int, so the copy shares nothing that can be
        // changed through the original.
        return this.MemberwiseClone(); //shallow copy 
    }
}
/// <summary>
/// AssetBundle名字数据定义表
/// </summary>
public class AssetBundleNameData : ScriptableObject
{
    /// <summary>
    /// 数据集
    /// </summary>
    public List<AssetBundleNameSinlgeData> dataList = new List<AssetBundleNameSinlgeData>();

    /// <summary>
    /// 根据AB名字获取到单个数据
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <returns></returns>
    public AssetBundleNameSinlgeData GetSingleDataByAssetBundleName(string assetBundleName)
    {
        // The first matching entry in list order wins, so an earlier folder entry hides later file
        // entries under the same prefix.
        for (int i = 0; i < dataList.Count; i++)
        {
            AssetBundleNameSinlgeData single = dataList[i];
            // Folder entries match by prefix, for example namePath "ui/" matches "ui/login"; file
            // entries need the exact name.
            if (single.isFolderOrFile)
            {
                int mark = assetBundleName.IndexOf(single.namePath);
                if (assetBundleName.IndexOf(single.namePath) == 0)
                {
                    return single;
                }
            }
            else
            {
                if (assetBundleName == single.namePath)
                {
                    return single;
                }
            }

        }
        // Callers treat null as a missing configuration and skip that bundle.
        Print.LogError("AssetBundle读取格式未找到(有可能是NameData编辑错误) AssetBundleName: " + assetBundleName);
        return null;
    }
}
#endregion
