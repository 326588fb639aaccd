/// <summary>
/// Where a prompt bar is shown.
/// </summary>
public enum PromptBarAlign
{
    BottomCenter,
    BottomLeft
}
