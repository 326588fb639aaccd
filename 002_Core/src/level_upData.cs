/// <summary>
/// One row of the level_up config table, filled by ExcelData.Readlevel_upData.
/// </summary>
public struct level_upData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string time_range;
    public int event_hierarchy;
    public string behavior_id;
}
