/*
 * Keeps the guide tasks, one per DailyType, persisted as JSON in player.Param.GuideData.
 * ReadLocalData restores the saved set or, on first run, builds one entry for every table row.
 * Android queries receive only tasks whose open level the player has reached. Progress arrives
 * through RefreshCurrentDataFromType and is capped, rewarded, pushed and saved much as for daily
 * tasks. Finish reports whether every task is complete, which DailyManager requires before
 * counting daily progress. The update that completes the last task swaps the Guide left card for
 * the Daily one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideManager : BaseManager<GuideManager>, IManager
{
    /// <summary>
    /// Cache for mPlayer; once set it is kept even if PlayerDict.player later changes.
    /// </summary>
    private Player _player;

    /// <summary>
    /// 当前的日常 数据
    /// </summary>
    public Dictionary<DailyType, GuideData> CurrentData = new Dictionary<DailyType, GuideData>();

    bool CanPushData = false;//这里设置一个标记位  安卓这里还没有调取这个接口  可能会出现中途保存状态  因此这里在请求完数据之后在监听保存状态

    public GuideManager()
    {

    }

    Player mPlayer
    {
        get
        {
            if (_player == null)
            {
                _player = PlayerDict.player;
            }
            return _player;
        }
    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.Guide_QueryData, QueryDataCallBack);
    }

    /// <summary>
    /// 查询新手引导 数据
    /// </summary>
    /// <param name="_message"></param>
    void QueryDataCallBack(AndroidMessage _message)
    {
        AndroidMessage msg = new AndroidMessage();
        msg.MsgId = _message.MsgId;
        List<GuideData> mResult = new List<GuideData>();

        foreach (KeyValuePair<DailyType, GuideData> item in CurrentData)
        {
            // Tasks above the player's level are withheld from the reply but stay in CurrentData
            // and still count toward Finish.
            if (item.Value.GetOpenLevel() <= mPlayer.Property.Level)
            {
                mResult.Add(item.Value);
            }

        }

        msg.MsgBody = JsonUtils.SerializeObject<List<GuideData>>(mResult);

        if (_message.MsgBack)
        {
            UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
        }
        // Set after any query, enabling later progress pushes.
        CanPushData = true;
    }

    /// <summary>
    /// 读取本地数据
    /// </summary>
    public void ReadLocalData()
    {
        Player player = PlayerDict.player;

        if (player == null)
        {
            Print.LogError("player is null");
            return;
        }
        CurrentData.Clear();

        List<GuideSaveData> currentSave = JsonUtils.DeserializeObject<List<GuideSaveData>>(player.Param.GuideData);

        // A missing or empty save is treated as the first run and gets one entry per table row.
        if (currentSave == null || currentSave.Count == 0)
        {//如果是 第一次存储
            InitData();
        }
        else
        {
            for (int i = 0; i < currentSave.Count; i++)
            {
                GuideSaveData saveData = currentSave[i];
                saveData.Parse();
                accompany_guideData sourceData = ExcelData.Instance.Getaccompany_guideData(saveData.GetId());
                if (sourceData.id != 0)
                {
                    GuideData _data = new GuideData(saveData, sourceData);
                    // When two saved entries share a type, the first is kept and the later one is
                    // logged and dropped.
                    if (CurrentData.ContainsKey(_data.mGetType()))
                    {
                        Print.Log("重复的引导数据  ID :" + sourceData.id, Color.red);
                    }
                    else
                    {
                        CurrentData.Add(_data.mGetType(), _data);
                    }
                }
            }
            // Table rows missing from the save are not added here; saving right after loading
            // rewrites the stored list without the dropped entries.
            SaveData();
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    private void SaveData()
    {
        string saveData = string.Empty;
        List<GuideSaveData> _saveData = new List<GuideSaveData>();

        foreach (KeyValuePair<DailyType, GuideData> item_Value in CurrentData)
        {
            GuideSaveData _data = new GuideSaveData(item_Value.Value);
            _saveData.Add(_data);
        }
        saveData = JsonUtils.SerializeObject(_saveData);
        Player player = PlayerDict.player;

        if (player == null)
        {
            Print.LogError("DailyManager SavaData() player is null!!!");
            return;
        }
        player.Param.GuideData = saveData;
        RolePrefs.SetParamData(player.Param);
    }

    /// <summary>
    /// 重置日常数据
    /// </summary>
    void InitData()
    {
        if (CurrentData != null)
        {

            CurrentData.Clear();
        }
        else
        {
            CurrentData = new Dictionary<DailyType, GuideData>();
        }
        // One entry per table row; Add throws if two rows share a task_type.
        foreach (KeyValuePair<int, accompany_guideData> item in ExcelData.Instance.Getaccompany_guideDic())
        {
            GuideData _data = new GuideData(item.Value);
            CurrentData.Add(_data.mGetType(), _data);
        }
        SaveData();
    }


    /// <summary>
    /// 通过任务类型刷新一次任务数据
    /// </summary>
    /// <param name="_type">任务类型</param>
    /// <param name="_addVaule">增加值</param>
    public void RefreshCurrentDataFromType(DailyType _type, int _addVaule)
    {
        // Unlike the daily version, no other manager's state gates this; only IsLine() does.
        if (!CharacterConfig.IsLine())
        {
            return;
        }
        if (CurrentData.ContainsKey(_type))
        {
            RefreshCurrentData(CurrentData[_type], _addVaule);
        }
    }

    private void RefreshCurrentData(GuideData data, int _addVaule)
    {
        // Completed tasks take no further progress.
        if (data != null && !data.IsComplete)
        {
            // Example: current 1, add 5, target 3 gives 3 and completes the task.
            data.CurrentValue = data.CurrentValue + _addVaule > data.TargetValue ? data.TargetValue : (data.CurrentValue + _addVaule);
            data.IsComplete = data.CurrentValue == data.TargetValue;

            if (data.IsComplete)
            {//完成了  需要进行反馈
                //添加 累积成就
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Guide_Finish, DailyValueType.Vaule, 1);
                ShowFinish(data);
            }

            if (CanPushData)
            {
                UnityCallAndroid.GetInstance().PushDataToAndroid(DataType.Guide, data.Id, data.CurrentValue, data.IsComplete);
            }

            SaveData();

            // Reached only for a task that was incomplete, so Finish turns true here only on the
            // update that completes the last task, and the card swap runs then.
            if (Finish())
            {
                BaseManager<LevelOpenManger>.Instance().AddLeftCard(OpenPanel.Daily);
                BaseManager<LevelOpenManger>.Instance().RemoveLeftCard(OpenPanel.Guide);
            }
        }
    }

    /// <summary>
    /// 联通GC层 弹出奖励面板
    /// </summary>
    /// <param name="_data"></param>
    void ShowFinish(GuideData _data)
    {
        Player player = PlayerDict.player;
        if (player == null)
        {
            Print.LogError("GetReward   player is  null   DailyRewardId is " + _data.Id);
            return;
        }

        UnityCallAndroid.GetInstance().PushDataBuriedToAndroid("accompany_guidance_task_finish", 0,
             new string[] { "id", _data.Id.ToString() });

        SingletonPanel<MainPanel>.Instance().ShowRewardPanel(_data.name, _data.RewardDatas);

        for (int i = 0; i < _data.RewardDatas.Length; i++)
        {
            player.SetParamData(_data.RewardDatas[i].Type, _data.RewardDatas[i].RewardValue);
        }

        // The completion behavior is optional: a non-positive id or a refused state switch skips
        // it after rewards are granted.
        if (_data.GetBehaviorID() <= 0)
        {
            return;
        }

        if (!PlayerManager.SetState(_data.GetLogical()))
        {
            return;
        }
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(_data.GetBehaviorID(), BehaViorFinishCallBack);


    }

    /// <summary>
    /// 表现结束回调
    /// </summary>
    void BehaViorFinishCallBack()
    {
        //状态复原
        PlayerManager.RestActionState();
    }


    /// <summary>
    /// 新手完成
    /// </summary>
    /// <returns></returns>
    public bool Finish()
    {
        // Returns true when CurrentData is empty, so daily progress is not blocked before
        // ReadLocalData has run.
        foreach (var item in CurrentData)
        {
            if (!item.Value.IsComplete)
            {
                return false;
            }
        }
        return true;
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
