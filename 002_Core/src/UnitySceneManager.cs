using UnityEngine.SceneManagement;

/// <summary>
/// Moves to a scene of the scene_data table through the loader scene, and keeps the map it left.
/// </summary>
public class UnitySceneManager
{
    /// <summary>
    /// What the loader scene loads next.
    /// </summary>
    public static UnitySceneType NextScene;

    public static void SetSceneData(int sceneId)
    {
        scene_dataData data = ExcelData.Instance.Getscene_dataData(sceneId);
        MapInfo.LastMapID = MapInfo.ResMapID;
        MapInfo.ResMapID = sceneId;
        MapInfo.accompanyType = (ACCOMPANY_TYPE)data.accompany_type;
        NextScene = UnitySceneType.Scene;
        SceneBehaviour.LoadMap(true);
        // Build index 1 is the loader scene; its LoaderPanel loads the row's scene_name.
        SceneManager.LoadScene(1);
    }

    public static void LoadCompleted()
    {
        SceneBehaviour.LoadMap(false);
    }
}
