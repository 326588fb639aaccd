/// <summary>
/// Hunger bands of the life value.
/// </summary>
public enum LifeState
{
    None = 0,
    Hungry = 1,
    Normal = 2,
    Full = 3
}
