/// <summary>
/// One row of the function_dispark_type config table, filled by ExcelData.Readfunction_dispark_typeData.
/// </summary>
public struct function_dispark_typeData
{
    public int id;
    public string name;
    public string not_open_description;
}
