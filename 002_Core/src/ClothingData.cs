
/// <summary>
/// Outfit entry built from a model_clothes table record, with IsHas telling whether the current
/// role owns it.
/// </summary>
public class ClothingData
{
	/// <summary>
	///  服装ID
	/// </summary>
	public int ClothingId;

	public string Name;

	/// <summary>
	/// 服装名称
	/// </summary>
	public string ClothingName;

	/// <summary>
	/// 获取类型
	/// </summary>
	public AcquireCondition mAcquireCondition;

	/// <summary>
	/// 获取的条件值
	/// </summary>
	public int AcquireValue;

	public string ObtainCondition;

	public string description;

	public bool IsHas;

	public ClothingData()
	{
	}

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

	/// <summary>
	/// The default model always counts as owned. Otherwise the id must appear in the role's
	/// Clothings string split by StringUtils.Tag0. A missing role property is logged and gives
	/// false, as an empty string does.
	/// </summary>
	private bool CheckClothingId(int _id)
	{
		if (_id == CharacterConfig.DefaultModelDataID)
		{
			return true;
		}
		if (RolePrefs.CurrentProperty == null)
		{
			Print.LogError("RolePrefs.CurrentProperty is null");
			return false;
		}
		string clothings = RolePrefs.CurrentProperty.Clothings;
		if (!string.IsNullOrEmpty(clothings))
		{
			int[] ownedIds = StringUtils.SpliteInt(clothings, StringUtils.Tag0);
			for (int i = 0; i < ownedIds.Length; i++)
			{
				if (ownedIds[i] == _id)
				{
					return true;
				}
			}
		}
		return false;
	}
}
