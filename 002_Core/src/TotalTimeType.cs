/// <summary>
/// Which time ends a behaviour step; the number is the behavior table's total_time_genre.
/// </summary>
public enum TotalTimeType
{
    None = 0,
    ActionTime = 1,
    MorphTime = 2,
    VoiceTime = 3,
    TotalTime = 4
}
