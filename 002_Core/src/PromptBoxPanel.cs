/*
 * A singleton panel that shows PromptBox dialogs one at a time. Show makes the panel visible and
 * enqueues a box. Update opens the queue head whenever no box is current. Clicking the mask calls
 * Hide, which empties the queue and closes the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提示对话框
/// </summary>
public class PromptBoxPanel : SingletonPanel<PromptBoxPanel>
{
    private Queue<PromptBox> prompts = new Queue<PromptBox>();
    private PromptBox prompt;

    private Transform rootTransform;

    private UnityEngine.UI.Button maskButton;

    private UnityEngine.UI.Image titleImage;
    private UnityEngine.UI.Text contentText;

    public PromptBoxPanel()
        : base()
    { }

    #region 回调函数
    private void Start()
    {
        if (Uninitialized) Initialize();
    }

    private void Update()
    {
        // Only one dialog is shown at a time. The next one opens on the first frame after the
        // current one is closed.
        if (prompt == null && prompts.Count > 0)
        {
            Opend(prompts.Dequeue());
        }
    }
    #endregion


    #region 函数

    protected override void Initialize()
    {
        base.Initialize();
        this.autoDestroy = false;

        // Each lookup is guarded by a null check, so a repeated Initialize does not add the mask
        // listener twice.
        if (rootTransform == null)
        {
            rootTransform = transform.FindChild("Panel");
        }

        if (maskButton == null)
        {
            maskButton = rootTransform.FindChild("mask").GetComponent<UnityEngine.UI.Button>();
            maskButton.onClick.AddListener(Hide);
        }

        if (titleImage == null)
        {
            titleImage = rootTransform.FindChild("Back/Title").GetComponent<UnityEngine.UI.Image>();
        }

        if (contentText == null)
        {
            contentText = rootTransform.FindChild("Back/ImageRect/Text").GetComponent<UnityEngine.UI.Text>();
            contentText.text = string.Empty;
        }

        BehaviourRef.SetActive(rootTransform, false);
    }

    public void Show(params string[] _text)
    {
        PromptBox prompt = new PromptBox(_text);
        Show(prompt);
    }

    public void Show(PromptBox _prompt)
    {
        SetVisible(true);
        if (Uninitialized) Initialize();

        prompts.Enqueue(_prompt);
    }

    /// <summary>
    /// Clearing the queue first means the next Update finds nothing to open once Close has reset
    /// prompt.
    /// </summary>
    public override void Hide()
    {
        prompts.Clear();
        Close(PromptBoxButton.Cancel);
    }

    private void Opend(PromptBox _prompt)
    {
        transform.SetAsLastSibling();
        prompt = _prompt;
        BehaviourRef.SetActive(rootTransform, true);

        // A non-empty title is loaded as a sprite from the main UI path. An empty title hides the
        // title image.
        if (string.IsNullOrEmpty(prompt.title))
        {
            titleImage.gameObject.SetActive(false);
        }
        else
        {
            titleImage.gameObject.SetActive(true);
            ImageChanger.ChangeSprite(titleImage, ResourcePath.kMainUIPath, prompt.title);
        }

        contentText.text = prompt.content;
        // Puts the text back at its anchor each time a dialog opens.
        contentText.rectTransform.anchoredPosition = Vector2.zero;
    }

    private void Close(PromptBoxButton buttonIndex)
    {
        if (prompt != null)
        {
            prompt = null;
        }

        BehaviourRef.SetActive(rootTransform, false);
    }
    #endregion
}
