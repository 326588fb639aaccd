/// <summary>
/// Character classes used to filter text.
/// </summary>
public enum CharType
{
    NONE,
    CHINESE,
    NUM,
    LETTER,
    LITTLELETTER,
    CAPITALLETTER,
    DELIMITER,
    OTHER
}
