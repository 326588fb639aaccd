/// <summary>
/// Kinds of character the factory makes.
/// </summary>
public enum CharacterType
{
    Player,
    Monster
}
