/// <summary>
/// One row of the grow_up_function config table, filled by ExcelData.Readgrow_up_functionData.
/// </summary>
public struct grow_up_functionData
{
    public int level_correlation;
    public string function_correlation_id;
}
