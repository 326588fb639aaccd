/// <summary>
/// Save record that copies an achievement tier's id, progress and completion flag.
/// </summary>
public class AchievementSaveData : TaskSaveData
{
	public AchievementSaveData()
	{
	}

	public AchievementSaveData(AchievementData _data)
	{
		base.Id = _data.Id;
		base.CurrentValue = _data.CurrentValue;
		base.IsComplete = _data.IsComplete;
		base.SetDataValue();
	}
}
