/// <summary>
/// One row of the electricize_remind config table, filled by ExcelData.Readelectricize_remindData.
/// </summary>
public struct electricize_remindData
{
    public int id;
    public int motion_id;
    public string voice_percent;
    public string voice_id;
    public int phiz_exclusive;
    public string phiz_percent;
    public string phiz_id;
    public int ui_id;
    public string ui_duration;
}
