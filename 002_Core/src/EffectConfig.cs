/// <summary>
/// Effect settings.
/// </summary>
public class EffectConfig
{
    /// <summary>Ticks of SkillEffectPlayController between two queued skill effects.</summary>
    public const int PlayIntervalTime = 3;
}
