/// <summary>
/// One row of the morph_config config table, filled by ExcelData.Readmorph_configData.
/// </summary>
public struct morph_configData
{
    public int id;
    public string describe;
    public string clipsname;
    public string times;
    public string delays;
    public int speak;
}
