/// <summary>
/// Side cards shown on the host; the number is sent to the host and saved in CardView.
/// </summary>
public enum OpenPanel
{
    Guide = 1,
    Achievement = 2,
    Clothing = 3,
    Daily = 4
}
