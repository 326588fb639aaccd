/*
 * Defines a horizontal bar prompt and the singleton panel that shows bars one at a time. Show
 * builds or accepts a PromptBar, makes the panel visible and enqueues it. Update opens the queue
 * head whenever nothing is on screen. For the BottomCenter and BottomLeft alignments, Update
 * counts the prompt's stay time and then calls OpenNext. OpenNext re-enqueues the following prompt
 * through Show, so it opens one frame later, or closes the panel when the queue is empty. Close
 * empties the queue as well as hiding, so anything still waiting is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 横条提示
/// </summary>
public class PromptBar : Prompt
{
    public PromptBarAlign align;
    /// <summary>
    /// Default size used by the panel's Show overloads that take no font size.
    /// </summary>
    public const int kFontSize = 15;
    public int fontSize = kFontSize;

    public PromptBar() : base()
    { }

    /// <summary>
    /// 传递消息构造函数
    /// </summary>
    /// <param name="_info"></param>
    public PromptBar(MessageInfo _info)
        : base(_info)
    {
    }

    /// <summary>
    /// 字符串构造函数
    /// </summary>
    /// <param name="_text"></param>
    public PromptBar(string _text)
        : base(_text)
    {
    }

    /// <summary>
    /// 字符串 颜色构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    public PromptBar(PushMessageType _type, string _text, Color _textColor)
        : base(_type, _text, _textColor)
    {
    }

    /// <summary>
    /// 完整构造函数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_textColor"></param>
    /// <param name="_fontSize"></param>
    /// <param name="_align"></param>
    public PromptBar(PushMessageType _type, string _text, Color _textColor, int _fontSize, PromptBarAlign _align)
        : base(_type, _text, _textColor)
    {
        this.fontSize = _fontSize;
        this.align = _align;
    }
}

/// <summary>
/// 横条提示
/// </summary>
public class PromptBarPanel : SingletonPanel<PromptBarPanel>
{
    /// <summary>
    /// Prompts waiting to be shown. The bar on screen is kept separately in prompt and is not in
    /// this queue.
    /// </summary>
    protected Queue<PromptBar> prompts = new Queue<PromptBar>();
    private PromptBar prompt;

    private Transform topRoot;
    private UnityEngine.UI.Text topStayLabel;
    private Transform bottomRoot;
    private UnityEngine.UI.Text bottomScrollLabel;

    /// <summary>
    /// Seconds the current bar has been visible. Open resets it, and Update compares it with
    /// mStayTime.
    /// </summary>
    private float stayTimer = 0f;
    /// <summary>
    /// Stay time of the current bar. Open sets it to 3 seconds for BottomCenter and 10 seconds for
    /// BottomLeft, so the initial 10 applies only until the first Open.
    /// </summary>
    private float mStayTime = 10;

    public PromptBarPanel()
        : base()
    {

    }

    #region 回调函数
    private void Start()
    {
        if (Uninitialized) Initialize();
    }

    private void Update()
    {
        // A bar is on screen: advance its timer. When nothing is showing, the else branch starts
        // the next queued bar instead.
        if (prompt != null)
        {
            switch (prompt.align)
            {
                case PromptBarAlign.BottomLeft:
                    stayTimer += Time.deltaTime;
                    if (stayTimer >= mStayTime)
                    {
                        stayTimer = 0;
                        OpenNext();
                    }
                    break;
                case PromptBarAlign.BottomCenter:
                    stayTimer += Time.deltaTime;
                    if (stayTimer >= mStayTime)
                    {
                        stayTimer = 0;
                        OpenNext();
                    }
                    break;
            }
        }
        else
        {
            if (prompts.Count > 0)
            {
                Open(prompts.Dequeue());
            }
        }
    }
    #endregion


    #region 函数

    /// <summary>
    /// Looks up both labels and their roots, clears the texts, deactivates both roots and hides the
    /// panel. autoDestroy is turned off so the panel persists between prompts. The child names and
    /// paths must match the prefab, or the lookups fail.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();

        this.autoDestroy = false;

        topStayLabel = ComponentFinder.FindByName<UnityEngine.UI.Text>(this.gameObject, "TopStayText");
        topStayLabel.text = string.Empty;
        topRoot = transform.FindChild("Panel/TopRoot");
        topRoot.gameObject.SetActive(false);

        bottomScrollLabel = ComponentFinder.FindByName<UnityEngine.UI.Text>(this.gameObject, "BottomScrollText");
        bottomScrollLabel.text = string.Empty;
        bottomRoot = transform.FindChild("Panel/BottomRoot");
        bottomRoot.gameObject.SetActive(false);


        SetVisible(false);
    }

    //string
    public void Show(string _text) {
        if (Uninitialized) Initialize();
        // Uses the top label's current color as the default text color, which is why Initialize
        // must run first.
        Show(_text, topStayLabel.color);
    }

    public void Show(MessageInfo _info)
    {
        if (Uninitialized) Initialize();
        // Message prompts always use the standard font size and the BottomCenter alignment.
        Show(_info.Type,_info.Content, topStayLabel.color, PromptBar.kFontSize, PromptBarAlign.BottomCenter);
    }

    public void Show(string _text, Color _textColor)
    {
        Show(_text, _textColor, PromptBarAlign.BottomCenter);
    }

    public void Show(string _text, PromptBarAlign _align)
    {
        if (Uninitialized) Initialize();
        Show(_text, topStayLabel.color, _align);
    }

    public void Show(string _text, Color _textColor, PromptBarAlign _align)
    {
        Show(PushMessageType.None, _text, _textColor, PromptBar.kFontSize, _align);
    }

    public void Show(PushMessageType _type, string _text, Color _textColor, int _fontSize, PromptBarAlign _align)
    {
        PromptBar prompt = new PromptBar(_type, _text, _textColor, _fontSize, _align);
        this.Show(prompt);
    }

    public void Show(PromptBar _prompt)
    {
        // Made visible after the Initialize check, so a first call still leaves it visible even
        // though Initialize hides it.
        if (Uninitialized) Initialize();
        SetVisible(true);

        prompts.Enqueue(_prompt);
    }

    public override void Hide()
    {
        Close();
    }

    /// <summary>
    /// Clearing prompt before calling Show lets the next Update open the dequeued bar. Show
    /// enqueues it rather than opening it directly.
    /// </summary>
    private void OpenNext()
    {
        prompt = null;
        if (prompts.Count > 0)
        {
            Show(prompts.Dequeue());
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Moving the panel to last sibling draws it above its siblings. A BottomCenter bar is shown on
    /// the top root's stay label, while a BottomLeft bar uses the bottom scroll label.
    /// </summary>
    private void Open(PromptBar _prompt)
    {
        transform.SetAsLastSibling();
        prompt = _prompt;

        switch (_prompt.align)
        {
            case PromptBarAlign.BottomCenter:
                topRoot.gameObject.SetActive(true);
                bottomRoot.gameObject.SetActive(false);
                topStayLabel.text = _prompt.content;
                mStayTime = 3;
                stayTimer = 0;
                break;
            case PromptBarAlign.BottomLeft:
                topRoot.gameObject.SetActive(false);
                bottomRoot.gameObject.SetActive(true);
                bottomScrollLabel.text = _prompt.content;
                bottomScrollLabel.gameObject.SetActive(true);
                mStayTime = 10;
                stayTimer = 0;
                break;
        }
    }


    /// <summary>
    /// Also discards every queued prompt, so Hide ends the current bar and all pending ones
    /// together.
    /// </summary>
    private void Close()
    {
        SetVisible(false);
        prompts.Clear();
        prompt = null;
    }

    #endregion
}
