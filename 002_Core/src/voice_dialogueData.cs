/// <summary>
/// One row of the voice_dialogue config table, filled by ExcelData.Readvoice_dialogueData.
/// </summary>
public struct voice_dialogueData
{
    public int id;
    public string voice_name;
    public string describe_id;
    public string percent;
    public string bubble_ui_percent;
    public string bubble_ui_id;
    public int bubble_duration;
}
