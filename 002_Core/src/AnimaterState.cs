/// <summary>
/// Animator states; each member name is the state name in the Animator.
/// </summary>
public enum AnimaterState
{
    stand,
    relax,
    talk,
    walk,
    run
}
