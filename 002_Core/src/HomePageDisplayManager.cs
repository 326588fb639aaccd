/*
 * Reacts to each screen-unlock message. It always counts an Unlock_Screen achievement. In normal
 * accompany mode with the player standing, it picks the unlock row for the current hour and plays
 * one of its behaviors. Repeated unlocks that match the same row raise Count, which for
 * progressive rows cycles through the behavior list.
 */
using System;
using UnityEngine.Events;

public class HomePageDisplayManager : BaseManager<HomePageDisplayManager>, IManager
{
    private int Count;
    /// <summary>
    /// -1 never equals a row id, so the first matched row always resets Count to 0.
    /// </summary>
    private int lastId = -1;

    public HomePageDisplayManager()
    {

    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.ScreenOn, Process);
    }

    public void Process(AndroidMessage msg)
    {
        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Unlock_Screen, 1);

        if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
        {
            return;
        }

        Player player = PlayerDict.player;

        if (player != null && player.IsStand)
        {
            int hour = DateTime.Now.Hour;
            deblockingData dData = GetUnlockDataByHour(hour);

            if (dData.id == 0)
            {
                Print.Log("HomePage:时间段无法匹配");
                return;
            }

            if (lastId != dData.id)
            {
                lastId = dData.id;
                Count = 0;
            }
            else
            {
                // Count advances before the state check, so unlocks whose behavior is refused
                // still move the progression.
                Count++;
            }

            if (!PlayerManager.SetState(dData.logical_relationship_id))
            {
                return;
            }

            int mIndex = 0;
            if (dData.event_hierarchy == EventHierarchy.Progressive.GetHashCode())
            {
                int[] values = StringUtils.SpliteInt(dData.behavior_proportion_genre, StringUtils.Tag0);
                if (Count > 0)
                {
                    // Example: with three entries, unlocks one to four in the same row give
                    // indices 0, 1, 2, 0.
                    mIndex = Count % values.Length;
                }
            }
            // Non-progressive rows always pass index 0, and only the first returned id is played.
            int[] IDS = BehaviorUtil.GetBehaviorValues(dData.behavior_proportion_genre, dData.behavior_proportion, dData.behavior_id, mIndex);
            player.mCharacterBehavior.SetBehaviorData(IDS[0], BehaViorFinishCallBack);
        }
    }

    /// <summary>
    /// 表现结束回调
    /// </summary>
    static void BehaViorFinishCallBack()
    {
        //状态复原
        PlayerManager.RestActionState();
    }

    /// <summary>
    /// 通过小时 获取解锁数据   如  5点  将会匹配  4<5<9的数据
    /// </summary>
    private deblockingData GetUnlockDataByHour(int hour)
    {
        foreach (var item in ExcelData.Instance.GetdeblockingDic())
        {
            int[] times = StringUtils.SpliteInt(item.Value.time_range, ',');
            // A single value matches that exact hour only.
            if (times.Length == 1 && hour == times[0])
            {
                return item.Value;
            }
            if (times.Length < 2)
            {
                continue;
            }
            // Two ascending values form a half-open range: 4,9 matches hours 4 to 8.
            if (times[0] < times[1] && hour >= times[0] && hour < times[1])
            {
                return item.Value;
            }
            // A start above the end wraps past midnight: 22,6 matches hours 22, 23 and 0 to 5.
            // Equal values never match, and the first matching row wins.
            if (times[0] > times[1])
            {
                if ((hour >= times[0] && hour < 24) || hour < times[1])
                {
                    return item.Value;
                }
            }
        }
        // Default row when nothing matches; Process tests its id against 0.
        return new deblockingData();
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
