/// <summary>
/// How the current map was entered.
/// </summary>
public enum EnterType
{
    ENTER_FIRST
}
