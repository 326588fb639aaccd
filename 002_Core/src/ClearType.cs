/// <summary>
/// Memory levels (host messages 9031..9033), then clean start and finish; memfree's condition.
/// </summary>
public enum ClearType
{
    Value90 = 1,
    Value70 = 2,
    Value50 = 3,
    Start = 4,
    Finish = 5
}
