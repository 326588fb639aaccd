/// <summary>
/// One row of the achievement config table, filled by ExcelData.ReadachievementData.
/// </summary>
public struct achievementData
{
    public int id;
    public string name;
    public int logical_relationship_id;
    public int event_id;
    public string describe;
    public int star_level;
    public int type;
    public int value_type;
    public int requirement_value;
    public string award_function_type;
    public string function_type_classify;
    public int behavior_id;
}
