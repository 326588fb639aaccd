/// <summary>
/// One row of the behavior config table, filled by ExcelData.ReadbehaviorData.
/// </summary>
public struct behaviorData
{
    /// <summary>
    /// As a struct, a row is copied whenever it is assigned or passed, so changing a field of a
    /// copy leaves the stored row as it was.
    /// </summary>
    public int id;
    public int orientation_decide;
    public string coordinate_id;
    public string motion_id;
    public string motion_duration_time;
    public string motion_interval_time;
    public string phiz_duration_time;
    public string phiz_proportion_genre;
    public string phiz_proportion;
    public string phiz_id;
    public string voice_proportion_genre;
    public string voice_proportion;
    public string voice_id;
    public string special_effects_id;
    public string special_effects_delay_time;
    public string special_effects_duration_time;
    /// <summary>
    /// audio_id is a single int, while the other id columns here are strings.
    /// </summary>
    public int audio_id;
    public int total_time_genre;
    public string total_time;
}
