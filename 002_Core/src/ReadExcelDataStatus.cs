/// <summary>
/// Stage of a table file; None means the path was never registered.
/// </summary>
public enum ReadExcelDataStatus
{
    None,
    NoRead,
    ReadData,
    LoadData
}
