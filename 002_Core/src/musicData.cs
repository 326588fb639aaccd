/// <summary>
/// One row of the music config table, filled by ExcelData.ReadmusicData.
/// </summary>
public struct musicData
{
    public int id;
    public string resource_id;
    public string name;
    public int accompany_type;
}
