/// <summary>
/// Slots of the pop-up prompt cards (children message0..message3); Count is their number.
/// </summary>
public enum AnchorTpye
{
    TopLeft = 0,
    TopRight = 1,
    BottomLeft = 2,
    BottomRight = 3,
    Count = 4
}
