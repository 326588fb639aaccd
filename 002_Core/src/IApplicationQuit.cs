/// <summary>
/// A singleton told when the application quits.
/// </summary>
public interface IApplicationQuit
{
    void OnApplicationQuit();
}
