/// <summary>
/// Reward kinds; the number is an entry of the task tables' award_function_type.
/// </summary>
public enum RewardType
{
    RewardExp = 1,
    RewardVigor = 2,
    RewardClothing = 3,
    RewardAccompany = 4,
    RewardMood = 5
}
