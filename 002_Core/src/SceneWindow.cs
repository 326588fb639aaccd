/*
 * Holds the single scene UI window. Instance creates it from its prefab under the GameController
 * on first use, Clear deletes it, and the static properties return its canvas and root parent, or
 * null when no window exists. Initialize registers the panel prefabs, opens MainPanel as both root
 * and current panel, renders the canvas through the window's own camera, and publishes the root
 * parent to PanelFactory.
 */
using UnityEngine;

public class SceneWindow : BaseWindow
{
	private static SceneWindow instance = null;

	public static SceneWindow Instance()
	{
		if (instance == null)
		{
			GameController gameController = SingletonMono<GameController>.Instance();
			instance = RPrefab.Generate<SceneWindow>(ResourcePath.kPrefabUIPath, "SceneWindow");
			instance.name = "SceneWindow";
			instance.transform.SetParent(gameController.transform);
		}
		return instance;
	}
	
	public static void Clear()
	{
		if(instance != null)
		{
			RPrefab.Delete(instance.gameObject);
			instance = null;
		}
	}

    public static Canvas SceneCanvas
    {
        get
        {
            return instance != null ? instance.rootCanvas : null;
        }
    }

    public static RectTransform SceneParent
    {
        get
        {
            return instance != null ? instance.rootParent : null;
        }
    }

    void Awake()
    {
        // Setting the instance here also covers a window created outside Instance.
        instance = this;
    }

    void Start()
    {
        if (Uninitialized)
            Initialize();
    }

    void OnDestroy()
    {
        instance = null;
        // Clears the root published to PanelFactory so it no longer points at this window's
        // parent.
        PanelFactory.kSceneRoot = null;
    }
    protected override void Initialize()
    {
        base.Initialize();
        // The panel paths must be registered before MainPanel can be opened by name.
        ReigsterPanels();
        rootPanel = OpenPanel("MainPanel");
        currentPanel = rootPanel;
        Canvas canvas = transform.FindChild("Canvas").GetComponent<Canvas>();
        canvas.worldCamera = transform.FindChild("Camera").GetComponent<Camera>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        PanelFactory.kSceneRoot = SceneParent;

    }

    public void ReigsterPanels()
    {
        AppendPath(ResourcePath.kPrefabUIPath, "MainPanel");
        AppendPath(ResourcePath.kPrefabUIPath, "ModePanel");
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void OpenPanel(BasePanel panel)
    {
        base.OpenPanel(panel);
    }
    protected override void OpenPanel(BasePanel panel, BasePanel prevPanel, bool prevHide)
    {
        base.OpenPanel(panel, prevPanel, prevHide);
    }
}
