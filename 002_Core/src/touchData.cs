/// <summary>
/// One row of the touch config table, filled by ExcelData.ReadtouchData.
/// </summary>
public struct touchData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public int accompany_form;
    public string area;
    public int emotion_id;
    public string time_range;
    public int event_hierarchy;
    public int extreme_behavior_time;
    public int extreme_behavior_value;
    public int extreme_behavior_id;
    public int extreme_behavior_cd;
    public int behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
    public int impact_emotion_id;
}
