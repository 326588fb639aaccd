/// <summary>
/// One row of the hidden_action config table, filled by ExcelData.Readhidden_actionData.
/// </summary>
public struct hidden_actionData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string name;
    public int accomplish_behavior_id;
    public int task_type;
    public int task_value_type;
    public int task_require_value;
    public string award_function_type;
    public string function_type_classify;
}
