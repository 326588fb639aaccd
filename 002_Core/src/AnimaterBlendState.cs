/// <summary>
/// Blend states named in clip names; count marks a name that is none of them.
/// </summary>
public enum AnimaterBlendState
{
    count
}
