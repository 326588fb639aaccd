/// <summary>
/// Event kinds; the number is the tables' event_hierarchy, Progressive plays tiers in turn.
/// </summary>
public enum EventHierarchy
{
    Progressive = 1
}
