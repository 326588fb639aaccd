/*
 * Keeps the day's six daily tasks, one per DailyType, persisted as JSON in player.Param.DailyData.
 * ReadLocalData restores them or picks a fresh set. A self-rearming 60-second timer runs
 * CheckTime, which moves the stored year, day and hour forward and rerolls the tasks when the day
 * changes. Progress arrives through RefreshCurrentDataFromType, is capped at the target, grants
 * rewards on completion and is saved after each change. It is pushed to Android only once Android
 * has queried the list. A separate 600-second timer re-enables the platform button on MainPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DailyManager : BaseManager<DailyManager>, IManager
{
    SecondUpdateTimer RefreshTimer;
    SecondUpdateTimer PlatformRefreshTimer;

    /// <summary>
    /// 年
    /// </summary>
    int mYear;
    /// <summary>
    /// 天
    /// </summary>
    int mDayOfYear;
    /// <summary>
    /// （下一次获取数据的时间）/秒   当此时间到达时验证一次数据
    /// </summary>
    int RefreshTime = 60;
    /// <summary>
    /// （十分钟刷新一次断网状态  防止玩家离线后又回到游戏）/ 十分钟  
    /// </summary>
    int PlatformRefreshTime = 600;
    /// <summary>
    /// 小时
    /// </summary>
    int mHour;

    DateTime nowTime = DateTime.Now;

    /// <summary>
    /// 当前的日常 数据
    /// </summary>
    public Dictionary<DailyType, DailyData> CurrentData = new Dictionary<DailyType, DailyData>();

    /// <summary>
    /// Also cleared when CheckTime rerolls the tasks, so pushes resume only after Android queries
    /// the new set.
    /// </summary>
    bool CanPushData = false;//这里设置一个标记位  安卓这里还没有调取这个接口  可能会出现中途保存状态  因此这里在请求完数据之后在监听保存状态

    public DailyManager()
    {

    }

    /// <summary>
    /// Init starts both timers but loads no tasks; ReadLocalData has to be called once
    /// PlayerDict.player exists.
    /// </summary>
    public void Init()
    {

        MessageFactory.RegisterMessageCallback(MessageID.Daily_QueryData, QueryDataCallBack);

        InitTimeData();
    }

    void InitTimeData()
    {
        SetRefreshTime();
        SetPlatformRefreshTime();
    }

    void SetRefreshTime()
    {
        RefreshTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, RefreshTime, RefreshTimer) as SecondUpdateTimer;
        RefreshTimer.End = TimeEnd;
    }

    void TimeEnd(CountDownTimer _cdTimer)
    {
        // The timer re-arms before CheckTime runs, so the check repeats every RefreshTime seconds
        // even when CheckTime returns early.
        RefreshTimer = null;
        SetRefreshTime();
        CheckTime();
    }

    void SetPlatformRefreshTime()
    {
        PlatformRefreshTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, PlatformRefreshTime, PlatformRefreshTimer) as SecondUpdateTimer;
        PlatformRefreshTimer.End = PlatformTimeEnd;
    }

    void PlatformTimeEnd(CountDownTimer _cdTimer)
    {
        // Re-arms itself each time, so the platform button is re-enabled every PlatformRefreshTime
        // seconds.
        PlatformRefreshTimer = null;
        SetPlatformRefreshTime();
        SingletonPanel<MainPanel>.Instance().SetPlatformButton(true);
    }

    /// <summary>
    /// 查询日常数据
    /// </summary>
    /// <param name="_message"></param>
    void QueryDataCallBack(AndroidMessage _message)
    {
        AndroidMessage msg = new AndroidMessage();
        msg.MsgId = _message.MsgId;
        // Sends every current task, in dictionary order, as one JSON list.
        List<DailyData> mResult = new List<DailyData>(CurrentData.Values);

        string body = JsonUtils.SerializeObject< List<DailyData>>(mResult);

        msg.MsgBody = body;

        if (_message.MsgBack)
        {
            UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
        }
        // Set even when no reply was requested, which enables later progress pushes.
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

        mYear = player.Param.Year;
        mDayOfYear = player.Param.DayOfYear;
        mHour = player.Param.Hour;

        CurrentData.Clear();

        string savaData = player.Param.DailyData;
        List<DailySaveData> currentSave = JsonUtils.DeserializeObject<List<DailySaveData>>(savaData);

        // A missing or empty save is treated as the first run and gets a freshly picked set.
        if (currentSave == null || currentSave.Count == 0)
        {//如果是 第一次存储
            ResetData();
        }
        else
        {
            for (int i = 0; i < currentSave.Count; i++)
            {
                DailySaveData saveData = currentSave[i];
                saveData.Parse();
                everydayData sourceData = ExcelData.Instance.GeteverydayData(saveData.GetId());
                // Saved tasks whose id has no table row (id 0) are dropped; Add throws if two
                // saved tasks share a type.
                if (sourceData.id != 0)
                {
                    DailyData _data = new DailyData(saveData, sourceData);
                    CurrentData.Add(_data.mGetType(), _data);
                }
            }
            // Dropped tasks are replaced with random new ones so the set is back to six before it
            // is saved.
            if (CurrentData.Count < 6)
            {
                AutoAddData();
            }
            SaveData();
        }
    }


    /// <summary>
    /// 保存数据
    /// </summary>
    private void SaveData()
    {
        string saveData = string.Empty;
        List<DailySaveData> _saveData = new List<DailySaveData>();

        foreach (KeyValuePair<DailyType, DailyData> item_Value in CurrentData)
        {
            DailySaveData _data = new DailySaveData(item_Value.Value);
            _saveData.Add(_data);
        }

        saveData = JsonUtils.SerializeObject(_saveData);
        Player player = PlayerDict.player;

        // Without a player the serialized list is discarded and nothing is stored.
        if (player == null)
        {
            Print.LogError("DailyManager SavaData() player is null!!!");
            return;
        }

        player.Param.DailyData = saveData;
        RolePrefs.SetParamData(player.Param);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void OpenDailyView()
    {
        // Asks Android to open the daily view, with an empty body.
        AndroidMessage _msg = new AndroidMessage();
        _msg.MsgId = MessageID.Daily_OpenView;
        UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(_msg);
    }

    /// <summary>
    /// 检测时间
    /// </summary>
    void CheckTime()
    {
        // Nothing here, including the day rollover, happens while CharacterConfig.IsLine() is
        // false.
        if (!CharacterConfig.IsLine())
            return;

        nowTime = System.DateTime.Now;
        int _year = nowTime.Year;
        int _day = nowTime.DayOfYear;
        int _hour = nowTime.Hour;

        bool _yearTag = false;
        bool _dayTag = false;
        bool _hourTag = false;//小时

        Player player = PlayerDict.player;

        if (player == null)
            return;

        // Passes 1 for AccompanyTimeType on every tick that gets past the checks above.
        player.SetParamValue(ParamType.AccompanyTimeType, 1);

        // The checks cascade. A new year forces the day update even when the day number is
        // smaller, e.g. stored day 365 and now day 1. A new day likewise forces the hour update,
        // e.g. stored hour 23 and now hour 0.
        if (_year > player.Param.Year)
        {
            player.SetParamValue(ParamType.YearType, _year);
            _yearTag = true;
        }

        if (_yearTag || _day > player.Param.DayOfYear)
        {
            player.SetParamValue(ParamType.DayType, _day);
            player.SetParamValue(ParamType.TouchCount, 0);
            player.SetParamValue(ParamType.AccompanyDayType,1);
            _dayTag = true;
        }

        if (_dayTag || _hour > player.Param.Hour)
        {
            player.SetParamValue(ParamType.Hour, _hour);
            _hourTag = true;
        }

        // A new day rerolls the tasks, tells Android to refresh with an empty body, updates the
        // acquaintance-day count and resets TaskManager's data.
        if (_dayTag)
        {//如果 天数发生了变化  刷新日常数据
            CanPushData = false;
            ResetData();
            AndroidMessage msg = new AndroidMessage();
            UnityCallAndroid.GetInstance().WrapAndroidMsg(MessageID.Daily_RefreshData, string.Empty, msg);
            UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
            player.SetParamValue(ParamType.AcquaintanceDayType, player.Property.GetAcquaintanceDays());
            BaseManager<TaskManager>.Instance().ResetData();
        }

        // Hour changes, including those forced by a new day, also update the acquaintance-day
        // count.
        if (_hourTag)
        {
            player.SetParamValue(ParamType.AcquaintanceDayType, player.Property.GetAcquaintanceDays());
        }
    }

    /// <summary>
    /// 重置日常数据
    /// </summary>
    void ResetData()
    {
        // Clears in place when possible, then refills to six and saves at once.
        if (CurrentData != null)
        {
            CurrentData.Clear();
        }
        else
        {
            CurrentData = new Dictionary<DailyType, DailyData>();
        }
        AutoAddData();
        SaveData();
    }

    /// <summary>
    /// 自动添加数据
    /// </summary>
    void AutoAddData()
    {
        // For this enum GetHashCode yields its numeric value, the upper bound for the draw below.
        int length = DailyType.Count.GetHashCode();
        // The loop ends only when six distinct types have table rows, so at least six types
        // between 1 and Count-1 need a row in the everyday table.
        while (CurrentData.Count < 6)
        {
            // Integer Random.Range excludes the upper bound, so types 1 to Count-1 are drawn and 0
            // is never chosen.
            int randomType = UnityEngine.Random.Range(1, length);
            DailyType mType = (DailyType)randomType;
            if (!CurrentData.ContainsKey(mType))
            {
                everydayData sourceData = GetEveryDayData(mType);
                if (sourceData.id != 0)
                {
                    DailyData _data = new DailyData(sourceData);
                    CurrentData.Add(mType, _data);
                }
            }
        }
    }

    /// <summary>
    /// 通过任务类型刷新一次任务数据
    /// </summary>
    /// <param name="_type">任务类型</param>
    /// <param name="_addVaule">增加值</param>
    public void RefreshCurrentDataFromType(DailyType _type, int _addVaule)
    {
        // Daily progress is ignored until every guide task is complete and while IsLine() is
        // false; types not in today's set are ignored too.
        if (!BaseManager<GuideManager>.Instance().Finish())
        {//新手任务未做完 无法刷新日常
            return;
        }
        if (!CharacterConfig.IsLine())
        {
            return;
        }
        if (CurrentData.ContainsKey(_type))
        {
            RefreshCurrentData(CurrentData[_type], _addVaule);
        }
    }

    private void RefreshCurrentData(DailyData data, int _addVaule)
    {
        // Completed tasks take no further progress, so completion rewards are granted once per
        // task.
        if (data != null && !data.IsComplete)
        {
            // Progress is capped at the target: current 3, add 4, target 5 gives 5 and marks the
            // task complete.
            data.CurrentValue = data.CurrentValue + _addVaule > data.TargetValue ? data.TargetValue : (data.CurrentValue + _addVaule);
            data.IsComplete = data.CurrentValue == data.TargetValue;

            if (data.IsComplete)
            {//完成了  需要进行反馈
                //添加 累积成就
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Daily_Finish, DailyValueType.Vaule, 1);
                ShowFinish(data);
            }

            if (CanPushData)
            {
                UnityCallAndroid.GetInstance().PushDataToAndroid(DataType.Daily, data.Id, data.CurrentValue, data.IsComplete);
            }

            // Saves after every accepted update, whether or not it was pushed.
            SaveData();
        }
    }

    /// <summary>
    /// 获取对应类型的excel 数据
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    everydayData GetEveryDayData(DailyType _type)
    {
        // Returns the first row whose task_type equals the enum's numeric value, or a default row
        // that callers test against id 0.
        int type = _type.GetHashCode();
        foreach (KeyValuePair<int, everydayData> item in ExcelData.Instance.GeteverydayDic())
        {
            if (item.Value.task_type == type)
                return item.Value;
        }
        return new everydayData();
    }

    /// <summary>
    /// 联通GC层 弹出奖励面板
    /// </summary>
    /// <param name="_data"></param>
    void ShowFinish(DailyData _data)
    {
        Player player = PlayerDict.player;
        if (player == null)
        {
            Print.LogError("GetReward   player is  null   DailyRewardId is " + _data.Id);
            return;
        }

        // Analytics event for Android carrying the task id.
        UnityCallAndroid.GetInstance().PushDataBuriedToAndroid("daily_task_finish", 0,
             new string[] { "task_id", _data.Id.ToString() });

        SingletonPanel<MainPanel>.Instance().ShowRewardPanel(_data.name, _data.RewardDatas);

        // Rewards are granted after the panel is shown, by passing each reward's Type and
        // RewardValue to SetParamData.
        for (int i = 0; i < _data.RewardDatas.Length; i++)
        {
            player.SetParamData(_data.RewardDatas[i].Type, _data.RewardDatas[i].RewardValue);
        }
        // The completion behavior is optional: a non-positive id or a refused state switch skips
        // it, with rewards already granted.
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
    /// Explicit interface member; the unqualified call binds to the non-interface Reset.
    /// </summary>
    void IManager.Reset()
    {
        Reset();
    }

    void IManager.Clear()
    {
        Clear();
    }
}
