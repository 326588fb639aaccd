/// <summary>
/// One row of the everyday config table, filled by ExcelData.ReadeverydayData.
/// </summary>
public struct everydayData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string name;
    public string key_describe;
    public string particular_describe;
    public string Whisper_describe;
    public int accomplish_behavior_id;
    public int task_type;
    public int task_value_type;
    public int task_require_value;
    public string award_function_type;
    public string function_type_classify;
}
