/// <summary>
/// Root folders a relative path is combined with.
/// </summary>
public enum RootType
{
    Project,
    Streaming,
    Temporary,
    Persistent
}
