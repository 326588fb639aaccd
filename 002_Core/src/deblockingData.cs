/// <summary>
/// One row of the deblocking config table, filled by ExcelData.ReaddeblockingData.
/// </summary>
public struct deblockingData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string time_range;
    public int event_hierarchy;
    public string behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
