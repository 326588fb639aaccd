/// <summary>
/// Mood bands of the mood value; the number is the ai and touch tables' emotion_id.
/// </summary>
public enum MoodState
{
    None = 0,
    UnHappy = 1,
    Normal = 2,
    Happy = 3
}
