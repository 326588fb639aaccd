/// <summary>
/// Stage of the launcher scene.
/// </summary>
public enum LuancherState
{
    Logo,
    DownLoad
}
