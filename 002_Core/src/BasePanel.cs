/*
 * Base for UI panels owned by a BaseWindow: showing, hiding, going back and closing all come down
 * to toggling the panel's GameObject, and SetParent fits the panel into a new parent.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BasePanel : BaseObject
{
    protected bool autoDestroy = true;
    public bool AutoDestroy { get { return autoDestroy; } }

    protected bool autoDisplay = false;

    public bool AutoDisplay { get { return autoDisplay; } }
    
	protected BaseWindow rootWindow;

	public BaseWindow RootWindow
    {
		get{ return rootWindow; }
        set { rootWindow = value; }
    }

    public virtual bool AutoPushStack
    {
        get { return true; }
    }

	public virtual void Show()
	{
        SetVisible(true);
	}

    public virtual void Show(BasePanel _panel)
    {
        SetVisible(true);
    }

    public virtual void Hide()
    {
        SetVisible(false);
    }

    /// <summary>
    /// 返回上一个界面
    /// </summary>
    public virtual void OnBack()
    {
        SetVisible(false);
    }

    /// <summary>
    /// 关闭当前界面
    /// </summary>
    public virtual void OnClose()
    {
        // The no-argument close forwards true as prevHide; the base overload ignores the flag.
        OnClose(true);
    }

    public virtual void OnClose(bool prevHide)
    {
        SetVisible(false);
    }

    //打开选项卡
    public virtual void ShowTab(bool isLevelUp) { }

    public void SetParent(Transform parent)
	{
		this.transform.SetParent(parent, false);
        // The cast yields null when the panel has no RectTransform, and the next line then throws;
        // zero sizeDelta and anchoredPosition make the rect match its anchor area exactly.
        RectTransform rt = this.transform as RectTransform;
		rt.sizeDelta = Vector2.zero;
		rt.anchoredPosition = Vector2.zero;
		rt.localScale = Vector3.one;
	}
	
	public override void SetVisible( bool _visible )
	{
        base.SetVisible(_visible);
	}

    public virtual void OnDestroy()
    {
        rootWindow = null;
    }

    protected override void Initialize()
    {
        base.Initialize();
    }
        
    public object m_HistoryParam;
}
