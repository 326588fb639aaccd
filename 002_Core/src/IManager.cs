/// <summary>
/// A manager made by BaseManager: Init runs once when the instance is made.
/// </summary>
public interface IManager
{
    void Init();
    void Reset();
    void Clear();
}
