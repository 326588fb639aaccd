/// <summary>
/// One row of the ai config table, filled by ExcelData.ReadaiData.
/// </summary>
public struct aiData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public int probability;
    public int emotion_id;
    public int behavior_genre;
    public string time_range;
    public int behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
    public string ai_latency_time;
}
