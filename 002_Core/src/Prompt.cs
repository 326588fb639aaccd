/*
 * Holds the data shared by every kind of prompt: message type, optional title, text, jump target
 * and text color. PromptBar, PromptBox and PromptPop extend it. Each constructor passes its
 * arguments to the Init overload with the same parameter list. Each Init sets only the fields it
 * receives, so the others keep their defaults: empty strings, the default message type and green
 * text.
 */
using System;
using UnityEngine;


/// <summary>
/// 提示父类
/// </summary>
public abstract class Prompt
{
    /// <summary>
    /// 类型
    /// </summary>
    public PushMessageType type;
    /// <summary>
    /// 标题
    /// </summary>
    public string title = string.Empty;
    /// <summary>
    /// 文本内容
    /// </summary>
    public string content = string.Empty;
    /// <summary>
    /// 跳转目标
    /// </summary>
    public string target = string.Empty;
    /// <summary>
    /// 文本颜色
    /// </summary>
    public Color contentColor = Color.green;

    public Prompt()
    { }

    /// <summary>
    /// Takes only the message's type and content. Any title or target the message carries is not
    /// copied, and the color stays green.
    /// </summary>
    public Prompt(MessageInfo _info)
    {
        this.Init(_info.Type, _info.Content);
    }

    public Prompt(MessageInfo _info, Color _textColor)
    {
        this.Init(_info.Type, _info.Content, _textColor);
    }

    public Prompt(string _text)
    {
        this.Init(_text);
    }

    public Prompt(string _text, Color _textColor)
    {
        this.Init(_text, _textColor);
    }

    public Prompt(PushMessageType _type, string _text)
    {
        this.Init(_type, _text);
    }

    public Prompt(PushMessageType _type, string _text, Color _textColor)
    {
        this.Init(_type, _text, _textColor);
    }

    public Prompt(PushMessageType _type, string _title, string _text, Color _textColor)
    {
        this.Init(_type, _title, _text, _textColor);
    }

    public Prompt(PushMessageType _type, string _title, string _text, string _target, Color _textColor)
    {
        this.Init(_type, _title, _text, _target, _textColor);
    }

    /// <summary>
    /// These Init overloads are virtual and are called from the base constructors, so a subclass
    /// override is the version the constructor runs.
    /// </summary>
    protected virtual void Init(string _text)
    {
        this.content = _text;
    }

    protected virtual void Init(string _text, Color _textColor)
    {
        this.content = _text;
        this.contentColor = _textColor;
    }

    protected virtual void Init(PushMessageType _type, string _text)
    {
        this.type = _type;
        this.content = _text;
    }

    protected virtual void Init(PushMessageType _type, string _text, Color _textColor)
    {
        this.type = _type;
        this.content = _text;
        this.contentColor = _textColor;
    }

    protected virtual void Init(PushMessageType _type, string _title, string _text, Color _textColor)
    {
        this.type = _type;
        this.title = _title;
        this.content = _text;
        this.contentColor = _textColor;
    }

    /// <summary>
    /// The fullest form, and the only one that sets target. PromptPopPanel reaches it when it
    /// builds a pop from a MessageInfo.
    /// </summary>
    protected virtual void Init(PushMessageType _type, string _title, string _text, string _target, Color _textColor)
    {
        this.type = _type;
        this.title = _title;
        this.target = _target;
        this.content = _text;
        this.contentColor = _textColor;
    }
}
