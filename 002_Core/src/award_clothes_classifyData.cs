/// <summary>
/// One row of the award_clothes_classify config table, filled by ExcelData.Readaward_clothes_classifyData.
/// </summary>
public struct award_clothes_classifyData
{
    public int id;
    public string name;
    public int correlation_resource_id;
}
