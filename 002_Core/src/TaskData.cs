/*
 * Holds daily task state built from the hidden_action table and converts it to and from a compact
 * saved form. A TaskData is made either fresh from a config row or from a TaskSaveData plus that
 * row, in which case the saved id and progress overlay the config and progress is clamped to the
 * target. CompareTo orders tasks by progress, highest first. TaskSaveData flattens id, progress
 * and completion into dataValue, and Parse reads them back once.
 */
using System;

//每日任务
public class TaskData : IComparable
{
    public int Id;
    protected int _logical;
    protected int _eventID;
    protected int _behaviorID;
    protected DailyType Type;
    protected DailyValueType ValueType;
    public string name;
    public int CurrentValue;
    public int TargetValue;
    public RewardData[] RewardDatas;
    public bool IsComplete;

    public TaskData()
    { }

    /// <summary>
    /// Fresh task: progress 0 and not complete, with everything else taken from the row.
    /// </summary>
    public TaskData(hidden_actionData _sourceData)
    {
        Id = _sourceData.id;
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = 0;
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        IsComplete = false;
    }

    public TaskData(TaskSaveData _saveData, hidden_actionData _sourceData)
    {
        // Parse returns early if it already ran, so callers that parsed beforehand are unaffected.
        _saveData.Parse();
        // The id comes from the save and everything else from _sourceData, so both must describe
        // the same task.
        Id = _saveData.GetId();
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = _saveData.GetCurrentValue();
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        // Example: saved progress 7 with target 5 becomes 5 and complete. IsComplete is derived
        // here; the saved completion flag is not read.
        if (CurrentValue > TargetValue)
        {
            CurrentValue = TargetValue;
        }
        IsComplete = CurrentValue == TargetValue;
    }

    public int GetLogical()
    {
        return _logical;
    }

    public int GetEventID()
    {
        return _eventID;
    }

    public int GetBehaviorID()
    {
        return _behaviorID;
    } 

    public DailyType mGetType()
    {
        return Type;
    }

    public DailyValueType GetValueType()
    {
        return ValueType;
    }

    protected float mProgress
    {
        get
        {

            // Guards the division; a target of 0 or below reads as no progress.
            if (TargetValue <= 0)
            {
                return 0;
            }
            else
            {
                return (float)CurrentValue / TargetValue;
            }
        }
    }

    public int CompareTo(object obj)
    {
        try
        {
            TaskData target = obj as TaskData;
            // A null or non-TaskData argument returns 1, placing this task after it.
            if (target == null)
            {
                return 1;
            }

            int result = mProgress.CompareTo(target.mProgress);

            // Swapping -1 and 1 reverses the float order so tasks with higher progress sort first;
            // equal progress stays 0.
            if (result == -1)
            {
                result = 1;
            }
            else if (result == 1)
            {
                result = -1;
            }
            return result;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    protected RewardData[] GetRewardDatas(string _types, string _values)
    {
        int[] arrType = StringUtils.SpliteInt(_types, StringUtils.Tag1);
        int[] arrValue = StringUtils.SpliteInt(_values, StringUtils.Tag1);
        // Types and ids pair by position and the shorter list sets the count; three types with two
        // ids give two rewards.
        int length = arrType.Length >= arrValue.Length ? arrValue.Length : arrType.Length;
        RewardData[] returnValue = new RewardData[length];
        for (int i = 0; i < length; i++)
        {
            RewardType rType = (RewardType)arrType[i];
            int value = arrValue[i];

            returnValue[i] = new RewardData();
            returnValue[i].Type = rType;
            returnValue[i].Id = value;
            // Reward types outside these five keep only Type and Id, with Name and RewardValue
            // left unset.
            switch (rType)
            {
                case RewardType.RewardExp:
                    award_emotion_valueData expData = ExcelData.Instance.Getaward_emotion_valueData(value);
                    returnValue[i].Name = expData.name;
                    returnValue[i].RewardValue = expData.correlation_value;
                    break;
                case RewardType.RewardVigor:
                    award_archaeus_valueData vigData = ExcelData.Instance.Getaward_archaeus_valueData(value);
                    returnValue[i].Name = vigData.name;
                    returnValue[i].RewardValue = vigData.correlation_value;
                    break;
                case RewardType.RewardClothing:
                    award_clothes_classifyData closData = ExcelData.Instance.Getaward_clothes_classifyData(value);
                    returnValue[i].Name = closData.name;
                    returnValue[i].RewardValue = closData.correlation_resource_id;
                    break;
                case RewardType.RewardAccompany:
                    award_scene_function_classifyData accData = ExcelData.Instance.Getaward_scene_function_classifyData(value);
                    returnValue[i].Name = accData.name;
                    returnValue[i].RewardValue = accData.correlation_id;
                    break;
                case RewardType.RewardMood:
                    award_mood_valueData moodData = ExcelData.Instance.Getaward_mood_valueData(value);
                    returnValue[i].Name = moodData.name;
                    returnValue[i].RewardValue = moodData.correlation_value;
                    break;
            }
        }
        return returnValue;
    }
}

//每日任务本地保存数据结构
public class TaskSaveData
{
    protected int Id;
    protected int CurrentValue;
    protected bool IsComplete;
    public string dataValue;
    protected bool IsParse;

    public TaskSaveData()
    { }

    public TaskSaveData(TaskData _data)
    {
        Id = _data.Id;
        CurrentValue = _data.CurrentValue;
        IsComplete = _data.IsComplete;
        SetDataValue();
    }

    public void SetDataValue()
    {
        // Fields joined by Tag1 in the order Parse reads them: id, progress, completion.
        dataValue = Id.ToString() + StringUtils.Tag1 + CurrentValue.ToString() + StringUtils.Tag1 + IsComplete.ToString();
    }

    public int GetId()
    {
        return Id;
    }

    public int GetCurrentValue()
    {
        return CurrentValue;
    }

    //根据dataValue生成数据
    public void Parse()
    {
        // Only the first successful Parse fills the fields; later calls return early.
        if (IsParse)
        {
            return;
        }
        // An empty string logs an error and leaves the fields as they were, without setting
        // IsParse.
        if (string.IsNullOrEmpty(dataValue))
        {
            Print.LogError("dataValue is null !!!");
            return;
        }
        string[] arrValue = StringUtils.SpliteString(dataValue, StringUtils.Tag1);
        int index = 0;
        // ConvertUtils.GetInt takes index by ref; the next two reads continue from whatever index
        // it leaves.
        Id = ConvertUtils.GetInt(arrValue, ref index);
        CurrentValue = ConvertUtils.GetInt(arrValue[index++]);
        IsComplete = ConvertUtils.GetBool(arrValue[index++]);
        IsParse = true;
    }
}
