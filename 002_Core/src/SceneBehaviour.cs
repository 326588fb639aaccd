/// <summary>
/// 场景相关行为，进入指定场景和退出场景时调用
/// </summary>
public class SceneBehaviour
{
    private static bool isLoading = false;
    public static bool IsLoading
    {
        get
        {
            return isLoading;
        }
    }
    public static void OnSceneLoaded()
    {
        RayCheck.Clear();
    }
    /// <summary>
    /// Called with true when a map load starts and false when it ends, and the flag is what
    /// IsLoading reports. On start it clears skill effects, stops the player, closes the scene and
    /// tips windows and stops all sound effects; on end, the player reset, window reopening and
    /// ray-check clear run only when the next scene is of the Scene type.
    /// </summary>
    public static void LoadMap(bool begin)
    {
        isLoading = begin;

        if (begin)
        {
            SkillEffectPlayController.Clear();

            if (PlayerDict.player != null)
            {
                PlayerDict.player.StopMove();
            }
            SceneWindow.Instance().Close();
            TipsWindow.Instance().Close();
            AudioManager.Instance().StopEffectAll();
        }
        else
        {
            if (UnitySceneManager.NextScene == UnitySceneType.Scene)
            {
                BaseManager<PlayerManager>.Instance().ResetPlayer();
                SceneWindow.Instance().Open();
                TipsWindow.Instance().Open();
                OnSceneLoaded();
            }

        }
    }
}
