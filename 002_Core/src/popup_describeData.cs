/// <summary>
/// One row of the popup_describe config table, filled by ExcelData.Readpopup_describeData.
/// </summary>
public struct popup_describeData
{
    public int id;
    public string describe_details;
}
