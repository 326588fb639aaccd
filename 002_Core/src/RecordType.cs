/// <summary>
/// Kinds of count-down timer.
/// </summary>
public enum RecordType
{
    DefaultCountDownTimer,
    SecondUpdateTimer
}
