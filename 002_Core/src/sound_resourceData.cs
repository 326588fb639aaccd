/// <summary>
/// One row of the sound_resource config table, filled by ExcelData.Readsound_resourceData.
/// </summary>
public struct sound_resourceData
{
    public int id;
    public string name;
    public string describe;
}
