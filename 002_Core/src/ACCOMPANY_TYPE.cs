/// <summary>
/// Accompany form of the scene; the number is the tables' accompany_type / accompany_form.
/// </summary>
public enum ACCOMPANY_TYPE
{
    Normal = 0,
    Sleep = 1
}
