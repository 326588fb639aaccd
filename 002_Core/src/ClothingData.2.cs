using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 服装数据
/// </summary>
public class ClothingData
{
    /// <summary>
    ///  服装ID
    /// </summary>
    public int ClothingId;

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

    public ClothingData()
    {
    }
    public ClothingData(model_clothesData _sourceData)
    {
        ClothingId = _sourceData.id;
        ClothingName = _sourceData.name;
        // The raw table number is cast straight to the enum without any check.
        mAcquireCondition = (AcquireCondition)_sourceData.acquire_condition_type;
        AcquireValue = _sourceData.acquire_condition_value;
    }
}
