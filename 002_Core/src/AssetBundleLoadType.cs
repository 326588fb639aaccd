/// <summary>
/// How a bundle and its assets are kept in memory; Invalide is a bundle with no settings.
/// </summary>
public enum AssetBundleLoadType
{
    Invalide = 0,
    DontSaveABOnBegin,
    SaveABLoadAssetsOnBegin,
    SaveABAutoSaveAssets,
    AutoSaveABDestroyAB
}
