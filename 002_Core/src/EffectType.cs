/// <summary>
/// Effect groups, each with its own parent and pool.
/// </summary>
public enum EffectType
{
    UI,
    Buff,
    Skill,
    Bullet
}
