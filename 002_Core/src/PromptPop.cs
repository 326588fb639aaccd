/*
 * Shows short pop-up notices in four fixed slots, two at the top and two at the bottom.
 * PromptPopPanel keeps pending pops in pushPrompts, ordered by message type value, and passes them
 * one at a time through the pushMessage queue. Update opens a pop only when none is current.
 * Opening puts it into a PromptPopItem, which counts down its own show time. When the time runs
 * out or the item is clicked, the item calls the panel's Onclick. Onclick hides the item, forwards
 * clicked non-Player messages to the Android message manager and clears currentPop, so the next
 * pop can open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The two members have values 1 and 4. Open switches on exact values, so a combined value matches
/// neither case and shows nothing.
/// </summary>
[Flags]
public enum PromptPopAlign
{
    TopCenter = 1 << 0,         //顶部
    BottomCenter = 1 << 2      //底部
}



/// <summary>
/// 提示横条
/// </summary>
public class PromptPop : Prompt
{
    public PromptPopAlign align;
    /// <summary>
    /// Seconds the pop stays up before its item times out. It is copied into the item by
    /// SetShowTime when the pop opens.
    /// </summary>
    public  float ShowTime = 4;

    public PromptPop()
        : base()
    { }

    /// <summary>
    /// 传递消息构造函数
    /// </summary>
    /// <param name="_info"></param>
    public PromptPop(MessageInfo _info)
        : base(_info)
    {
    }

    /// <summary>
    /// 传递消息构造函数
    /// </summary>
    /// <param name="_info"></param>
    public PromptPop(MessageInfo _info,float _time)
        : base(_info)
    {
        // This overload also fixes the alignment to TopCenter. Other constructors leave align at
        // its default value of 0, which Open matches to neither slot row.
        ShowTime = _time;
        align = PromptPopAlign.TopCenter;
    }

    /// <summary>
    /// 传递消息构造函数
    /// </summary>
    /// <param name="_info"></param>
    public PromptPop(MessageInfo _info, Color _textColor)
        : base(_info, _textColor)
    {        
    }

    /// <summary>
    /// 字符串构造函数
    /// </summary>
    /// <param name="_text"></param>
    public PromptPop(string _text)
        : base(_text)
    {
    }

    /// <summary>
    /// 字符串 颜色构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    public PromptPop(string _text, Color _textColor)
        : base(_text, _textColor)
    {
    }

    /// <summary>
    /// 字符串构造函数
    /// </summary>
    /// <param name="_text"></param>
    public PromptPop(PushMessageType _type, string _text)
        : base(_type, _text)
    {
    }

    /// <summary>
    /// 字符串 颜色构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    public PromptPop(PushMessageType _type, string _text, Color _textColor)
        : base(_type, _text, _textColor)
    {
    }

    /// <summary>
    /// 字符串 颜色 对齐方式 构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    /// <param name="_align"></param>
    public PromptPop(string _text, Color _textColor, PromptPopAlign _align)
        : base(_text, _textColor)
    {
        this.align = _align;
    }

    /// <summary>
    /// 字符串 颜色 对齐方式 构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    /// <param name="_align"></param>
    public PromptPop(PushMessageType _type, string _text, Color _textColor, PromptPopAlign _align)
        : base(_type, _text, _textColor)
    {
        this.align = _align;
    }

    public PromptPop(PushMessageType _type, string _title, string _text, Color _textColor, PromptPopAlign _align)
        : base(_type, _title, _text, _textColor)
    {
        this.align = _align;
    }

    public PromptPop(PushMessageType _type, string _title, string _text, string _target, Color _textColor, PromptPopAlign _align)
        : base(_type, _title, _text, _target, _textColor)
    {
        this.align = _align;
    }
}

/// <summary>
/// 一条提示
/// </summary>
public class PromptPopItem : MonoBehaviour
{
    /// <summary>
    /// The item's title label. It gets the first characters of the combined text, and the rest goes
    /// to content.
    /// </summary>
    private Text title;
    public Text content;
    private Image background;
    private Image icon;
    private Button mButton;
    /// <summary>
    /// Called with true on a click and with false when the show time runs out. The panel sets it to
    /// its Onclick.
    /// </summary>
    public Action<bool> mAction;

    private RectTransform mTransform;
    private float ElapsedTime;
    //初始化窗口大小
    private Vector2 defaultSize = new Vector2(360, 140);
    /// <summary>
    /// Number of leading characters of the combined title and content that go into the title label.
    /// </summary>
    private int defaulTitleFonzCount = 9;
    /// <summary>
    /// Characters counted as one row of content when working out how tall the item must be.
    /// </summary>
    private int defaulFonzCount = 13;
    private int defaulRow = 1;

    private float ShowTimer = 4f;
    /// <summary>
    /// Serves both as the click gate and as the flag that keeps the show timer running in Update.
    /// </summary>
    private bool CanClick = true;

    /// <summary>
    /// Must run before any other member, because it resolves the child labels, icon, background and
    /// button by path. It ends by hiding the item, which also clears both labels.
    /// </summary>
    public void Init()
    {
        mTransform = transform as RectTransform;        
        title = transform.Find("InfoPanel/Title").GetComponent<Text>();
        content = transform.Find("InfoPanel/content").GetComponent<Text>();

        icon = transform.Find("InfoPanel/icon").GetComponent<Image>();
        background = transform.GetComponent<Image>();

        mButton = transform.GetComponent<Button>();
        mButton.onClick.AddListener(mOnClick);
        SetVisable(false);     
        
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void mOnClick()
    {
        if (null != mAction)
        {
            mAction(true);
        }
        
    }


    /// <summary>
    /// 显示隐藏按钮
    /// </summary>
    /// <param name="_active"></param>
    public void SetVisable(bool _active)
    {
        // Showing restarts the timer in Update, and hiding stops it. Hiding also empties the
        // texts.
        CanClick = _active;
        if (!_active)
        {
            title.text = string.Empty;
            content.text = string.Empty;
        }
        gameObject.SetActive(_active);        
    }

    /// <summary>
    /// 设置显示时间
    /// </summary>
    /// <param name="_time"></param>
    public void SetShowTime(float _time)
    {
        ShowTimer = _time;
    }

    /// <summary>
    /// 动态设置文本,用于字符自动分行，以及自动增加窗口大小
    /// </summary>
    /// <param name="_content"></param>
    public void SetContent(string _title,string _content)
    {
        // Restarts the timer, so content set on a visible item gets its full show time again.
        CanClick = true;
        ElapsedTime = 0;
        string titleStr=string.Empty;
        string contentStr=string.Empty;
        string allContent =string.Empty;
        // Without a RectTransform nothing is split and both labels are set to empty strings.
        if (mTransform!=null)
        {	     
			if(!string.IsNullOrEmpty(_title))
			{
				allContent = _title + ":" + _content;
			}
			else
			{
				allContent = _content;
			}


            // Splits at 9 characters. For example, an empty title with a 30-character content
            // gives a 9-character title and a 21-character content.
            if (allContent.Length > defaulTitleFonzCount)
            {
                titleStr = allContent.Substring(0, defaulTitleFonzCount);
                contentStr = allContent.Substring(defaulTitleFonzCount);
            }
            else
            {
                titleStr = allContent;
            }

            // Rows are content length divided by 13, rounded up once there is at least one full
            // row. For 21 characters: 21/13 = 1 with remainder 8, so 2 rows.
            int contentRow = contentStr.Length / defaulFonzCount;
            int contentRemainder = contentStr.Length % defaulFonzCount;
            if (contentRow >= defaulRow && contentRemainder > 0)
            {
                contentRow++;
            }
            // Content of 13 or more characters adds 1.2 font sizes per row to the base height. For
            // example, 2 rows at font size 20 give 140 + 2*24 = 188. Shorter content uses the
            // default 360 by 140 size.
            if (contentStr.Length >= defaulFonzCount * defaulRow)
            {
                float h = defaultSize.y + contentRow * (content.fontSize * 1.2F);
                mTransform.sizeDelta = new Vector2(defaultSize.x, h);
            }
            else
            {
                mTransform.sizeDelta = defaultSize;
            }
        }

        title.text = titleStr;
        content.text = contentStr;
    }
    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="_type"></param>
    public void SetIcon(PushMessageType _type)
    {
        // Types that map to an empty name hide the icon. Other types load the named sprite from
        // the message texture path.
        string iconName = GetIconName(_type);
        if (string.IsNullOrEmpty(iconName))
        {
            icon.gameObject.SetActive(false);
        }
        else
        {
            icon.gameObject.SetActive(true);
            ImageChanger.ChangeSprite(icon, ResourcePath.kTextureMessagePath, iconName);
        }
    }

    /// <summary>
    /// 根据类型获取图标名称。
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    private string GetIconName(PushMessageType _type)
    {
        // Starts as an empty string, so any type not listed below, and Player, gets no icon.
        string iconName = string.Empty;
        switch (_type)
        {
            case PushMessageType.None:
                iconName = string.Empty;
                break;
            case PushMessageType.Call:
                iconName = "message_icom_phone";
                break;
            case PushMessageType.Sms:
                iconName = "message_icom_sms";
                break;
            case PushMessageType.Phone:
                iconName = string.Empty;
                break;
            case PushMessageType.App:
                iconName = string.Empty;
                break;
            case PushMessageType.QQ:
                iconName = "message_icom_qq";
                break;
            case PushMessageType.WX:
                iconName = "message_icom_wx";
                break;
            case PushMessageType.News:
                iconName = "message_icom_news";
                break;
            case PushMessageType.Player:
                break;
        }
        return iconName;
    }

    /// <summary>
    /// When the show time is exceeded, the item stops its own timer before reporting false. It does
    /// not hide itself; the handler does that.
    /// </summary>
    private void Update()
    {
        if (CanClick)
        {
            ElapsedTime += Time.deltaTime;
            if (ElapsedTime > ShowTimer)
            {
                CanClick = false;
                ElapsedTime = 0;
                if (null != mAction) mAction(false);
            }
        }
       
    }

}

/// <summary>
/// 横条提示
/// </summary>
public class PromptPopPanel : SingletonPanel<PromptPopPanel>
{
    /// <summary>
    /// The pop on screen. Update only opens a new one while this is null.
    /// </summary>
    private PromptPop currentPop;
    private PromptPopItem[] Items;
    /// <summary>
    /// The item showing currentPop. Onclick hides it and OnDisable deactivates it.
    /// </summary>
    private PromptPopItem lastItem;

    private Transform TopParent;
    private Transform BottomParent;

    /// <summary>
    /// Pending pops waiting for the display. AddPromptPop keeps them ordered by type value, and
    /// GetPromptPop takes from the front.
    /// </summary>
    protected List<PromptPop> pushPrompts = new List<PromptPop>();
    /// <summary>
    /// Holds at most one pop, moved over from pushPrompts by GetPromptPop only while this queue is
    /// empty.
    /// </summary>
    private Queue<PromptPop> pushMessage = new Queue<PromptPop>();

    public PromptPopPanel()
        : base()
    {

    }

    #region 回调函数
    private void Start()
    {
        if (Uninitialized) Initialize();
    }
    #endregion

    #region 函数

    /// <summary>
    /// Creates one item for each slot counted by AnchorTpye.Count's hash code. It attaches a
    /// PromptPopItem to each child named message0, message1 and so on under TopParent, so those
    /// children must exist. Open uses indexes 0 through 3, so the array needs at least four
    /// entries.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        if (Items == null)
        {
            Items = new PromptPopItem[AnchorTpye.Count.GetHashCode()];
        }

        TopParent = transform.Find("TopPanel");
        BottomParent = transform.Find("BottomPanel");


        for (int i = 0; i < Items.Length; i++)
        {
            Items[i] = TopParent.Find("message" + i).gameObject.AddComponent<PromptPopItem>();
            Items[i].Init();
            Items[i].mAction = Onclick;
        }
    }

    /// <summary>
    /// 隐藏当前提示；传入true表示点击，非玩家消息时转发到安卓消息
    /// </summary>
    /// <param name="_Click"></param>
    private void Onclick(bool _Click)
    {
        // Hides the item first whether the pop was clicked or timed out.
        if (null != lastItem)
        {
            lastItem.SetVisable(false);
            lastItem = null;
        }

        if (null != currentPop)
        {
            // Only a click on a non-Player pop is forwarded. A timeout, or a Player pop, is just
            // dismissed.
            if (currentPop.type != PushMessageType.Player)
            {
                if (_Click)
                {
                    BaseManager<AndroidMessageManger>.Instance().PushToAndroidMessage(currentPop);
                }
            }
            currentPop = null;
        }
    }
    private void Update()
    {
        if (currentPop == null)
        {
            if (pushMessage.Count > 0)
            {
                // Refills pushMessage from pushPrompts right after taking a pop, so the following
                // pop is ready for the next opening.
                Open(pushMessage.Dequeue());

                //获取后续推送
                GetPromptPop();
            }
        }
    }

    public void Show(MessageInfo _info)
    {
        if (Uninitialized) Initialize();
        // Items[0]'s label color is read as the default, so Initialize must run before this.
        Color color = Items[0].content.color;
        PromptPopAlign align;
        // Range(0, 2) returns 0 or 1: the top or the bottom row.
        align = UnityEngine.Random.Range(0, 2) == 0 ? PromptPopAlign.TopCenter : PromptPopAlign.BottomCenter;

        Show(_info.Type, _info.Title, _info.Content, _info.Target, color,  align);
    }

    /// <summary>
    /// 需要一条消息消失时间的可使用该方法
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_time"></param>
    public void Show(MessageInfo _info, float _time)
    {
        PromptPop prompt = new PromptPop(_info, _time);
        this.Show(prompt);
    }

    public void Show(MessageInfo _info, PromptPopAlign _align)
    {
        if (Uninitialized) Initialize();
        Color color = Items[0].content.color;
        Show(_info.Type,_info.Content, color, _align);
    }

    public void Show(string _text)
    {
        if (Uninitialized) Initialize();
        Color color = Items[0].content.color;
        // Sets the alpha component of the copied color to 255 before showing.
        color.a = 255;
        Show(_text, color, PromptPopAlign.TopCenter);
    }

    public void Show(string _text, Color _textColor)
    {
        // The color passed in is replaced with yellow, so every call of this overload shows yellow
        // text.
        _textColor = Color.yellow;
        Show(_text, _textColor, PromptPopAlign.TopCenter);
    }

    public void Show(string _text, PromptPopAlign _align)
    {
        if (Uninitialized) Initialize();
        Color color = Items[0].content.color;
        color.a = 255;
        Show(_text, color, _align);
    }

    public void Show(string _text, Color _textColor, PromptPopAlign _align)
    {
        PromptPop prompt = new PromptPop(_text, _textColor, _align);
        this.Show(prompt);
    }

    public void Show(PushMessageType _type, string _text, Color _textColor, PromptPopAlign _align)
    {
        PromptPop prompt = new PromptPop(_type, _text, _textColor, _align);
        this.Show(prompt);
    }

    public void Show(PushMessageType _type, string _title, string _text, Color _textColor, PromptPopAlign _align)
    {
        PromptPop prompt = new PromptPop(_type, _title, _text, _textColor, _align);
        this.Show(prompt);
    }

    public void Show(PushMessageType _type, string _title, string _text, string _target, Color _textColor, PromptPopAlign _align)
    {
        PromptPop prompt = new PromptPop(_type, _title, _text, _target, _textColor, _align);
        this.Show(prompt);
    }

    /// <summary>
    /// All overloads end here. Pops are not shown directly but added to the ordered pending list.
    /// </summary>
    public void Show(PromptPop _prompt)
    {
        if (Uninitialized) Initialize();
        AddPromptPop(_prompt);
    }

    /// <summary>
    /// 隐藏Pops
    /// </summary>
    public void HidePops()
    {
        // Dismisses the pop on screen as a timeout, so nothing is forwarded, and drops pending
        // Player pops. Pops of other types stay queued.
        Onclick(false);
        RemovePromptPop(PushMessageType.Player);
    }

    //==============处理消息设置
    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="_prompt"></param>
    private void AddPromptPop(PromptPop _prompt)
    {
        // A pop with empty content is not shown. Instead it cancels every pending pop of its type.
        if (string.IsNullOrEmpty(_prompt.content))
        {
            RemovePromptPop(_prompt.type);
            return;
        }
        //设置优先
        if (_prompt.type == PushMessageType.Player)
        {
            RemovePromptPop(_prompt.type);
            Onclick(false);
        }

        if (pushPrompts.Count > 0)
        {
            // Inserts right after the first entry whose type value is lower than the new one, or
            // at the end if there is none. For example, type values [2, 6] and a new 4 give
            // insertIndex 1 and the list [2, 4, 6].
            int insertIndex = pushPrompts.Count;
            for (int i = 0; i < pushPrompts.Count; i++)
            {
                if (pushPrompts[i].type.GetHashCode() < _prompt.type.GetHashCode())
                {
                    insertIndex = i + 1;
                    break;
                }
            }
            pushPrompts.Insert(insertIndex, _prompt);
        }
        else
        {
            pushPrompts.Add(_prompt);
            // Only the first pop added to an empty list is moved on at once. Later ones wait until
            // Update refills pushMessage after an opening.
            GetPromptPop();
        }
    }

    private void RemovePromptPop(PushMessageType _type)
    {
        // Iterates from the end, so RemoveAt does not shift entries that are still to be checked.
        for (int i = pushPrompts.Count - 1; i >= 0; i--)
        {
            if (pushPrompts[i].type == _type)
            {
                pushPrompts.RemoveAt(i);
            }
        }
    }


    /// <summary>
    /// 获取推送消息
    /// </summary>
    private void GetPromptPop()
    {
        if (pushPrompts != null && pushPrompts.Count > 0 && pushMessage != null && pushMessage.Count == 0)
        {
            pushMessage.Enqueue(pushPrompts[0]);
            pushPrompts.RemoveAt(0);                        
        }

    }
    #endregion

    /// <summary>
    /// Picks a random slot in the pop's row, reparents the item under that row's panel and places
    /// it. Top slots 0 and 1 sit at x -190 and 190, y 180. Bottom slots 2 and 3 sit at x -190 and
    /// 190, y -150. The item's text, time and icon are set before it is made visible.
    /// </summary>
    private void Open(PromptPop _prompt)
    {
        currentPop = _prompt;
        transform.SetAsLastSibling();

        switch (_prompt.align)
        {
            case PromptPopAlign.TopCenter:
                int nTopIndex = UnityEngine.Random.Range(0, 2);
                lastItem = Items[nTopIndex];
                lastItem.transform.SetParent(TopParent);
                if (nTopIndex == 1)
                {
                    lastItem.transform.localPosition = new Vector3(190, 180, 0);                    
                }
                else
                {
                    lastItem.transform.localPosition = new Vector3(-190, 180, 0);
                }
                               
                lastItem.SetContent(_prompt.title,_prompt.content);
                lastItem.SetShowTime(_prompt.ShowTime);
                lastItem.SetIcon(_prompt.type);                
                lastItem.SetVisable(true);
                break;
            case PromptPopAlign.BottomCenter:
                // Range with integer bounds excludes the upper bound, so this picks slot 2 or 3.
                int index = UnityEngine.Random.Range(2, 4);
                lastItem = Items[index];
                lastItem.transform.SetParent(BottomParent);
                if (index == 2)
                {
                    lastItem.transform.localPosition = new Vector3(-190, -150, 0);
                }
                else
                {
                    lastItem.transform.localPosition = new Vector3(190, -150, 0);
                }
                lastItem.SetContent(_prompt.title, _prompt.content);
                lastItem.SetShowTime(_prompt.ShowTime);
                lastItem.SetIcon(_prompt.type);                
                lastItem.SetVisable(true);
                break;
        }
    }

    private void OnDisable()
    {
        // Disabling drops every pending prompt and the one on screen, so Update opens the next
        // prompt once the panel is enabled again.
        pushPrompts.Clear();
        pushMessage.Clear();
        currentPop = null;

        if (lastItem != null)
        {
            lastItem.gameObject.SetActive(false);
        }
    }
}
