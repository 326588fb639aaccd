/*
 * Tracks achievement progress, keeps it in the player's saved parameters and reports it to
 * Android. ReadLocalData loads saved tiers into CurrentData, or builds every tier from the table
 * on first run. Events call the RefreshCurrentDataFromType overloads, which first feed the task,
 * guide and daily managers. Each matching incomplete tier then gains progress. A tier that reaches
 * its target grants rewards, counts toward Achievement_Finish and is replaced on Android by the
 * next tier. Unless it is a three-star tier, it is then removed. Pushes for incomplete progress
 * start only after Android's first data query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AchievementManager : BaseManager<AchievementManager>, IManager
{
    public bool VoiceMemoryClean;

    /// <summary>
    /// Set by the first Achieve_QueryData reply. Until then RefreshCurrentData saves progress for
    /// incomplete tiers but pushes nothing to Android.
    /// </summary>
    private bool CanPushData;

    /// <summary>
    /// Every tier still tracked. Completed tiers whose star level is not 3 are dropped from it.
    /// </summary>
    private List<AchievementData> CurrentData = new List<AchievementData>();

    /// <summary>
    /// Completed tiers collected during one refresh pass, removed from CurrentData after that pass.
    /// </summary>
    private List<AchievementData> removeList = new List<AchievementData>();

    public AchievementManager()
    {
    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.Achieve_QueryData, QueryDataCallBack);
    }

    /// <summary>
    /// Answers a data query with at most one entry per type and value type: the lowest-target tier,
    /// completed or not. The list is sorted by its elements' default ordering and sent only when
    /// the message asks for a reply. The first call enables progress pushes.
    /// </summary>
    private void QueryDataCallBack(AndroidMessage _message)
    {
        AndroidMessage androidMessage = new AndroidMessage();
        androidMessage.MsgId = _message.MsgId;
        List<AchievementData> list = new List<AchievementData>();
        // Type 0 is skipped, and Count's underlying value bounds the loop.
        for (int i = 1; i < DailyType.Count.GetHashCode(); i++)
        {
            AchievementData countData = GetMinValueDataHasComplete((DailyType)i, DailyValueType.Count);
            if (countData != null)
            {
                list.Add(countData);
            }
            AchievementData valueData = GetMinValueDataHasComplete((DailyType)i, DailyValueType.Vaule);
            if (valueData != null)
            {
                list.Add(valueData);
            }
        }
        list.Sort();
        androidMessage.MsgBody = JsonUtils.SerializeObject<List<AchievementData>>(list);
        if (_message.MsgBack)
        {
            Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android<AndroidMessage>(androidMessage);
        }
        CanPushData = true;
    }

    /// <summary>
    /// Rebuilds CurrentData from the player's saved JSON; with no player nothing changes. Saved
    /// entries whose id finds no table record (id 0) are dropped. The closing SaveData writes the
    /// filtered list back, so dropped entries also leave storage.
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
        List<AchievementSaveData> list = JsonUtils.DeserializeObject<List<AchievementSaveData>>(player.Param.AchieveData);
        // A missing or empty saved list is treated as a first run.
        if (list == null || list.Count == 0)
        {
            InitData();
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            AchievementSaveData achievementSaveData = list[i];
            achievementSaveData.Parse();
            achievementData achievementData = ExcelData.Instance.GetachievementData(achievementSaveData.GetId());
            if (achievementData.id != 0)
            {
                CurrentData.Add(new AchievementData(achievementSaveData, achievementData));
            }
        }
        SaveData();
    }

    /// <summary>
    /// Creates one fresh tier per table record with a non-zero id and saves them all.
    /// </summary>
    private void InitData()
    {
        if (CurrentData != null)
        {
            CurrentData.Clear();
        }
        else
        {
            CurrentData = new List<AchievementData>();
        }
        Dictionary<int, achievementData>.Enumerator enumerator = ExcelData.Instance.GetachievementDic().GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, achievementData> current = enumerator.Current;
            if (current.Value.id != 0)
            {
                CurrentData.Add(new AchievementData(current.Value));
            }
        }
        SaveData();
    }

    /// <summary>
    /// Serialises every tracked tier into save records and stores them in the player's parameters
    /// through RolePrefs. With no player it only logs.
    /// </summary>
    private void SaveData()
    {
        string achieveData = string.Empty;
        List<AchievementSaveData> list = new List<AchievementSaveData>();
        foreach (AchievementData item in CurrentData)
        {
            list.Add(new AchievementSaveData(item));
        }
        achieveData = JsonUtils.SerializeObject<List<AchievementSaveData>>(list);
        Player player = PlayerDict.player;
        if (player == null)
        {
            Print.LogError("AchievementManager SavaData() player is null!!!");
            return;
        }
        player.Param.AchieveData = achieveData;
        RolePrefs.SetParamData(player.Param);
    }

    /// <summary>
    /// Handles a completed tier: reports the finish event, shows the reward panel and applies each
    /// reward to the player. Then, if the tier has a behaviour and the player accepts its state, it
    /// plays that behaviour and resets the action state when it ends.
    /// </summary>
    private void ShowFinish(AchievementData _data)
    {
        Player player = PlayerDict.player;
        if (player == null)
        {
            Print.LogError("GetReward   player is  null   DailyRewardId is " + _data.Id);
            return;
        }
        Singleton<UnityCallAndroid>.GetInstance().PushDataBuriedToAndroid("achievement_finish", 0, "achievement_id", _data.Id.ToString());
        SingletonPanel<MainPanel>.Instance().ShowRewardPanel(_data.name, _data.RewardDatas);
        RewardData[] rewardDatas = _data.RewardDatas;
        for (int i = 0; i < rewardDatas.Length; i++)
        {
            RewardData rewardData = rewardDatas[i];
            player.SetParamData(rewardData.Type, rewardData.RewardValue);
        }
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

    private void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }

    /// <summary>
    /// Applies an amount to every tracked tier of the given type, both value types alike. It first
    /// forwards the same type and amount to the task, guide and daily managers. Nothing happens
    /// unless CharacterConfig.IsLine() is true.
    /// </summary>
    public void RefreshCurrentDataFromType(DailyType _type, int _addVaule)
    {
        if (!CharacterConfig.IsLine())
        {
            return;
        }
        BaseManager<TaskManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        BaseManager<GuideManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        BaseManager<DailyManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        // A copy is walked, as a completed tier's nested Achievement_Finish refresh may remove
        // tiers from CurrentData. Completed tiers wait in removeList until they are removed and
        // saved (so a restart does not bring them back); only then is the list cleared.
        AchievementData[] list = CurrentData.ToArray();
        for (int i = 0; i < list.Length; i++)
        {
            AchievementData _data = list[i];
            if (_data.mGetType() == _type)
            {
                RefreshCurrentData(ref _data, _addVaule);
            }
        }
        for (int j = 0; j < removeList.Count; j++)
        {
            CurrentData.Remove(removeList[j]);
            // Storage is rewritten after each removal.
            SaveData();
        }
        removeList.Clear();
    }

    /// <summary>
    /// Same as the two-argument overload, but it touches only tiers whose value type also matches.
    /// The other managers still receive only the type and amount.
    /// </summary>
    public void RefreshCurrentDataFromType(DailyType _type, DailyValueType _vauleType, int _addVaule)
    {
        if (!CharacterConfig.IsLine())
        {
            return;
        }
        BaseManager<TaskManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        BaseManager<GuideManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        BaseManager<DailyManager>.Instance().RefreshCurrentDataFromType(_type, _addVaule);
        AchievementData[] list = CurrentData.ToArray();
        for (int i = 0; i < list.Length; i++)
        {
            AchievementData _data = list[i];
            if (_data.mGetType() == _type && _data.GetValueType() == _vauleType)
            {
                RefreshCurrentData(ref _data, _addVaule);
            }
        }
        for (int j = 0; j < removeList.Count; j++)
        {
            CurrentData.Remove(removeList[j]);
            SaveData();
        }
        removeList.Clear();
    }

    /// <summary>
    /// Maps a voice intent to one counted event by substring. The first matching check wins, so an
    /// intent containing both open and call counts as open.
    /// </summary>
    public void RefreshCurrentDataFromIntent(string intent, string value)
    {
        if (intent.Contains("open"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_OpenApp, 1);
            return;
        }
        if (intent.Contains("call"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_Phone, 1);
            return;
        }
        // A clear intent only marks the next memory cleaning as voice-driven.
        // RefreshMemoryClearData reads the flag and resets it.
        if (intent.Contains("clear"))
        {
            VoiceMemoryClean = true;
            return;
        }
        // uninstall contains install, so it is excluded here and caught by the next check.
        if (intent.Contains("install") && !intent.Contains("uninstall"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_InstallApp, 1);
            return;
        }
        if (intent.Contains("uninstall"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_UninstallApp, 1);
            return;
        }
        if (intent.Contains("volume"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_Volume, 1);
            return;
        }
        if (intent.Contains("light"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_ScreenLight, 1);
            return;
        }
        // The flashlight counts only for a set intent whose value includes flashlight_on.
        if (intent.Contains("set") && value.Contains("flashlight_on"))
        {
            RefreshCurrentDataFromType(DailyType.Voice_FlashLight, 1);
        }
    }

    /// <summary>
    /// Records one memory cleaning: the amount goes to the Vaule tiers and one goes to the Count
    /// tiers. Both use the voice type if a clear intent set the flag, otherwise the manual type.
    /// </summary>
    public void RefreshMemoryClearData(int _addVaule)
    {
        if (VoiceMemoryClean)
        {
            VoiceMemoryClean = false;
            RefreshCurrentDataFromType(DailyType.Voice_ClearUpMemory, DailyValueType.Vaule, _addVaule);
            RefreshCurrentDataFromType(DailyType.Voice_ClearUpMemory, DailyValueType.Count, 1);
            return;
        }
        RefreshCurrentDataFromType(DailyType.Manual_ClearUpMemory, DailyValueType.Vaule, _addVaule);
        RefreshCurrentDataFromType(DailyType.Manual_ClearUpMemory, DailyValueType.Count, 1);
    }

    /// <summary>
    /// Adds progress to one tier, capped at its target, unless the tier is null or already
    /// complete.
    /// </summary>
    private void RefreshCurrentData(ref AchievementData _data, int _addVaule)
    {
        if (!CharacterConfig.IsLine())
        {
            return;
        }
        if (_data != null && !_data.IsComplete)
        {
            // These two types take the amount as the new absolute value instead of adding it. With
            // target 30 and current 10, an amount of 25 gives 25 here; other types would give 30
            // (10 + 25, capped).
            if (_data.mGetType() == DailyType.AcquaintanceDay || _data.mGetType() == DailyType.RelationStar)
            {
                _data.CurrentValue = ((_addVaule <= _data.TargetValue) ? _addVaule : _data.TargetValue);
            }
            else
            {
                _data.CurrentValue = ((_data.CurrentValue + _addVaule <= _data.TargetValue) ? (_data.CurrentValue + _addVaule) : _data.TargetValue);
            }
            _data.IsComplete = (_data.CurrentValue == _data.TargetValue);
            _data.Star = _data.GetShowStar();
            if (_data.IsComplete)
            {
                // Finishing a tier also counts toward the Achievement_Finish type, itself included.
                RefreshCurrentDataFromType(DailyType.Achievement_Finish, 1);
                ShowFinish(_data);
                // Runs after ShowFinish. It may queue the tier in removeList, which the calling
                // overload empties after its pass.
                UpdataToAndroid(_data);
            }
            else if (CanPushData)
            {
                Singleton<UnityCallAndroid>.GetInstance().PushDataToAndroid(DataType.Achievement, _data.Id, _data.CurrentValue, _data.IsComplete);
            }
            SaveData();
        }
    }

    /// <summary>
    /// For a tier whose star level is not 3, sends Android the lowest-target incomplete tier of the
    /// same type and value type as its replacement, or nothing if all are done. The finished tier
    /// is then queued for removal. A three-star tier stays tracked and is sent itself.
    /// </summary>
    private void UpdataToAndroid(AchievementData _data)
    {
        if (_data.GetTargetStar() != 3)
        {
            AchievementData minValueData = GetMinValueData(_data.mGetType(), _data.GetValueType());
            if (minValueData != null)
            {
                Singleton<UnityCallAndroid>.GetInstance().UpdataAchievementList(_data.Id, minValueData);
            }
            removeList.Add(_data);
        }
        else
        {
            Singleton<UnityCallAndroid>.GetInstance().UpdataAchievementList(_data.Id, _data);
        }
    }

    /// <summary>
    /// Returns the incomplete tier with the smallest target for the type and value type, or null.
    /// On equal targets the earlier tier in CurrentData wins because the comparison is strict.
    /// </summary>
    private AchievementData GetMinValueData(DailyType _type, DailyValueType _valueType)
    {
        int minTarget = int.MaxValue;
        AchievementData result = null;
        foreach (AchievementData item in CurrentData)
        {
            if (item.mGetType() == _type && item.GetValueType() == _valueType && !item.IsComplete && minTarget > item.TargetValue)
            {
                minTarget = item.TargetValue;
                result = item;
            }
        }
        return result;
    }

    /// <summary>
    /// Same search as GetMinValueData, but completed tiers count too.
    /// </summary>
    private AchievementData GetMinValueDataHasComplete(DailyType _type, DailyValueType _valueType)
    {
        int minTarget = int.MaxValue;
        AchievementData result = null;
        foreach (AchievementData item in CurrentData)
        {
            if (item.mGetType() == _type && item.GetValueType() == _valueType && minTarget > item.TargetValue)
            {
                minTarget = item.TargetValue;
                result = item;
            }
        }
        return result;
    }

    /// <summary>
    /// The explicit interface members forward to the class's own Reset and Clear.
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
