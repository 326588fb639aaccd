/// <summary>
/// One row of the coordinate config table, filled by ExcelData.ReadcoordinateData.
/// </summary>
public struct coordinateData
{
    public int id;
    public string starting_coords;
    public string starting_direction;
    public string destination_coords;
    public string destination_direction;
}
