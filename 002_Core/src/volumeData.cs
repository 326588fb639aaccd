/// <summary>
/// One row of the volume config table, filled by ExcelData.ReadvolumeData.
/// </summary>
public struct volumeData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string time_range;
    public int event_hierarchy;
    public int extreme_behavior_time;
    public int hierarchy_extreme_value;
    public int extreme_behavior_id;
    public int extreme_behavior_cd;
    public string behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
