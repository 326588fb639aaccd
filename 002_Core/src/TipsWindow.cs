/*
 * A window hosting the three prompt panels: box, bar and pop. Instance creates it from the
 * TipsWindow prefab under the GameController object the first time it is needed. Awake also
 * registers any existing copy. Initialize registers and loads the three panels, makes the pop
 * panel the root and current panel, and publishes the window's root parent as
 * PanelFactory.kTipsRoot. Closing the window hides every loaded panel. Destroying it clears the
 * instance and that root.
 */
using UnityEngine;

/// <summary>
/// 提示窗口
/// </summary>
public class TipsWindow : BaseWindow
{
    private static TipsWindow instance = null;

    public TipsWindow()
        : base()
    { }

    public static TipsWindow Instance()
    {
        if (instance == null)
        {
            // The GameController singleton is fetched first, because the new window is parented to
            // its transform.
            GameController game = SingletonMono<GameController>.Instance();

            instance = RPrefab.Generate<TipsWindow>(ResourcePath.kPrefabUIPath, "TipsWindow");
            instance.name = "TipsWindow";
            instance.transform.SetParent(game.transform);
        }
        return instance;
    }

    public static void Clear()
    {
        if (instance != null)
        {
            RPrefab.Delete(instance.gameObject);
            instance = null;
        }
    }

    /// <summary>
    /// Both return null while no window exists, rather than creating one.
    /// </summary>
    public static Canvas TipsCanvas { get { return instance == null ? null : instance.rootCanvas; } }
    public static RectTransform TipsParent { get { return instance == null ? null : instance.rootParent; } }

    #region 回调函数
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (Uninitialized) Initialize();
    }

    private void OnDestroy()
    {
        instance = null;
        PanelFactory.kTipsRoot = null;
    }
    #endregion


    #region 函数
    protected override void Initialize()
    {
        base.Initialize();
        AppendPath(ResourcePath.kUIPromptPath, "PromptBoxPanel");
        AppendPath(ResourcePath.kUIPromptPath, "PromptBarPanel");
            AppendPath(ResourcePath.kUIPromptPath, "PromptPopPanel");

            LoadPanel("PromptBoxPanel");
            LoadPanel("PromptBarPanel");
            rootPanel = LoadPanel("PromptPopPanel");
        
        // The pop panel is the last one loaded and becomes both root and current panel. The box
        // and bar panels stay loaded alongside it.
        currentPanel = rootPanel;

        PanelFactory.kTipsRoot = TipsParent;
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Close()
    {
        base.Close();

        // Calls Hide on each loaded panel, so each panel also empties its own queue of pending
        // prompts.
        foreach (var item in panels)
        {
            if (item.Value != null)
            {
                item.Value.Hide();
            }
        }
    }
    #endregion
}
