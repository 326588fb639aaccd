/// <summary>
/// One row of the speech_recognition config table, filled by ExcelData.Readspeech_recognitionData.
/// </summary>
public struct speech_recognitionData
{
    public int id;
    public int network_verdict;
    public int permission_verdict;
    public int rxd;
    public int understanding_data;
    public string listen_motion_id;
    public int listen_phiz_exclusive;
    /// <summary>
    /// Unlike listen_phiz_exclusive, the percent and id columns are strings kept as read, and the
    /// struct ties no percent to any id.
    /// </summary>
    public string listen_phiz_percent;
    public string listen_phiz_id;
    public int frequency_verdict;
    /// <summary>
    /// feedback_motion_id is an int here, though listen_motion_id above is a string.
    /// </summary>
    public int feedback_motion_id;
    public string feedback_percent;
    public string feedback_voice;
    public int feedback_phiz_exclusive;
    public string feedback_phiz_percent;
    public string feedback_phiz_id;
    public int ui_id;
    public int ui_duration;
}
