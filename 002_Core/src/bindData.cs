/// <summary>
/// One row of the bind config table, filled by ExcelData.ReadbindData.
/// </summary>
public struct bindData
{
    public int id;
    public string location;
}
