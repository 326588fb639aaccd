/// <summary>
/// Whether a task counts occurrences or adds up values; the tables' value type column.
/// </summary>
public enum DailyValueType
{
    Count = 1,
    Vaule = 2
}
