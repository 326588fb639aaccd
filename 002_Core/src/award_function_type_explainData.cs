/// <summary>
/// One row of the award_function_type_explain config table, filled by ExcelData.Readaward_function_type_explainData.
/// </summary>
public struct award_function_type_explainData
{
    public int id;
    public string name;
}
