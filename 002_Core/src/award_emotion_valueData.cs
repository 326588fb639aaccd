/// <summary>
/// One row of the award_emotion_value config table, filled by ExcelData.Readaward_emotion_valueData.
/// </summary>
public struct award_emotion_valueData
{
    public int id;
    public string name;
    public int correlation_value;
}
