/// <summary>
/// One row of the scene_data config table, filled by ExcelData.Readscene_dataData.
/// </summary>
public struct scene_dataData
{
    public int id;
    public string scene_name;
    public string scene_info;
    public int map_type;
    public int accompany_type;
    public string init_position;
    public string fieldofview;
}
