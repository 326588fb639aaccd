/// <summary>
/// Equal-priority rule; the number is function_logic_relation's mutual_exclusion_decide.
/// </summary>
public enum MutualExclusion
{
    Cover = 1
}
