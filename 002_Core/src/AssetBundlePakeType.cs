/// <summary>
/// Resource category tag of an asset bundle entry.
/// </summary>
public enum AssetBundlePakeType
{
}
