/*
 * Keeps one daily task per DailyType and stores them as JSON in the player's parameters.
 * ReadLocalData rebuilds tasks from that save, or calls ResetData for a fresh set from the
 * hidden_action table; both paths end in SaveData. RefreshCurrentDataFromType adds progress, and a
 * task that reaches its target pays its rewards and may play a behavior that holds the action
 * state until it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : BaseManager<TaskManager>, IManager
{
    /// <summary>
    /// Keyed by task type, so Dictionary.Add throws if two tasks share a type.
    /// </summary>
    public Dictionary<DailyType, TaskData> CurrentData = new Dictionary<DailyType, TaskData>();


    public void Init()
    {

    }

    public void ReadLocalData()
    {
        Player mPlayer = PlayerDict.player;
        if (mPlayer == null)
        {
            Print.LogError("player is null");
            return;
        }
        CurrentData.Clear();
        string data = mPlayer.Param.TaskData;
        List<TaskSaveData> listData = JsonUtils.DeserializeObject<List<TaskSaveData>>(data);
        // A null or empty list means nothing has been saved yet, so a fresh set is built and
        // saved.
        if (listData == null || listData.Count == 0) //第一次登陆 初始化数据并保存
        {
            ResetData();
        }
        else
        {
            for (int i = 0; i < listData.Count; i++)
            {
                TaskSaveData saveData = listData[i];
                saveData.Parse();
                hidden_actionData _sourceData = ExcelData.Instance.Gethidden_actionData(saveData.GetId());
                // Saved tasks whose id has no config row (id 0) are dropped, and the SaveData
                // below writes the list without them.
                if (_sourceData.id != 0)
                {
                    TaskData taskData = new TaskData(saveData, _sourceData);
                    CurrentData.Add(taskData.mGetType(), taskData);
                }
            }

            SaveData();
        }
    }

    private void SaveData()
    {
        string value = string.Empty;
        List<TaskSaveData> listData = new List<TaskSaveData>();
        foreach (var item in CurrentData)
        {
            // Each task goes through TaskSaveData so that its dataValue carries id, progress and
            // completion.
            TaskSaveData saveData = new TaskSaveData(item.Value);
            listData.Add(saveData);
        }
        value = JsonUtils.SerializeObject<List<TaskSaveData>>(listData);
        Player mPlayer = PlayerDict.player;
        if (mPlayer == null)
        {
            Print.LogError("DailyManager SavaData() player is null!!!");
            return;
        }
        mPlayer.Param.TaskData = value;
        RolePrefs.SetParamData(mPlayer.Param);
    }

    public void ResetData()
    {
        if (CurrentData != null)
        {
            CurrentData.Clear();
        }
        else
        {
            CurrentData = new Dictionary<DailyType, TaskData>();
        }
        //重置每日任务数据
        Dictionary<int, hidden_actionData>.Enumerator enumerator = ExcelData.Instance.Gethidden_actionDic().GetEnumerator();
        while (enumerator.MoveNext())
        {
            TaskData taskData = new TaskData(enumerator.Current.Value);
            CurrentData.Add(taskData.mGetType(), taskData);
        }

        SaveData();
    }

    public void RefreshCurrentDataFromType(DailyType _type, int _addVaule)
    {
        // Progress only counts when CharacterConfig.IsLine() is true; otherwise the call does
        // nothing.
        if (!CharacterConfig.IsLine())
           
        {
            return;
        }

        if (CurrentData.ContainsKey(_type))
        {
            RefreshCurrentData(CurrentData[_type], _addVaule);
        }
    }

    private void RefreshCurrentData(TaskData data, int _addVaule)
    {
        if (data != null && !data.IsComplete)
        {
           
            // Example: progress 3, target 5, adding 4 gives 5 and completes the task; completed
            // tasks are skipped, so later calls do not pay the rewards again.
            data.CurrentValue = data.CurrentValue + _addVaule > data.TargetValue ? data.TargetValue : data.CurrentValue + _addVaule;
            data.IsComplete = data.CurrentValue == data.TargetValue;

            if (data.IsComplete)
            {
                ShowFinish(data);
            }
            // Saves after every accepted change, whether or not the task completed.
            SaveData();
        }
    }

    private void ShowFinish(TaskData _data)
    {
        Player mPlayer = PlayerDict.player;
        if (mPlayer == null)
        {
            Print.LogError("GetReward   player is  null   DailyRewardId is " + _data.Id);
            return;
        }
        // Rewards are applied before the behavior check, so they are given even if the behavior
        // below is skipped.
        SingletonPanel<MainPanel>.Instance().ShowRewardPanel(_data.name, _data.RewardDatas);
        for (int i = 0; i < _data.RewardDatas.Length; i++)
        {
            mPlayer.SetParamData(_data.RewardDatas[i].Type, _data.RewardDatas[i].RewardValue);
        }

        // A behavior id of 0 or below means the task has no completion behavior; a refused action
        // state skips it silently.
        if (_data.GetBehaviorID() <= 0) return;
        bool bCanPlay = PlayerManager.SetState(_data.GetLogical());
        if (!bCanPlay) return;
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(_data.GetBehaviorID(), BehaViorFinishCallBack);
    }

    private void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }
    

    void IManager.Reset()
    {
        Reset();
    }

    void IManager.Clear()
    {
        Clear();
    }
}
