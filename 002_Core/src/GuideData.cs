/*
 * Builds new-player guide task entries from the accompany guide table, either fresh or restored
 * from a save record. Each entry carries extra display text, an image name, three flow steps and
 * the player level at which the task opens. GuideSaveData is the persisted counterpart, holding
 * id, progress and completion.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class GuideData : TaskData
{
    /// <summary>
    /// Level the player must reach before the task is sent to Android; read through GetOpenLevel.
    /// </summary>
    private int OpenLevel;
    public string KeyDescribe;//关键描述
    public string ParticularDescribe;//描述
    public string PhotoExhibition;//图片
    public string SimpleFlow1;//简单流程
    public string SimpleFlow2;//简单流程
    public string SimpleFlow3;//简单流程

    public GuideData()
    {

    }

    /// <summary>
    /// Fresh entry with progress 0 and not complete.
    /// </summary>
    public GuideData(accompany_guideData _sourceData)
    {
        Id = _sourceData.id;
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        KeyDescribe = _sourceData.key_describe;
        ParticularDescribe = _sourceData.particular_describe;
        PhotoExhibition = _sourceData.photo_exhibition;
        SimpleFlow1 = _sourceData.simple_flow_1;
        SimpleFlow2 = _sourceData.simple_flow_2;
        SimpleFlow3 = _sourceData.simple_flow_3;
        OpenLevel = _sourceData.open_level;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = 0;
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        IsComplete = false;
    }

    public GuideData(GuideSaveData _saveData, accompany_guideData _sourceData)
    {
        _saveData.Parse();
        // Id and progress come from the save record; all text, level, type, target and rewards
        // come from the current table row.
        Id = _saveData.GetId();
        _logical = _sourceData.logical_relationship_id;
        _eventID = _sourceData.event_id;
        _behaviorID = _sourceData.accomplish_behavior_id;
        name = _sourceData.name;
        KeyDescribe = _sourceData.key_describe;
        ParticularDescribe = _sourceData.particular_describe;
        PhotoExhibition = _sourceData.photo_exhibition;
        SimpleFlow1 = _sourceData.simple_flow_1;
        SimpleFlow2 = _sourceData.simple_flow_2;
        SimpleFlow3 = _sourceData.simple_flow_3;
        OpenLevel = _sourceData.open_level;
        Type = (DailyType)_sourceData.task_type;
        ValueType = (DailyValueType)_sourceData.task_value_type;
        CurrentValue = _saveData.GetCurrentValue();
        TargetValue = _sourceData.task_require_value;
        RewardDatas = GetRewardDatas(_sourceData.award_function_type, _sourceData.function_type_classify);
        // Saved progress above the target is clamped, e.g. 4 against a target of 3 becomes 3 and
        // completes the task.
        if (CurrentValue > TargetValue)
        {
            CurrentValue = TargetValue;
        }
        // Completion is derived from progress, not read from the save.
        IsComplete = CurrentValue == TargetValue;
    }


    public int GetOpenLevel()
    {
        return OpenLevel;
    }
}

public class GuideSaveData : TaskSaveData
{

    public GuideSaveData()
    {

    }

    /// <summary>
    /// Copies id, progress and completion before SetDataValue is called.
    /// </summary>
    public GuideSaveData(GuideData _data)
    {
        Id = _data.Id;
        CurrentValue = _data.CurrentValue;
        IsComplete = _data.IsComplete;
        SetDataValue();
    }
}
