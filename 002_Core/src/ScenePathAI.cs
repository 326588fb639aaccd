/*
 * Drives a character's idle behaviour from the ai table, with records grouped by emotion_id. After
 * a 100-second startup timer, Tick counts time while the character stands idle and AI is allowed.
 * At each threshold it picks a random record for MoodManager's current mood. That record's
 * behaviours are queued with their wait times and played one by one: each finish starts a wait
 * timer whose end plays the next. An empty queue resets the action state and clears Doing so Tick
 * can start again. StopAI cancels a running sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ScenePathAI
{
    /// <summary>
    /// ai records grouped by mood, filled once by the first InitList that finds the map empty.
    /// </summary>
    private Dictionary<MoodState, List<aiData>> mAIDatas = new Dictionary<MoodState, List<aiData>>();

    private BaseCharacter baseCharacter;

    private aiData CurrentAI;

    /// <summary>
    /// An index into the current mood's list, not a record id.
    /// </summary>
    private int LastId;

    private Queue<BehaviorInfo> AIQueue = new Queue<BehaviorInfo>();

    private BehaviorInfo CurrentInfo;

    private SecondUpdateTimer mRefreshAITimer;

    private SecondUpdateTimer mBehaviorTimer;

    private float mRefreshAITime = 100f;

    private bool StartAI;

    /// <summary>
    /// True while a sequence runs; Tick waits until it is cleared.
    /// </summary>
    private bool Doing;

    private float Timer;

    /// <summary>
    /// Idle seconds before the next sequence: 10 at first, then redrawn each time.
    /// </summary>
    private float time = 10f;

    private MoodState CurrentMoodState;

    public ScenePathAI(BaseCharacter _baseCharacter)
    {
        baseCharacter = _baseCharacter;
        Init();
    }

    public BaseCharacter Character
    {
        get
        {
            return baseCharacter;
        }
    }

    private void Init()
    {
        Doing = false;
        InitList();
        SetRefreshAITime();
    }

    private void InitList()
    {
        if (mAIDatas.Count == 0)
        {
            Dictionary<int, aiData>.Enumerator enumerator = ExcelData.Instance.GetaiDic().GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, aiData> pair = enumerator.Current;
                MoodState state = (MoodState)pair.Value.emotion_id;
                if (mAIDatas.ContainsKey(state))
                {
                    mAIDatas[state].Add(pair.Value);
                    continue;
                }
                mAIDatas.Add(state, new List<aiData>());
                mAIDatas[state].Add(pair.Value);
            }
        }
    }

    public void Tick()
    {
        if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
        {
            return;
        }
        if (StartAI && !Doing && CharacterConfig.CanAI && baseCharacter != null && baseCharacter.IsStand)
        {
            Timer += Time.deltaTime;
            if (Timer > time)
            {
                Timer = 0f;
                // The integer overload gives 10 to 199 seconds.
                time = UnityEngine.Random.Range(10, 200);
                Doing = true;
                GetNextAI();
            }
        }
    }

    private void SetRefreshAITime()
    {
        if (mRefreshAITimer != null)
        {
            return;
        }
        mRefreshAITimer = ((TimeFactory.Generate(RecordType.SecondUpdateTimer, mRefreshAITime, mRefreshAITimer) as SecondUpdateTimer));
        mRefreshAITimer.End = mAITimeEnd;
    }

    private void mAITimeEnd(CountDownTimer _cdTimer)
    {
        mRefreshAITimer = null;
        StartAI = true;
    }

    /// <summary>
    /// Does nothing while a wait timer is already pending, so only one wait runs at a time.
    /// </summary>
    private void SetRefreshBehaviorTime(float _time)
    {
        if (mBehaviorTimer != null)
        {
            return;
        }
        mBehaviorTimer = ((TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, mBehaviorTimer) as SecondUpdateTimer));
        mBehaviorTimer.End = mBehaviorTimeEnd;
    }

    private void mBehaviorTimeEnd(CountDownTimer _cdTimer)
    {
        mBehaviorTimer = null;
        PlayAction();
    }

    public void GetNextAI()
    {
        CurrentMoodState = BaseManager<MoodManager>.Instance().GetState();
        LastId = GetRandomIndex();
        CurrentAI = mAIDatas[CurrentMoodState][LastId];
        ParseAIData();
    }

    /// <summary>
    /// Rolls again while the roll repeats the last index and the mood has more than one record.
    /// With three records and LastId 1, a roll of 1 is redrawn. A mood with a single record always
    /// gets that record.
    /// </summary>
    private int GetRandomIndex()
    {
        int index = UnityEngine.Random.Range(0, mAIDatas[CurrentMoodState].Count);
        if (LastId == index && mAIDatas[CurrentMoodState].Count > 1)
        {
            return GetRandomIndex();
        }
        return index;
    }

    private void ParseAIData()
    {
        AIQueue.Clear();
        if (CurrentAI.id == 0)
        {
            Doing = false;
            Print.LogError("CurrentAI.id == 0");
            return;
        }
        if (!PlayerManager.SetState(CurrentAI.logical_relationship_id))
        {
            Doing = false;
            Print.Log("CurrentAI is not play !!!!    CurrentAI ID:" + CurrentAI.id);
            return;
        }
        int[] behaviorValues = BehaviorUtil.GetBehaviorValues(CurrentAI.behavior_proportion_genre, CurrentAI.behavior_proportion, CurrentAI.behavior_id);
        // Wait times come from ai_latency_time split by StringUtils.Tag1 and pair with behaviours
        // by position. The check below is i < secondTime.Length, so behaviours past the end of
        // that list keep the WaitTime a new BehaviorInfo starts with.
        int[] secondTime = StringUtils.SpliteInt(CurrentAI.ai_latency_time, StringUtils.Tag1);
        for (int i = 0; i < behaviorValues.Length; i++)
        {
            BehaviorInfo behaviorInfo = new BehaviorInfo();
            behaviorInfo.BehaviorId = behaviorValues[i];
            if (secondTime.Length - i >= 1)
            {
                behaviorInfo.WaitTime = TimeUtils.GetSecondTime(secondTime[i]);
            }
            AIQueue.Enqueue(behaviorInfo);
        }
        Print.Log("=================Start AI ===================CurrentAI ID: " + CurrentAI.id);
        PlayAction();
    }

    private void PlayAction()
    {
        if (AIQueue.Count == 0)
        {
            PlayerManager.RestActionState();
            Doing = false;
            return;
        }
        CurrentInfo = AIQueue.Dequeue();
        Player player = Character as Player;
        if (player == null)
        {
            return;
        }
        player.mCharacterBehavior.SetBehaviorData(CurrentInfo.BehaviorId, BehaViorFinishCallBack);
    }

    private void BehaViorFinishCallBack()
    {
        SetRefreshBehaviorTime(CurrentInfo.WaitTime);
    }

    public void StopAI()
    {
        Doing = false;
        // The rest of the sequence and its pending wait are dropped, so Tick starts afresh.
        AIQueue.Clear();
        if (mBehaviorTimer != null)
        {
            mBehaviorTimer.Clear();
            mBehaviorTimer = null;
        }
        if (baseCharacter != null && baseCharacter.IsMoving)
        {
            baseCharacter.Stand();
        }
    }
}
