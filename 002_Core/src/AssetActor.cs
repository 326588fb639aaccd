/*
 * Maps asset categories to AssetBundle names and starts loads through the AssetManager base,
 * exposing a static Instance that the load operations call back into. The operation classes
 * implement IEnumerator with MoveNext returning !IsDone, so a coroutine can yield on one until it
 * reports done. Each operation's Update looks up its bundle through
 * AssetActor.Instance.GetLoadedAssetBundle, returns true while it is missing and starts the load
 * once it is there. Two flags pick whether assets come from an AssetBundleRequest, straight from
 * the bundle, or are saved into AssetActor and read back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

//--资源管理器

public class AssetActor : AssetManager
{
    //--资源管理器
    public static AssetActor Instance;

    /// <summary>
    /// Instance is set here, so the operation classes can only reach AssetActor after this
    /// component has woken. A null nameData is only logged; Awake does not stop.
    /// </summary>
    protected void Awake()
    {
        Instance = this;
        if (nameData == null)
        {
            Print.LogError("AssetBundleActor中nameData必须不为空");
        }
    }

    #region Sync

    /// <summary>
    /// Some types use a fixed bundle name. Others use the type's folder plus the lowercased asset
    /// name, while the asset itself keeps the caller's case. For example, Monster "Goblin" loads
    /// asset "Goblin" from bundle "monster/goblin". An empty name returns null.
    /// </summary>
    public T LoadAsset<T>(AssetsType assetType, string assetName) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(assetName))
            return null;

        switch (assetType)
        {
            case AssetsType.Character:
                return LoadAsset<T>("character", assetName);
            case AssetsType.BasicEffect:
                return LoadAsset<T>("basiceffect", assetName);
            case AssetsType.BattleEffect:
                return LoadAsset<T>("battleeffect", assetName);
            case AssetsType.DropItem:
                return LoadAsset<T>("drop", assetName);
            case AssetsType.Monster:
                // The sync and async tables differ. Character is the single bundle "character"
                // here, but "character/<name>" in LoadAssetAsync.
                return LoadAsset<T>("monster/" + assetName.ToLower(), assetName);
            case AssetsType.Summond:
                return LoadAsset<T>("summond/" + assetName.ToLower(), assetName);
            case AssetsType.NPC:
                return LoadAsset<T>("npc/" + assetName.ToLower(), assetName);
            case AssetsType.UIPrefab:
                return LoadAsset<T>("uiprefab/" + assetName.ToLower(), assetName);
            case AssetsType.Sound:
                return LoadAsset<T>("sound", assetName);
            case AssetsType.Template:
                return LoadAsset<T>("template", assetName);
            case AssetsType.MapInfo:
                return LoadAsset<T>("mapinfo", assetName);
            case AssetsType.DynamicAtlas:
                return LoadAsset<T>("uiatlasdynamic/" + assetName.ToLower(), assetName);
            case AssetsType.LuaFile:
                return LoadAsset<T>("lua", assetName);
            case AssetsType.SceneAnim:
                return LoadAsset<T>("sceneanim/" + assetName.ToLower(), assetName);
            case AssetsType.Icon:
               return LoadAsset<T>("icon/" + assetName.ToLower(), assetName);
            case AssetsType.LogicGameObject:
                return LoadAsset<T>("logic", assetName);
            
            // Any type without a case here logs an error and returns null. This includes Pet,
            // Wings and BodyParts, which only the async path knows.
            default:
                Print.LogError("未知的加载方式");
                return null;

        }
    }

    #endregion

    #region Asnyc

    /// <summary>
    /// Returns the operation built by the base LoadAssetAsync for the mapped bundle. It returns
    /// null for an empty name or an unlisted type such as UIPrefab or LuaFile. Both flags are
    /// passed through to the operation, which uses them to pick how the asset is read.
    /// </summary>
    public AssetBundleLoadAssetOperation LoadAssetAsync<T>(AssetsType assetType, string assetName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssetsUnloadAB) where T : UnityEngine.Object
    {
        if (string.IsNullOrEmpty(assetName))
            return null;

        switch (assetType)
        {
            case AssetsType.Character:
                // Every async case except AnimatorData builds a per-asset bundle name from a
                // folder and the lowercased name. AnimatorData uses the single bundle
                // "animatordata".
                return LoadAssetAsync<T>("character/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Monster:
                return LoadAssetAsync<T>("monster/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Pet:
                return LoadAssetAsync<T>("pet/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.NPC:
                return LoadAssetAsync<T>("npc/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.SceneObject:
                return LoadAssetAsync<T>("sceneobject/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Sound:
                return LoadAssetAsync<T>("sound/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.SceneAnim:
                return LoadAssetAsync<T>("sceneanim/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Icon:
                return LoadAssetAsync<T>("icon/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Summond:
                return LoadAssetAsync<T>("summond/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.DropItem:
                return LoadAssetAsync<T>("drop/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.BodyParts:
                // The bundle is named after the part of the name before its last underscore. For
                // example, "Hero_Arm_02" gives bundle "bodyparts/hero_arm", while the asset name
                // stays "Hero_Arm_02". A name with no underscore makes LastIndexOf return -1, and
                // Substring then throws. Weapons below follows the same rule.
                string body = assetName.Substring(0, assetName.LastIndexOf('_'));
                return LoadAssetAsync<T>("bodyparts/" + body.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Weapons:
                string weapons = assetName.Substring(0, assetName.LastIndexOf('_'));
                return LoadAssetAsync<T>("weapons/" + weapons.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Wings:
                return LoadAssetAsync<T>("wings/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.SoulItem:
                return LoadAssetAsync<T>("soulitem/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.Animation:
                return LoadAssetAsync<T>("animation/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.AnimatorData:
                return LoadAssetAsync<T>("animatordata", assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.SkyBox:
                return LoadAssetAsync<T>("skybox/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.BasicEffect:
                return LoadAssetAsync<T>("basiceffect/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            case AssetsType.LightMap:
                return LoadAssetAsync<T>("lightmap/" + assetName.ToLower(), assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
            default:
                Print.LogError("未知的加载方式");
                return null;

        }
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="assetType">资源类型</param>
    /// <param name="assetName">资源名</param>
    /// <param name="isAsyncWhenLoadAsset">是否异步加载</param>
    /// <param name="isAutoSaveAssetsUnloadAB">是否自动保存资源，释放AB包</param>
    /// <param name="finishedCallBack">完成回调</param>
    public void LoadAssetAsync(AssetsType assetType, string assetName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssetsUnloadAB, UnityAction<AssetBundleLoadAssetOperation> finishedCallBack)
    {
        // Wraps the typed loader in a coroutine so the caller gets a callback instead of yielding
        // itself.
        StartCoroutine(AsyncLoadAsset(assetType, assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB, finishedCallBack));
    }

    /// <summary>
    /// 异步加载资源包（ReUse：用于加载整个场景资源预加载操作，建议isAsyncWhenLoadAssets设置为true）
    /// </summary>
    /// <param name="assetBundleName">AB包名</param>
    /// <param name="isAsyncWhenLoadAsset">内部资源加载-是否Async</param>
    /// <param name="isAutoSaveAssets">是否自动保存资源，释放AB包</param>
    /// <param name="finishedCallBack">资源加载完成回调</param>
    public void LoadAssetBundleAsync(string assetBundleName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssets, UnityAction<AssetBundleLoadAssetOperation> finishedCallBack)
    {
        // Loads every asset of one bundle, by bundle name rather than by AssetsType.
        StartCoroutine(AsyncLoadAssetBundle(assetBundleName, isAsyncWhenLoadAsset, isAutoSaveAssets, finishedCallBack));
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="assetType">资源类型</param>
    /// <param name="assetName">资源名</param>
    /// <param name="isAsyncWhenLoadAsset">是否异步加载</param>
    /// <param name="isAutoSaveAssetsUnloadAB">是否自动保存资源，释放AB包</param>
    /// <param name="finishedCallBack">完成回调</param>
    private IEnumerator AsyncLoadAsset(AssetsType assetType, string assetName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssetsUnloadAB, UnityAction<AssetBundleLoadAssetOperation> finishedCallBack)
    {
        // The asset type is fixed to Object here, so callers narrow it later through GetAsset<T>
        // on the operation passed back.
        AssetBundleLoadAssetOperation load = LoadAssetAsync<Object>(assetType, assetName, isAsyncWhenLoadAsset, isAutoSaveAssetsUnloadAB);
        // Yielding on the operation runs its MoveNext each frame until IsDone is true. On an error
        // IsDone also turns true, so the callback still runs, and its GetAsset may then return
        // null.
        yield return StartCoroutine(load);
        if (finishedCallBack != null)
        {
            finishedCallBack(load);
        }
    }

    /// <summary>
    /// 异步加载资源包（ReUse：用于加载整个场景资源预加载操作，建议isAsyncWhenLoadAssets设置为true）
    /// </summary>
    /// <param name="assetBundleName">AB包名</param>
    /// <param name="isAsyncWhenLoadAsset">内部资源加载-是否Async</param>
    /// <param name="finishedCallBack">资源加载完成回调</param>
    private IEnumerator AsyncLoadAssetBundle(string assetBundleName, bool isAsyncWhenLoadAsset, bool isAutoSaveAssets, UnityAction<AssetBundleLoadAssetOperation> finishedCallBack)
    {
        AssetBundleLoadAssetOperation load = LoadAllAssetAsync<Object>(assetBundleName, isAsyncWhenLoadAsset, isAutoSaveAssets);
        yield return StartCoroutine(load);
        if (finishedCallBack != null)
        {
            finishedCallBack(load);
        }
    }

    #endregion

    /// <summary>
    /// 卸载AssetBundle中对应的资源(在加载完成后自动保存AssetsType.SceneObject、NPC类型的资源及SceneAnim类型资源，卸载时可手工卸载)
    /// </summary>
    /// <param name="assetType">资源类型</param>
    /// <param name="assetName">资源名</param>
    public void UnLoadAssetBundle(AssetsType assetType, string assetName)
    {
        // Only SceneAnim and UIPrefab bundles can be unloaded by type. Every other type logs an
        // error and unloads nothing.
        switch (assetType)
        {
            case AssetsType.SceneAnim:
                UnloadAssetBundle("sceneanim/" + assetName.ToLower(), true,true);
                break;
            case AssetsType.UIPrefab:
                // The two cases pass different flags to the base UnloadAssetBundle, and UIPrefab
                // adds a fourth argument.
                UnloadAssetBundle("uiprefab/" + assetName.ToLower(), false, false, true);
                break;
            default:
                Print.LogError("未知的卸载方式");
                break;
        }
    }
}


//---------------资源加载操作-------------//

public abstract class AssetBundleLoadOperation : IEnumerator
{
    /// <summary>
    /// Current is always null, so each yield on an operation waits a single frame before MoveNext
    /// is asked again.
    /// </summary>
    public object Current
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Returning !IsDone keeps the coroutine waiting exactly until the subclass reports done, an
    /// error included.
    /// </summary>
    public bool MoveNext()
    {
        return !IsDone();
    }

    public void Reset()
    {
    }

    /// <summary>
    /// In the subclasses, true means the bundle is still not loaded. False means the real load has
    /// started or finished.
    /// </summary>
    public abstract bool Update();

    public abstract bool IsDone();
}

/// <summary>
/// Stands in for a level load that has nothing to wait for. It is done at once and never asks to be
/// updated.
/// </summary>
public class AssetBundleLoadLevelSimulationOperation : AssetBundleLoadOperation
{
    /// <summary>
    /// Update
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        return false;
    }

    /// <summary>
    /// IsDone
    /// </summary>
    /// <returns></returns>
    public override bool IsDone()
    {
        return true;
    }
}

/// <summary>
/// Loads a scene, additively or not, once its AssetBundle is available through AssetActor.
/// </summary>
public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
{
    protected string assetBundleName;
    protected string levelName;
    protected bool isAdditive;
    protected string downloadingError;
    protected AsyncOperation request;

    public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
    {
        this.assetBundleName = assetbundleName;
        this.levelName = levelName;
        this.isAdditive = isAdditive;
    }

    /// <summary>
    /// Update
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        // After the scene load has started, further Updates do nothing.
        if (request != null)
            return false;

        // downloadingError is filled through the out parameter and is read later by IsDone.
        LoadedAssetBundle bundle = AssetActor.Instance.GetLoadedAssetBundle(assetBundleName, out downloadingError);
        if (bundle != null)
        {
            // Scene loading goes by levelName; the bundle is only checked for presence here.
            if (isAdditive)
                request = Application.LoadLevelAdditiveAsync(levelName);
            else
                request = Application.LoadLevelAsync(levelName);
            // False stops asking for updates, because the scene request now drives completion.
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// IsDone
    /// </summary>
    /// <returns></returns>
    public override bool IsDone()
    {
        //--判断是否有错误内容
        if (request == null && downloadingError != null)
        {
            // An error with no request counts as done, so a coroutine waiting on this operation
            // ends instead of hanging.
            Print.LogError(downloadingError);
            return true;
        }
        // Before Update has started the request, this is false, so the operation keeps waiting.
        return request != null && request.isDone;
    }
}

/// <summary>
/// Adds typed access to loaded assets. Each subclass supports either the single-asset getter or the
/// all-assets getter, and the other one returns null.
/// </summary>
public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
    public abstract T GetAsset<T>() where T : UnityEngine.Object;

    public abstract T[] GetAllAsset<T>() where T : UnityEngine.Object;
}

public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
{
    /// <summary>
    /// Only one of these two fields is set, depending on which constructor ran.
    /// </summary>
    private UnityEngine.Object simulatedObject;
    private UnityEngine.Object[] simulatedObjectArray;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="simulatedObject"></param>
    public AssetBundleLoadAssetOperationSimulation(UnityEngine.Object simulatedObject)
    {
        this.simulatedObject = simulatedObject;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="simulatedObjectArray"></param>
    public AssetBundleLoadAssetOperationSimulation(UnityEngine.Object[] simulatedObjectArray)
    {
        this.simulatedObjectArray = simulatedObjectArray;
    }

    /// <summary>
    /// 加载Asset
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T GetAsset<T>()
    {
        // The as cast gives null when the stored object is not a T.
        return simulatedObject as T;
    }

    /// <summary>
    /// 加载AllAssets
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T[] GetAllAsset<T>()
    {
        // Keeps the objects that are a T, so an Object[] holding textures gives them for
        // T = Texture.
        return simulatedObjectArray == null ? null : simulatedObjectArray.OfType<T>().ToArray();
    }

    /// <summary>
    /// Update
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        // Done from the start, so there is nothing to update.
        return false;
    }

    /// <summary>
    /// IsDone
    /// </summary>
    /// <returns></returns>
    public override bool IsDone()
    {
        return true;
    }
}

/// <summary>
/// Loads one named asset from a bundle. isAsyncWhenLoadAssets picks an AssetBundleRequest over a
/// direct LoadAsset. isAutoSaveAssetsUnloadAB hands the loaded asset to AssetActor.OnSaveAsset, and
/// GetAsset then reads it back from AssetActor.
/// </summary>
public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
{
    protected string assetBundleName;
    protected string assetName;
    protected string downloadingError;
    protected System.Type type;
    protected AssetBundleRequest assetBundleRequest;
    protected bool isAsyncWhenLoadAssets;
    protected bool isAutoSaveAssetsUnloadAB;
    private LoadedAssetBundle loadedAssetBundle;
    /// <summary>
    /// Used only in the synchronous mode, where Update sets it once the bundle was found.
    /// </summary>
    private bool isDone = false;
    /// <summary>
    /// Guards the async auto-save, so the asset is saved once even though IsDone is polled
    /// repeatedly.
    /// </summary>
    private bool isLoadedAssets = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="assetName"></param>
    /// <param name="type"></param>
    public AssetBundleLoadAssetOperationFull(string assetBundleName, string assetName, System.Type type, bool isAsyncWhenLoadAssets, bool isAutoSaveAssetsUnloadAB)
    {
        this.assetBundleName = assetBundleName;
        this.assetName = assetName;
        this.type = type;
        this.isAsyncWhenLoadAssets = isAsyncWhenLoadAssets;
        this.isAutoSaveAssetsUnloadAB = isAutoSaveAssetsUnloadAB;
    }

    /// <summary>
    /// 获取asset
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T GetAsset<T>()
    {
        //--已经保存在AssetActor.Instance.loadedMaps，从内存中读取
        if (isAutoSaveAssetsUnloadAB)
        {
            // In auto-save mode the asset is read from AssetActor's store under the bundle and
            // asset names, not from this operation's own fields.
            return (AssetActor.Instance.GetLoadedAssetByType<T>(assetBundleName, assetName));
        }
        else
        {
            // An async read returns null until the request has finished, and after that whatever
            // the request loaded, cast to T.
            if (isAsyncWhenLoadAssets)
            {
                if (assetBundleRequest != null && assetBundleRequest.isDone)
                    return assetBundleRequest.asset as T;
                else
                    return null;
            }
            else
            {
                if (loadedAssetBundle == null || loadedAssetBundle.assetBundle == null)
                    return null;
                // The synchronous path loads from the bundle again on every GetAsset call. It
                // returns null if the bundle was never found or has been released.
                return loadedAssetBundle.assetBundle.LoadAsset<T>(assetName);
            }
        }
    }

    /// <summary>
    /// 获取所有Assets
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T[] GetAllAsset<T>()
    {
        return null;
    }

    /// <summary>
    /// Update
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        // Once a request exists or the sync load has finished, Update has nothing left to do.
        if (assetBundleRequest != null || isDone)
            return false;

        // If the bundle is missing, this leaves loadedAssetBundle null and may set
        // downloadingError, which IsDone then reports.
        loadedAssetBundle = AssetActor.Instance.GetLoadedAssetBundle(assetBundleName, out downloadingError);
        if (loadedAssetBundle != null)
        {
            if (isAsyncWhenLoadAssets)
            {
                // Starts the async load of the one named asset, filtered by the type given to the
                // constructor.
                assetBundleRequest = loadedAssetBundle.assetBundle.LoadAssetAsync(assetName, type);
            }
            else
            {
                //--保存资源
                if (isAutoSaveAssetsUnloadAB)
                {
                    // The synchronous save loads the asset at once and hands it to AssetActor
                    // under the bundle name.
                    AssetActor.Instance.OnSaveAsset(assetBundleName, loadedAssetBundle.assetBundle.LoadAsset(assetName, type));
                }
                isDone = true;
            }
            // Returns false whether the request was started or the load finished, because only a
            // missing bundle asks for more updates.
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// IsDone
    /// </summary>
    /// <returns></returns>
    public override bool IsDone()
    {
        // In async mode, completion follows the AssetBundleRequest. The local isDone below is
        // separate from the field, which only the sync path sets.
        if (isAsyncWhenLoadAssets)
        {
            //--判断是否有错误内容
            if (assetBundleRequest == null && downloadingError != null)
            {
                Print.LogError(downloadingError + "  " + assetBundleName + "  " + assetName);
                return true;
            }
            // Example: while the bundle is still loading, both the request and the error are null,
            // so this is false and the coroutine keeps yielding.
            bool isDone = assetBundleRequest != null && assetBundleRequest.isDone;
            if (isDone && !isLoadedAssets)
            {
                //--自动保存资源，应对重用资源
                if (isAutoSaveAssetsUnloadAB)
                {
                    // If the bundle has gone by the time the request finishes, the operation
                    // reports done without saving anything.
                    if (loadedAssetBundle == null || loadedAssetBundle.assetBundle == null)
                        return true;
                    // The asset is loaded again synchronously for saving after the async request
                    // ends, and the flag below keeps this to one time.
                    AssetActor.Instance.OnSaveAsset(assetBundleName, loadedAssetBundle.assetBundle.LoadAsset(assetName, type));
                    isLoadedAssets = true;
                }
            }
            return isDone;
        }
        else
        {
            //--判断是否有错误内容
            if (!isDone && downloadingError != null)
            {
                // A missing bundle ends the sync wait with an error log. GetAsset afterwards
                // returns null, or in auto-save mode whatever AssetActor holds.
                Print.LogError(downloadingError + "  " + assetBundleName + "  " + assetName);
                return true;
            }
            return isDone;
        }
    }
}

/// <summary>
/// The all-assets counterpart of AssetBundleLoadAssetOperationFull. It loads every asset of the
/// given type in one bundle and saves them through OnSaveAllAssets.
/// </summary>
public class AssetBundleLoadAllAssetsOperationFull : AssetBundleLoadAssetOperation
{
    protected string assetBundleName;
    protected string downloadingError;
    protected System.Type type;
    protected AssetBundleRequest assetBundleRequest;
    protected bool isAsyncWhenLoadAssets;
    protected bool isAutoSaveAssetsUnloadAB;
    private LoadedAssetBundle loadedAssetBundle;
    private bool isDone = false;
    private bool isLoadedAssets = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="type"></param>
    /// <param name="isAsyncWhenLoadAssets"></param>
    public AssetBundleLoadAllAssetsOperationFull(string assetBundleName, System.Type type, bool isAsyncWhenLoadAssets, bool isAutoSaveAssetsUnloadAB)
    {
        this.assetBundleName = assetBundleName;
        this.type = type;
        this.isAsyncWhenLoadAssets = isAsyncWhenLoadAssets;
        this.isAutoSaveAssetsUnloadAB = isAutoSaveAssetsUnloadAB;
    }

    /// <summary>
    /// 获取asset
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T GetAsset<T>()
    {
        // Single-asset access is not offered here, so this always gives null.
        return (T)(System.Object)null;
    }

    /// <summary>
    /// 获取所有Assets
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public override T[] GetAllAsset<T>()
    {
        //--已经保存在AssetActor.Instance.loadedMaps，从内存中读取
        if (isAutoSaveAssetsUnloadAB)
        {
            // In auto-save mode, the stored assets come from AssetActor by bundle name and T.
            return AssetActor.Instance.GetLoadedAllAssetsByType<T>(assetBundleName);
        }
        else
        {
            if (isAsyncWhenLoadAssets)
            {
                // The finished request may hold mixed objects. OfType keeps only those that are a
                // T, so a bundle of textures and materials gives just the textures for T =
                // Texture.
                if (assetBundleRequest != null && assetBundleRequest.isDone)
                    return assetBundleRequest.allAssets.OfType<T>().ToArray();
                else
                    return null;
            }
            else
            {
                if (loadedAssetBundle == null || loadedAssetBundle.assetBundle == null)
                    return null;
                // Loads the bundle's assets again on each call rather than caching them here.
                return loadedAssetBundle.assetBundle.LoadAllAssets<T>();
            }
        }
    }

    /// <summary>
    /// Update
    /// </summary>
    /// <returns></returns>
    public override bool Update()
    {
        if (assetBundleRequest != null || isDone)
            return false;

        loadedAssetBundle = AssetActor.Instance.GetLoadedAssetBundle(assetBundleName, out downloadingError);
        if (loadedAssetBundle != null)
        {
            if (isAsyncWhenLoadAssets)
            {
                // The request loads all assets of the constructor's type from the bundle.
                assetBundleRequest = loadedAssetBundle.assetBundle.LoadAllAssetsAsync(type);
            }
            else
            {
                //--保存资源
                if (isAutoSaveAssetsUnloadAB)
                {
                    // The sync save passes the type along, so AssetActor can store the array under
                    // it.
                    AssetActor.Instance.OnSaveAllAssets(assetBundleName, loadedAssetBundle.assetBundle.LoadAllAssets(type), type);
                }
                isDone = true;
            }
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// IsDone
    /// </summary>
    /// <returns></returns>
    public override bool IsDone()
    {
        if (isAsyncWhenLoadAssets)
        {
            //--判断是否有错误内容
            if (assetBundleRequest == null && downloadingError != null)
            {
                Print.LogError(downloadingError + "  " + assetBundleName);
                return true;
            }
            bool isDone = assetBundleRequest != null && assetBundleRequest.isDone;
            if (isDone && !isLoadedAssets)
            {
                //--自动保存资源，应对重用资源
                if (isAutoSaveAssetsUnloadAB)
                {
                    if (loadedAssetBundle == null || loadedAssetBundle.assetBundle == null)
                        return true;
                    // As in the single-asset operation, the assets are loaded a second time
                    // synchronously for saving, and only once.
                    AssetActor.Instance.OnSaveAllAssets(assetBundleName, loadedAssetBundle.assetBundle.LoadAllAssets(type), type);
                    isLoadedAssets = true;
                }
            }
            return isDone;
        }
        else
        {
            //--判断是否有错误内容
            if (!isDone && downloadingError != null)
            {
                Print.LogError(downloadingError + "  " + assetBundleName);
                return true;
            }
            return isDone;
        }
    }
}

/// <summary>
/// Loads the AssetBundleManifest asset: always async and never auto-saved, per the base constructor
/// arguments.
/// </summary>
public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
{
    public AssetBundleLoadManifestOperation(string assetBundleName, string assetName, System.Type type)
        : base(assetBundleName, assetName, type,true,false)
    {

    }

    public override bool Update()
    {
        // The base step starts the request once the bundle is present. Its return value is ignored
        // because completion is checked directly below.
        base.Update();

        // Unlike the base, this returns true while the request is still running, not only while
        // the bundle is missing.
        if (assetBundleRequest != null && assetBundleRequest.isDone)
        {
            // Publishes the manifest on AssetActor as soon as the request is done. Later Updates
            // assign the same asset again.
            AssetActor.Instance.assetBundleManifest = GetAsset<AssetBundleManifest>();
            return false;
        }
        else
            return true;
    }
}



//------------资源AB包缓存----------//

public class LoadedAssetBundle
{
    /// <summary>
    /// The loaded bundle paired with a count of how many users hold it.
    /// </summary>
    public AssetBundle assetBundle;
    public int referencedCount;

    public LoadedAssetBundle(AssetBundle assetBundle, int referencedCount)
    {
        this.assetBundle = assetBundle;
        this.referencedCount = referencedCount;
    }
}

/// <summary>
/// An in-flight WWW download with its own reference count.
/// </summary>
public class DownloadingWWW
{
    public WWW www;
    public int referencedCount;
    public bool isSaveAssetBundle;

    /// <summary>
    /// isSaveAssetBundle is true unless the caller passes false.
    /// </summary>
    public DownloadingWWW(WWW www, int referencedCount, bool isSaveAssetBundle = true)
    {
        this.www = www;
        this.referencedCount = referencedCount;
        this.isSaveAssetBundle = isSaveAssetBundle;
    }
}
