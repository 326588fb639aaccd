/// <summary>
/// One row of the role_data config table, filled by ExcelData.Readrole_dataData.
/// </summary>
public struct role_dataData
{
    public int Id;
    public string role_name;
    public int mode_id;
    public int initial_relation;
    public int initial_emotion_granule;
    public int initial_exist_value;
    public int initial_accompany_archaeus;
    public int initial_mood;
    public int initial_clothing;
    public int initial_setting;
    public string initial_position;
    public float velocity;
    public float mode_height;
    public float mode_radii;
    public string bind_pake;
}
