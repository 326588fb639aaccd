/// <summary>
/// Kind of progress pushed to the host in RefreshData.
/// </summary>
public enum DataType
{
    Achievement = 1,
    Daily = 2,
    Guide = 3
}
