/// <summary>
/// One row of the function_logic_relation config table, filled by ExcelData.Readfunction_logic_relationData.
/// </summary>
public struct function_logic_relationData
{
    public int id;
    public string function_name;
    public int priority_parameter;
    public int mutual_exclusion_decide;
}
