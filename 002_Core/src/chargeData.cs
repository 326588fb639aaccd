/// <summary>
/// One row of the charge config table, filled by ExcelData.ReadchargeData.
/// </summary>
public struct chargeData
{
    public int id;
    public int logical_relationship_id;
    public int charge_event_condition;
    public int event_id;
    public string time_range;
    public int event_hierarchy;
    public int extreme_behavior_time;
    public int extreme_behavior_value;
    public int extreme_behavior_id;
    public int extreme_behavior_cd;
    public int behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
