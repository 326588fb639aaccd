/// <summary>
/// One row of the award_mood_value config table, filled by ExcelData.Readaward_mood_valueData.
/// </summary>
public struct award_mood_valueData
{
    public int id;
    public string name;
    public int correlation_value;
}
