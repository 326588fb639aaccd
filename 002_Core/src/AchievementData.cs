/// <summary>
/// Holds one achievement tier's runtime state, filled from its table record and, when loaded from
/// storage, from saved progress as well. Both constructors copy the record's fields and rewards.
/// The saved-data constructor also clamps progress to the target and derives completion from it.
/// Star is the displayed star count: the tier's own star level once complete, one less before that.
/// </summary>
public class AchievementData : TaskData
{
	public int Star;

	private int TargetStar;

	public string Describe;

	public AchievementData()
	{
	}

	public AchievementData(achievementData _sourceData)
	{
		base.Id = _sourceData.id;
		this._logical = _sourceData.logical_relationship_id;
		this._eventID = _sourceData.event_id;
		this._behaviorID = _sourceData.behavior_id;
		this.name = _sourceData.name;
		this.Describe = _sourceData.describe;
		this.TargetStar = _sourceData.star_level;
		this.Type = (DailyType)_sourceData.type;
		this.ValueType = (DailyValueType)_sourceData.value_type;
		// A fresh tier starts at zero progress and incomplete, so it shows TargetStar minus one.
		this.CurrentValue = 0;
		this.TargetValue = _sourceData.requirement_value;
		this.RewardDatas = base.GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
		base.IsComplete = false;
		this.Star = this.GetShowStar();
	}

	public AchievementData(AchievementSaveData _saveData, achievementData _sourceData)
	{
		_saveData.Parse();
		base.Id = _saveData.GetId();
		this._logical = _sourceData.logical_relationship_id;
		this._eventID = _sourceData.event_id;
		this._behaviorID = _sourceData.behavior_id;
		this.name = _sourceData.name;
		this.Describe = _sourceData.describe;
		this.TargetStar = _sourceData.star_level;
		this.Type = (DailyType)_sourceData.type;
		this.ValueType = (DailyValueType)_sourceData.value_type;
		this.CurrentValue = _saveData.GetCurrentValue();
		this.TargetValue = _sourceData.requirement_value;
		this.RewardDatas = base.GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
		// Saved progress above the target is cut back. A tier saved at 120 with target 100 loads
		// as 100 and, being equal, counts as complete.
		if (this.CurrentValue > this.TargetValue)
		{
			this.CurrentValue = this.TargetValue;
		}
		base.IsComplete = (this.CurrentValue == this.TargetValue);
		this.Star = this.GetShowStar();
	}

	public int GetTargetStar()
	{
		return this.TargetStar;
	}

	public int GetShowStar()
	{
		int result = 0;
		if (base.IsComplete)
		{
			result = this.TargetStar;
		}
		else
		{
			result = this.TargetStar - 1;
		}
		return result;
	}
}
