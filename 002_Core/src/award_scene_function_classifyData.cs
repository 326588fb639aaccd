/// <summary>
/// One row of the award_scene_function_classify config table, filled by ExcelData.Readaward_scene_function_classifyData.
/// </summary>
public struct award_scene_function_classifyData
{
    public int id;
    public string name;
    public int correlation_id;
}
