/// <summary>
/// Index of each text in the strings given to a prompt box.
/// </summary>
public enum PromptBoxText
{
    Title = 0,
    Content = 1
}
