/// <summary>
/// One row of the model_clothes config table, filled by ExcelData.Readmodel_clothesData.
/// </summary>
public struct model_clothesData
{
    public int id;
    public int logical_relationship_id;
    public int event_id;
    public string model_show_name;
    public string model_name;
    public int acquire_condition;
    public int acquire_value;
    public string obtain_condition;
    public string describe;
    public int event_hierarchy;
    public int behavior_proportion_genre;
    public string behavior_proportion;
    public string behavior_id;
}
