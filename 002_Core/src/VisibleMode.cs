/// <summary>
/// Visibility of a character model.
/// </summary>
public enum VisibleMode
{
    ShowAll,
    HideAll
}
