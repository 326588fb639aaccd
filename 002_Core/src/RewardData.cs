/// <summary>
/// One reward of a task: its type, the id in that type's award table, and the row's name and value.
/// </summary>
public class RewardData
{
    public RewardType Type;
    public int Id;
    public string Name;
    public int RewardValue;
}
