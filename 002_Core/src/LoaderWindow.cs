/*
 * Creates the loader window lazily from a prefab and parents it under the GameController object;
 * on Start it opens the LoaderPanel. Clear deletes the window and empties the field, so the next
 * Instance call builds a fresh one.
 */
using UnityEngine;


public class LoaderWindow : BaseWindow
{
    private static LoaderWindow instance = null;

    public static LoaderWindow Instance()
    {
        if (null == instance)
        {
           GameController game = SingletonMono<GameController>.Instance();
           instance = RPrefab.Generate<LoaderWindow>(ResourcePath.kPrefabUIPath, "LoaderWindow");
           instance.name = "LoaderWindow";
           instance.transform.SetParent(game.transform);
        }
        return instance;
    }

    //--当Window关闭时，对Window的Clear
    public static void Clear()
    {
		if (null != instance)
        {
            RPrefab.Delete(instance.gameObject);
            // Emptying the field after deletion is what lets Instance generate a new window later
            // instead of returning the destroyed one.
            instance = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (Uninitialized)
        {
            Initialize();
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        _OpenPanel(ResourcePath.kUILoaderPath, "LoaderPanel");
    }

}
