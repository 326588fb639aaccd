/*
 * Builds daily task entries from an everyday table row, either fresh or restored from a saved
 * record, and defines the save record that mirrors an entry's id, progress and completion.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class DailyData : TaskData
{
    public string key_describe;//关键描述
    public string particular_describe;//描述
    public string Whisper_describe;//密语
    public DailyData()
    {
    }
    /// <summary>
    /// Fresh task: progress starts at 0 and the entry is not complete; every other field comes from
    /// the table row.
    /// </summary>
    public DailyData(everydayData _sourceData)
    {
        Id = _sourceData.id;
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        key_describe = _sourceData.key_describe;
        particular_describe = _sourceData.particular_describe;
        Whisper_describe = _sourceData.Whisper_describe;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = 0;
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        IsComplete = false;
    }

    public DailyData(DailySaveData _saveData, everydayData _sourceData)
    {
        // Only the id and progress come from the save record; all text, type, target and rewards
        // come from the current table row.
        _saveData.Parse();
        Id = _saveData.GetId();
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        key_describe = _sourceData.key_describe;
        particular_describe = _sourceData.particular_describe;
        Whisper_describe = _sourceData.Whisper_describe;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = _saveData.GetCurrentValue();
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        // Saved progress is clamped to the target, so a saved 7 against a target of 5 loads as 5
        // and counts as complete.
        if (CurrentValue > TargetValue)
        {
            CurrentValue = TargetValue;
        }
        // Completion is recomputed from progress rather than read from the save record.
        IsComplete = CurrentValue == TargetValue;
    }
}

public class DailySaveData : TaskSaveData
{
    public DailySaveData()
    {
    }

    /// <summary>
    /// Copies id, progress and completion from the live entry before calling SetDataValue.
    /// </summary>
    public DailySaveData(DailyData _data)
    {
        Id = _data.Id;
        CurrentValue = _data.CurrentValue;
        IsComplete = _data.IsComplete;
        SetDataValue();
    }
}
