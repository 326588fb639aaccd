/// <summary>
/// One row of the effect_resource config table, filled by ExcelData.Readeffect_resourceData.
/// </summary>
public struct effect_resourceData
{
    public int id;
    public string name;
    public string describe;
    public string special_effects_duration_time;
    public string bind_name;
    public string sound_effect_name;
}
