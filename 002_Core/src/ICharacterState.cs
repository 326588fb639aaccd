/// <summary>
/// Shared character state held in BaseCharacter.CharacterStateEntity.
/// </summary>
public interface ICharacterState
{
}
