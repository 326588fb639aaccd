/// <summary>
/// Stages reported while asset bundles are checked, downloaded and loaded.
/// </summary>
public enum AssetBundleLoadingStateType
{
    NetworkError,
    NeedDownloadAssetBundle,
    DownloadingAssetBundle,
    LoadingAssetBundle,
    DownloadError
}
