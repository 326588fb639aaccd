/// <summary>
/// Whether a voice assistant dialogue is running.
/// </summary>
public enum VoiceState
{
    Start,
    End
}
