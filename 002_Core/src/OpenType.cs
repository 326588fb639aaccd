/// <summary>
/// Features unlocked by level; the number is a function_dispark_type id.
/// </summary>
public enum OpenType
{
    Sleep = 1
}
