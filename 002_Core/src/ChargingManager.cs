/*
 * Reacts to battery messages from Android. A Charging message starts timing if it is not already
 * running and counts toward the Cancel_Charging Count tiers. ChargingEnd turns the elapsed time
 * into seconds for the Vaule tiers. Charging, full and low-battery messages each look up the
 * charge record for their condition and play its behaviour in normal accompany mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ChargingManager : BaseManager<ChargingManager>, IManager
{
    private bool StartCharging;

    private float StartTime;

    public ChargingManager()
    {
    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.Charging, ChargingStart);
        MessageFactory.RegisterMessageCallback(MessageID.FullBattery, Full);
        MessageFactory.RegisterMessageCallback(MessageID.LowBattter20, Notify20);
        MessageFactory.RegisterMessageCallback(MessageID.LowBattter10, Notify10);
        MessageFactory.RegisterMessageCallback(MessageID.LowBattter5, Notify5);
    }

    /// <summary>
    /// Repeated Charging messages keep the first start time, but each one adds one to the count.
    /// </summary>
    public void ChargingStart(AndroidMessage msg)
    {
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
            // Example: 10.7 s elapsed gives (int)10.7 - 1 = 9 seconds, and anything under 2 s adds
            // nothing.
            float elapsed = UnityEngine.Time.realtimeSinceStartup - StartTime;
            int seconds = (int)elapsed - 1;
            if (seconds > 0)
            {
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Cancel_Charging, DailyValueType.Vaule, seconds);
            }
        }
    }

    /// <summary>
    /// Plays nothing outside normal accompany mode, or when the record yields no positive behaviour
    /// id, or when the player refuses the record's state.
    /// </summary>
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
        if (!PlayerManager.SetState(data.logical_relationship_id))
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

    /// <summary>
    /// Returns the first record, in dictionary enumeration order, whose charge_event_condition
    /// equals the enum's underlying value. If none matches it returns default(chargeData).
    /// </summary>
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
