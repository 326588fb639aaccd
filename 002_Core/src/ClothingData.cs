using Debug;

/// <summary>
/// One clothing entry with its ownership flag worked out from the saved property data.
/// </summary>
public class ClothingData
{
	public int ClothingId;

	public string Name;

	public string ClothingName;

	public AcquireCondition mAcquireCondition;

	public int AcquireValue;

	public string ObtainCondition;

	public string description;

	public bool IsHas;

	public ClothingData(model_clothesData _sourceData)
	{
		this.ClothingId = _sourceData.id;
		this.Name = _sourceData.model_show_name;
		this.ClothingName = _sourceData.model_name;
		this.mAcquireCondition = (AcquireCondition)_sourceData.acquire_condition;
		this.AcquireValue = _sourceData.acquire_value;
		this.ObtainCondition = _sourceData.obtain_condition;
		this.description = _sourceData.describe;
		this.IsHas = this.CheckClothingId(_sourceData.id);
	}

	private bool CheckClothingId(int _id)
	{
		// Clothing id 1 always counts as owned, even when no property data is loaded.
		if (_id == 1)
		{
			return true;
		}
		if (RolePrefs.CurrentProperty == null)
		{
			global::Debug.Print.LogError("RolePrefs.CurrentProperty is null");
			return false;
		}
		string clothings = RolePrefs.CurrentProperty.Clothings;
		if (!string.IsNullOrEmpty(clothings))
		{
			// Owned ids are stored as one delimited string, split with StringUtils.Tag0.
			int[] array = StringUtils.SpliteInt(clothings, StringUtils.Tag0);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == _id)
				{
					return true;
				}
			}
		}
		return false;
	}
}
