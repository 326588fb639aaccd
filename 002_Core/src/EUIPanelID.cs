namespace Window
{
    /// <summary>
    /// Ids of the UI panels whose open and close animations ConstUIRoot plays.
    /// </summary>
    public enum EUIPanelID
    {
    }

    /// <summary>
    /// Called when a panel animation ends.
    /// </summary>
    public delegate void CallbackDelegatePlayAnimation(EUIPanelID panelId, bool bDestroy, CallbackDelegateNull onLandCameraMoveNull);
}
