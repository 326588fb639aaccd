/// <summary>
/// One row of the memfree config table, filled by ExcelData.ReadmemfreeData.
/// </summary>
public struct memfreeData
{
    public int id;
    public int logical_relationship_id;
    public int clear_event_condition;
    public int event_id;
    public int next_event_id;
    public string time_range;
    public int event_hierarchy;
    public string behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
