/// <summary>
/// Buttons that close a prompt box.
/// </summary>
public enum PromptBoxButton
{
    Cancel
}
