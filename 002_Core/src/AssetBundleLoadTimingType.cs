/// <summary>
/// When an asset bundle is loaded.
/// </summary>
public enum AssetBundleLoadTimingType
{
    BeginLoad
}
