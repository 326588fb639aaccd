/// <summary>
/// One row of the accompany config table, filled by ExcelData.ReadaccompanyData.
/// </summary>
public struct accompanyData
{
    public int id;
    public string name;
    public int scene_id;
    public int model_id;
    public int accompany_type;
    public int open;
}
