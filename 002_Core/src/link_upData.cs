/// <summary>
/// One row of the link_up config table, filled by ExcelData.Readlink_upData.
/// </summary>
public struct link_upData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string time_range;
    public int mood_id;
    public int event_hierarchy;
    public int behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
