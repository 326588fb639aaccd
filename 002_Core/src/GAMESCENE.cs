/// <summary>
/// Scenes loaded by name; the number is the build index.
/// </summary>
public enum GAMESCENE
{
    Loading = 1
}
