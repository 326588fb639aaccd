/// <summary>
/// How ids are picked from a behaviour list; the number is the tables' *_proportion_genre.
/// </summary>
public enum BehaviorWeights
{
    None = 0,
    Random = 1,
    Queue = 2
}
