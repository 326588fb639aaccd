/// <summary>
/// One row of the hint config table, filled by ExcelData.ReadhintData.
/// </summary>
public struct hintData
{
    public int id;
    public string name;
    public int motion_id;
    public int effect_id;
    public int duration;
    public string voice_percent;
    public string voice_id;
}
