/// <summary>
/// Kind of the current map.
/// </summary>
public enum MapType
{
    Normal
}
