/*
 * Persistent controller that boots the app and reacts to scene loads. On Start, if no instance is
 * registered yet, Init sets up logging, frame rate and window mode and loads the role data for the
 * device's user id. It then creates windows and managers, starts asset dependency loading and
 * table setup, schedules autosaves and loads scene 2. Each load goes through InitLevel, which for
 * game scenes initialises the player and opens the UI for the accompany mode. Update maps the
 * Escape key to the current panel's OnBack.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : SingletonMono<GameController>
{
    private GameState state;

    /// <summary>
    /// Escape state of the previous frame, used to act only on the press.
    /// </summary>
    private bool escapeHeld;

    public GameController()
    {
    }

    public bool IsLauncher
    {
        get
        {
            return state == GameState.Launcher;
        }
    }

    public bool IsScene
    {
        get
        {
            return state == GameState.Scene;
        }
    }

    private void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    private void Start()
    {
        if (instance == null)
        {
            Init();
        }
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held, so only the frame it goes down counts:
        // one press fires OnBack once.
        bool escape = Input.GetKey(KeyCode.Escape);
        if (escape && !escapeHeld)
        {
            BasePanel basePanel = SceneWindow.Instance().CurrentPanel;
            // The main panel and inactive panels ignore Escape.
            if (basePanel != null && !string.Equals(basePanel.name, "MainPanel") && basePanel.gameObject.activeInHierarchy)
            {
                basePanel.OnBack();
            }
        }
        escapeHeld = escape;
    }

    private void OnLevelWasLoaded(int level)
    {
        InitLevel(level);
    }

    /// <summary>
    /// Index 0 does nothing, 1 creates the loader controller, and any other index is treated as a
    /// game scene.
    /// </summary>
    public void InitLevel(int level)
    {
        switch (level)
        {
            case 0:
                return;
            case 1:
                LoaderController.Instance();
                return;
            default:
                GameSceneController.Instance();
                SceneLoadCompleted();
                SetUIMode();
                return;
        }
    }

    private void SceneLoadCompleted()
    {
        BaseManager<PlayerManager>.Instance().InitPlayer();
        UnitySceneManager.LoadCompleted();
    }

    /// <summary>
    /// Normal mode opens MainPanel with its voice view and tells Android accompany mode is off.
    /// Sleep opens ModePanel, and other modes open nothing here.
    /// </summary>
    private void SetUIMode()
    {
        if (MapInfo.accompanyType == ACCOMPANY_TYPE.Normal)
        {
            SceneWindow.Instance().OpenPanel("MainPanel");
            SingletonPanel<MainPanel>.Instance().SetVoiceView(true);
            Singleton<UnityCallAndroid>.GetInstance().PushAccompanyStateToAndroid(false);
            return;
        }
        if (MapInfo.accompanyType == ACCOMPANY_TYPE.Sleep)
        {
            SceneWindow.Instance().OpenPanel("ModePanel");
        }
    }

    private void OnApplicationFocus(bool bFocus)
    {
    }

    private void OnApplicationPause(bool bPause)
    {
        BaseManager<LifeManager>.Instance().OnPause(bPause);
    }

    public override void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Resets state to Launcher and drops the singleton reference.
    /// </summary>
    private void OnDestroy()
    {
        Clear();
        if (instance != null)
        {
            instance = null;
        }
    }

    public void Quit()
    {
        if (instance == null)
            return;
        RPrefab.Delete(gameObject);
        instance = null;
    }

    protected override void Init()
    {
        base.Init();
        Print.logToggle = false;
        Logger.logToggle = false;
        Screen.fullScreen = false;
        Application.targetFrameRate = 27;
        // The role data is loaded for the user id before any manager is created.
        CharacterConfig.CharacterId = Unity3dHelper.GetUserId();
        RolePrefs.LoadRoleData(CharacterConfig.CharacterId);
        TipsWindow.Instance();
        SceneWindow.Instance();
        InitManager();
        StartCoroutine(AssetBundleRef.InitDependenciesAysnc());
        ExcelData.Instance.InitContainer();
        // WriteDataToDisk autosaves first after 60 s, then every 45 s.
        InvokeRepeating("WriteDataToDisk", 60f, 45f);
        MapInfo.ResMapID = 1;
        // Loading scene 2 lands in the default branch of InitLevel.
        SceneManager.LoadScene(2);
    }

    private void InitManager()
    {
        RPrefab.Generate<AndroidCallUnity>(ResourcePath.Fullname(ResourcePath.kPrefab, "AndroidCallUnity"), transform);
        RPrefab.Generate(ResourcePath.Fullname(ResourcePath.kPrefab, "AudioManager"), transform);
        BaseManager<AndroidMessageManger>.Instance();
        BaseManager<LevelOpenManger>.Instance();
        BaseManager<DailyManager>.Instance();
        BaseManager<TaskManager>.Instance();
        BaseManager<AchievementManager>.Instance();
        BaseManager<GuideManager>.Instance();
        BaseManager<MoodManager>.Instance();
        BaseManager<ClothingManager>.Instance();
        BaseManager<LifeManager>.Instance();
        BaseManager<CartoonManager>.Instance();
        BaseManager<MemoryCleanManager>.Instance();
        BaseManager<VoiceAssistantManager>.Instance();
        BaseManager<ChargingManager>.Instance();
        BaseManager<HomePageDisplayManager>.Instance();
        BaseManager<VolumePlusOrMinus>.Instance();
        // Effect volume is set fully on or fully off from the music state.
        if (Unity3dHelper.GetMusicState())
        {
            AudioManager.Instance().EffectVolum = 1f;
            return;
        }
        AudioManager.Instance().EffectVolum = 0f;
    }

    public override void Reset()
    {
    }

    public override void Clear()
    {
        state = GameState.Launcher;
    }

    public void SetState(GameState _state)
    {
        state = _state;
    }

    private void WriteDataToDisk()
    {
        RolePrefs.AutoSaveData();
    }
}
