/// <summary>
/// Movement state of a character.
/// </summary>
public enum CharacterState
{
    Stand,
    Moving
}
