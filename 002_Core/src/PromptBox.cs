/*
 * A dialog prompt whose title and content come from a string array. PromptBoxPanel treats the
 * title as a sprite name.
 */
using UnityEngine;

/// <summary>
/// 提示对话框
/// </summary>
public class PromptBox : Prompt
{
    /// <summary>
    /// 标题颜色
    /// </summary>
    public Color titleColor = Color.green;

    public PromptBox()
        : base()
    { }

    public PromptBox(params string[] _text)
    {
        this.Init(_text);
    }

    /// <summary>
    /// The hash codes of the PromptBoxText members serve as array indexes. A field whose index is
    /// beyond the array gets an empty string, so an empty array gives empty title and content.
    /// </summary>
    protected virtual void Init(params string[] _text)
    {
        int titleIndex = PromptBoxText.Title.GetHashCode();
        int contentIndex = PromptBoxText.Content.GetHashCode();
        this.title = _text.Length > titleIndex ? _text[titleIndex] : string.Empty;
        this.content = _text.Length > contentIndex ? _text[contentIndex] : string.Empty;
    }
}
