/*
 * Drives a memory-clean interaction between the Android side and the character. Memory-level
 * messages from Android show a tip that hides itself after ten seconds; tapping it runs
 * MemoryCleanDo, which claims the action state, asks Android to collect garbage and plays a start
 * behavior. When that behavior ends a finish behavior plays, and its callback shows the message
 * built by NotifyMemoryCleanFinish from Android's GCEnd result, then releases the action state.
 * m_itemData and m_cleanFinishMsg carry state between these steps.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

 public class CleanResult
{
    /// <summary>
    /// The amount Android reports in the GCEnd body; it feeds both the prompt text and the
    /// achievement update.
    /// </summary>
    public int cleanedMB;
}

public class MemoryCleanManager : BaseManager<MemoryCleanManager>, IManager
{
    private memfreeData m_itemData;
    private string m_cleanFinishMsg = string.Empty;
    private ClearType mType;
    private SecondUpdateTimer m_clearMotionFinishTimer;
    private SecondUpdateTimer m_tipHideTimer;

    private void MemoryCleanFinishDoSetSPTime(float second)
    {
        m_clearMotionFinishTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, second, m_clearMotionFinishTimer) as SecondUpdateTimer;
        m_clearMotionFinishTimer.End = MemoryCleanFinishDoTimeEnd;
    }

    private void MemoryCleanFinishDoTimeEnd(CountDownTimer clearMotionFinishTimer)
    {
        MemoryCleanFinishDo();
    }

    private void TipHideSetSPTime(float second)
    {
        // Passes the previous timer back into the factory and points its end callback at hiding
        // the tip.
        m_tipHideTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, second, m_tipHideTimer) as SecondUpdateTimer;
        m_tipHideTimer.End = TipHideTimeEnd;
    }

    private void TipHideTimeEnd(CountDownTimer tipHideTimer)
    {
        if (tipHideTimer != null)
        {
            HideTip();
        }
    }

    public void Init()
    {
        // Each memory-level message maps to its own ClearType before reaching MemoryCleanTip.
        MessageFactory.RegisterMessageCallback(MessageID.GCEnd, NotifyMemoryCleanFinish);
        MessageFactory.RegisterMessageCallback(MessageID.MemoryPercent90, NotifyMemoryCleanTipHigh);
        MessageFactory.RegisterMessageCallback(MessageID.MemoryPercent70, NotifyMemoryCleanTipMiddle);
        MessageFactory.RegisterMessageCallback(MessageID.MemoryPercent50, NotifyMemoryCleanTipLow);
    }

    public void NotifyMemoryCleanTipHigh(AndroidMessage msg)
    {
        MemoryCleanTip(ClearType.Value90);
    }

    public void NotifyMemoryCleanTipMiddle(AndroidMessage msg)
    {
        MemoryCleanTip(ClearType.Value70);
    }

    public void NotifyMemoryCleanTipLow(AndroidMessage msg)
    {
        MemoryCleanTip(ClearType.Value50);
    }

    private void ShowTip()
    {
        Print.Log("MemoryClean:showtip=" + mType);
        SingletonPanel<MainPanel>.Instance().ShowImage(mType, MemoryCleanDo);
    }

    private void HideTip()
    {
        Print.Log("MemoryClean:HideTip=" + mType);
        SingletonPanel<MainPanel>.Instance().HideImage();
    }

    public void MemoryCleanTip(ClearType _type)
    {
        // Each new tip overwrites the type and the row, and restarts the ten-second hide timer.
        mType = _type;
        m_itemData = GetData(_type);
        ShowTip();
        TipHideSetSPTime(10);
    }

    private void CleanTipFinish()
    {
        PlayerManager.RestActionState();
    }

    public void MemoryCleanDo(ClearType _type)
    {
        m_itemData = GetData(ClearType.Start);
        // If another action holds the state with higher priority, nothing happens and the tip
        // stays until its timer hides it.
        bool bCanPlay = PlayerManager.SetState(m_itemData.logical_relationship_id);
        if (!bCanPlay) return;
        HideTip();
        AndroidMessage msg = new AndroidMessage();
        msg.MsgId = MessageID.GC;
        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(msg);

        // behavior_proportion_genre is held as a string here and parsed; a non-numeric value makes
        // int.Parse throw.
        int index = BehaviorUtil.GetBehaviorValue(int.Parse(m_itemData.behavior_proportion_genre), m_itemData.behavior_proportion, m_itemData.behavior_id);
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(index, MemoryCleanFinishDo);
    }

    private void MemoryCleanFinishDo()
    {
        m_itemData = GetData(ClearType.Finish);
        int index = BehaviorUtil.GetBehaviorValue(int.Parse(m_itemData.behavior_proportion_genre), m_itemData.behavior_proportion, m_itemData.behavior_id);
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(index, BehaViorFinishCallBack);
    }

    private void BehaViorFinishCallBack()
    {
        MessageInfo msgInfo = new MessageInfo();
        msgInfo.Type = PushMessageType.Player;
        // Uses the text stored by NotifyMemoryCleanFinish; it is empty if GCEnd has not been
        // handled by the time the finish behavior ends.
        msgInfo.Content = m_cleanFinishMsg;
        SingletonPanel<PromptPopPanel>.Instance().Show(msgInfo);
        PlayerManager.RestActionState();
        // Cleared after showing so a later run does not repeat the previous result.
        m_cleanFinishMsg = string.Empty;
    }

    public void NotifyMemoryCleanFinish(AndroidMessage msg)
    {
        Print.Log("MemoryCleanFinishDo:" + m_cleanFinishMsg);
        CleanResult result = JsonUtils.DeserializeObject<CleanResult>(msg.MsgBody);
        m_cleanFinishMsg = "嘻嘻，我清理了内存" + result.cleanedMB + "M!";
        BaseManager<AchievementManager>.Instance().RefreshMemoryClearData(result.cleanedMB);
        
    }

    private memfreeData GetData(ClearType _type)
    {
        foreach (var item in ExcelData.Instance.GetmemfreeDic())
        {
            // Returns the first row whose condition equals the ClearType's integer value; with no
            // match the result is default(memfreeData).
            if (item.Value.clear_event_condition == _type.GetHashCode())
            {
                return item.Value;
            }
        }
        return default(memfreeData);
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
