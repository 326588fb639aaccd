/// <summary>
/// One row of the relation config table, filled by ExcelData.ReadrelationData.
/// </summary>
public struct relationData
{
    public int id;
    public string name;
    public string level;
    public int exp;
}
