/// <summary>
/// Microphone permission state answered by the host's recordAudioPermissionState.
/// </summary>
public enum RecordState
{
    STATE_PERMISSION_GRANTED = 0,
    STATE_NO_PERMISSION_M = 1
}
