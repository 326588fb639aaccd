/*
 * Abstract panel that prepares and starts an asynchronous scene load. Initialize empties the
 * resource caches and assigns LoadLevel to LoadLevelAsync. LoadLevel either loads a scene by build
 * index or looks up a scene name from scene data. For a named scene it tries the persistent
 * bundle, then the streaming bundle, then a built-in scene. Each path stores its AsyncOperation in
 * operation with activation held back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity场景加载器
/// </summary>
public abstract class UnitySceneLoader : BasePanel
{
    protected AsyncOperation operation;

    protected int loadIndex;
    protected const int loadCount = 2;

    /// <summary>
    /// Assigned only in Initialize, so it stays null until base Initialize has run.
    /// </summary>
    protected Action LoadLevelAsync;

    protected bool loadFlag = true;

    protected override void Initialize()
    {
        base.Initialize();
        LoadLevelAsync = LoadLevel;

        // Empties each resource cache before the next scene loads, so Resources.UnloadUnusedAssets
        // below can free the assets they referenced.
        RText.UnloadAll();
        RAudio.UnloadAll();
        RPrefab.UnloadAll();
        RTexture.UnloadAll();
        RMaterial.UnloadAll();

        Resources.UnloadUnusedAssets();
    }

    void LoadLevel()
    {
        if (UnitySceneManager.NextScene == UnitySceneType.Scene)
        {
            scene_dataData sceneData = ExcelData.Instance.Getscene_dataData(MapInfo.ResMapID);
            // An id of 0 is treated as no matching row, and loading stops with only a logged
            // error.
            if (sceneData.id == 0)
            {
                Print.LogError("未找到该场景：ResMapID = " + MapInfo.ResMapID);
                return;
            }
            StartCoroutine(LoadSceneByName(sceneData.scene_name));
        }
        else
        {
            // For every value other than Scene, the hash code of NextScene is used as the build
            // index.
            int index = UnitySceneManager.NextScene.GetHashCode();
            StartCoroutine(LoadSceneByIndex(index));
        }
    }

    IEnumerator LoadSceneByIndex(int sceneIndex)
    {
        operation = SceneManager.LoadSceneAsync(sceneIndex);
        // With activation held, the scene stays inactive and this yield does not finish until
        // allowSceneActivation is set true.
        operation.allowSceneActivation = false;
        yield return operation;
    }

    IEnumerator LoadSceneByName(string sceneName)
    {
        yield return StartCoroutine(LoadSceneByPersistent(sceneName));
    }

    IEnumerator LoadSceneByPersistent(string sceneName)
    {
        // Waits for the cache system before requesting the bundle.
        while (!Caching.ready)
        {
            yield return null;
        }

        // For example, a sceneName of forest gives map/forest/forest followed by the bundle
        // suffix.
        string bundleName = "map/" + sceneName + "/" + sceneName + FileHelper.kAssetBundleSuffix;
        string url = PathHelper.CombineURL(RootType.Persistent, bundleName);

        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {
                // Loading the bundle makes its scene available to LoadSceneAsync by name.
                www.assetBundle.LoadAsset(sceneName);

                operation = SceneManager.LoadSceneAsync(sceneName);
                operation.allowSceneActivation = false;
                yield return operation;

                // Runs only after activation, because a held operation does not complete; false
                // keeps the loaded objects alive.
                www.assetBundle.Unload(false);
            }
            else
            {
                // On a download error, retries from the streaming root.
                yield return StartCoroutine(LoadSceneByStreaming(sceneName));
            }
        }
    }

    IEnumerator LoadSceneByStreaming(string sceneName)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        string bundleName = "map/" + sceneName + "/" + sceneName + FileHelper.kAssetBundleSuffix;
        string url = PathHelper.CombineURL(RootType.Streaming, bundleName);

        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {
                www.assetBundle.LoadAsset(sceneName);

                operation = SceneManager.LoadSceneAsync(sceneName);
                operation.allowSceneActivation = false;
                yield return operation;

                www.assetBundle.Unload(false);

            }
            else
            {
                // Final fallback loads the scene by name from the build settings.
                operation = SceneManager.LoadSceneAsync(sceneName);
                operation.allowSceneActivation = false;
                yield return operation;
            }
        }
    }
}
