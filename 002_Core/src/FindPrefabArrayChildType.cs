/// <summary>
/// How AutoLinkPrefab finds an array of prefabs.
/// </summary>
public enum FindPrefabArrayChildType
{
    Names
}
