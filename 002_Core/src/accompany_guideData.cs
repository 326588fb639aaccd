/// <summary>
/// One row of the accompany_guide config table, filled by ExcelData.Readaccompany_guideData.
/// </summary>
public struct accompany_guideData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string name;
    public string key_describe;
    public string particular_describe;
    public int open_level;
    public string photo_exhibition;
    /// <summary>
    /// The three simple_flow columns are separate string fields rather than an array, so code that
    /// walks them has to name each one, and any parsing of their text happens outside this struct.
    /// </summary>
    public string simple_flow_1;
    public string simple_flow_2;
    public string simple_flow_3;
    public int accomplish_behavior_id;
    public int task_type;
    public int task_value_type;
    public int task_require_value;
    public string award_function_type;
    public string function_type_classify;
}
