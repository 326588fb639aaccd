/// <summary>
/// Project layers; the number is the Unity layer index.
/// </summary>
public enum LayerID
{
    Terrain = 8,
    Objects_PZ = 9,
    Role = 10,
    Mount = 11,
    Item = 12
}
