using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The asset loaders' own paths that run without asset bundles: AssetManager's cache and
/// AssetBundleRef's Resources fallback.
/// </summary>
public class AssetTests
{
    private static void Pump(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            IEnumerator inner = routine.Current as IEnumerator;
            if (inner != null)
                Pump(inner);
        }
    }

    [Fact]
    public void CacheAnswersOnlyWhatItHolds()
    {
        AssetActor actor = new GameObject("AssetTests").AddComponent<AssetActor>();
        try
        {
            actor.nameData = new AssetBundleNameData();
            actor.nameData.dataList.Add(new AssetBundleNameSinlgeData { namePath = "icon", isFolderOrFile = true, loadType = AssetBundleLoadType.AutoSaveABDestroyAB });
            actor.nameData.dataList.Add(new AssetBundleNameSinlgeData { namePath = "ui", isFolderOrFile = true, loadType = AssetBundleLoadType.SaveABAutoSaveAssets });
            Texture2D a = new Texture2D { name = "a" };
            actor.OnSaveAsset("icon/a", a);
            actor.OnSaveAsset("ui/a", a);

            // The cached texture answers a name of another case; a sprite of that name is loaded,
            // not handed back at once as nothing.
            Assert.Same(a, actor.LoadAsset<Texture>("icon/a", "A"));
            Assert.False(actor.LoadAssetAsync<Sprite>("icon/a", "a", true, true).IsDone());
            // One cached asset is not the whole bundle (there is none to load the rest from).
            Assert.Null(actor.LoadAllAsset<Texture>("icon/a"));
            Assert.Null(actor.LoadAllAsset<Texture>("ui/a"));
            Assert.Null(actor.LoadAllAssetAsync<Texture>("icon/a", true, true).GetAllAsset<Texture>());

            // A whole bundle cached as objects answers each type from the cache.
            actor.OnSaveAllAssets("icon/b", new Object[] { new Texture2D { name = "b1" }, new Sprite { name = "b2" } }, typeof(Object));
            Assert.Equal(new[] { "b1" }, actor.LoadAllAsset<Texture>("icon/b").Select(t => t.name));
            Assert.Equal(new[] { "b2" }, actor.LoadAllAssetAsync<Object>("icon/b", true, true).GetAllAsset<Sprite>().Select(s => s.name));
        }
        finally
        {
            Object.DestroyImmediate(actor.gameObject);
        }
    }

    [Fact]
    public void TypedLoadAllAsyncHandsBackAnArray()
    {
        Session session = TestGame.Session;
        string bundle = Path.Combine(Application.persistentDataPath, "asset-tests");
        File.WriteAllText(bundle, "");
        try
        {
            // From Resources when there is no bundle, and from the bundle, as the sync load does.
            foreach (string name in new[] { "ui/asset-tests", "asset-tests" })
            {
                Sprite[] sprites = null;
                Pump(AssetBundleRef.LoadAllAssetsAsync<Sprite>(name, s => sprites = s));
                Assert.NotNull(sprites);
                Assert.Equal(AssetBundleRef.LoadAllAssets<Sprite>(name).Length, sprites.Length);
            }
        }
        finally
        {
            File.Delete(bundle);
        }
    }
}
