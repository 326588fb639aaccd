/// <summary>
/// One row of the voice_unfold config table, filled by ExcelData.Readvoice_unfoldData.
/// </summary>
public struct voice_unfoldData
{
    public int id;
    public int logical_relationship_id;
    public string intention;
    public string value;
    public string result;
    public string result_value;
    public int event_interval;
    public string time_range;
    public int event_hierarchy;
    public string behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
