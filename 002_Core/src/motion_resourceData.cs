/// <summary>
/// One row of the motion_resource config table, filled by ExcelData.Readmotion_resourceData.
/// </summary>
public struct motion_resourceData
{
    public int id;
    public string name;
    public string describe;
}
