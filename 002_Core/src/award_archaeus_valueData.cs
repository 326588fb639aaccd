/// <summary>
/// One row of the award_archaeus_value config table, filled by ExcelData.Readaward_archaeus_valueData.
/// </summary>
public struct award_archaeus_valueData
{
    public int id;
    public string name;
    public int correlation_value;
}
