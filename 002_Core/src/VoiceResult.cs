/// <summary>
/// Outcome of a voice assistant round; Count marks no result yet.
/// </summary>
public enum VoiceResult
{
    Start,
    Understand,
    Ununderstand,
    Nothing,
    NetworkError,
    NoRecordingPermission,
    Unknown,
    Count
}
