using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Reacts to charging events from the host with behaviours and credits charging time to
/// achievements.
/// </summary>
public class ChargingManager : BaseManager<ChargingManager>, IManager
{
    private bool StartCharging;

    private float StartTime;

    public ChargingManager()
    {
    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(9011, ChargingStart);
        MessageFactory.RegisterMessageCallback(9012, Full);
        MessageFactory.RegisterMessageCallback(9013, Notify20);
        MessageFactory.RegisterMessageCallback(9014, Notify10);
        MessageFactory.RegisterMessageCallback(9015, Notify5);
    }

    public void ChargingStart(AndroidMessage msg)
    {
        // Only the first start event records the start time, so repeated start messages do not
        // reset it.
        if (!StartCharging)
        {
            StartCharging = true;
            StartTime = UnityEngine.Time.realtimeSinceStartup;
        }
        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Cancel_Charging, DailyValueType.Count, 1);
        ParseChargeData(ChargeType.Start);
    }

    public void ChargingEnd()
    {
        if (StartCharging)
        {
            StartCharging = false;
            float num = UnityEngine.Time.realtimeSinceStartup - StartTime;
            // One second is taken off the elapsed time; for example 4.7 s becomes 3, and nothing
            // is credited for under 2 s.
            int num2 = (int)num - 1;
            if (num2 > 0)
            {
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Cancel_Charging, DailyValueType.Vaule, num2);
            }
        }
    }

    private void ParseChargeData(ChargeType _type)
    {
        if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
        {
            return;
        }
        chargeData data = GetData(_type);
        int behaviorValue = BehaviorUtil.GetBehaviorValue(data.behavior_proportion_genre, data.behavior_proportion, data.behavior_id);
        if (behaviorValue <= 0)
        {
            return;
        }
        bool flag = PlayerManager.SetState(data.logical_relationship_id);
        if (!flag)
        {
            return;
        }
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(behaviorValue, BehaViorFinishCallBack);
    }

    private void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }

    public void Full(AndroidMessage msg)
    {
        ParseChargeData(ChargeType.Full);
    }

    public void Notify20(AndroidMessage msg)
    {
        ParseChargeData(ChargeType.Value20);
    }

    public void Notify10(AndroidMessage msg)
    {
        ParseChargeData(ChargeType.Value10);
    }

    public void Notify5(AndroidMessage msg)
    {
        ParseChargeData(ChargeType.Value5);
    }

    private chargeData GetData(ChargeType _type)
    {
        Dictionary<int, chargeData>.Enumerator enumerator = ExcelData.Instance.GetchargeDic().GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, chargeData> current = enumerator.Current;
            if (current.Value.charge_event_condition == _type.GetHashCode())
            {
                return current.Value;
            }
        }
        // If no row matches, the default row is returned; its behaviour value is then expected to
        // be 0 or less, so nothing plays.
        return default(chargeData);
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
