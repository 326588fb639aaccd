/// <summary>
/// One row of the pake config table, filled by ExcelData.ReadpakeData.
/// </summary>
public struct pakeData
{
    public int id;
    public string name;
    public int appear_genre;
}
