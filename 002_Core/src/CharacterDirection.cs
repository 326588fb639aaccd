/// <summary>
/// Facing rule of a behaviour; the number is the behavior table's orientation_decide.
/// </summary>
public enum CharacterDirection
{
    None = 0,
    LookAtCamera = 1
}
