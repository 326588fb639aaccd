/*
 * Moves the mood value according to the life state. Every five seconds of ticks it polls
 * LifeManager's state; while Hungry, mood drops by one after each 300 seconds, while Full it rises
 * by one after each 180 seconds, and Normal or None leave it alone. GetState buckets the mood
 * value on its own, without using the life state.
 */
using UnityEngine;

public class MoodManager : BaseManager<MoodManager>, IManager
{
    private Player _player;
    private float Timer;
    private LifeState CurrentState;
    private float CheckTimer;
    private float LowerTimes = 300;
    private float AdditionTimes = 180;
    private int ChangeVaule = 1;
    private float CheckTimes = 5;

    private Player mPlayer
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

    }

    public void Tick()
    {
        CheckTimer += Time.deltaTime;
        if (CheckTimer > CheckTimes)
        {
            CheckTimer = 0;
            CheckMoodState();
        }

        if (CurrentState == LifeState.Hungry)
        {
            Timer += Time.deltaTime;
            if (Timer > LowerTimes)
            {
                Timer = 0;
                mPlayer.SetParamValue(ParamType.Mood, -ChangeVaule);
            }
        }
        else if (CurrentState == LifeState.Full)
        {
            Timer += Time.deltaTime;
            if (Timer > AdditionTimes)
            {
                Timer = 0;
                mPlayer.SetParamValue(ParamType.Mood, ChangeVaule);
            }
        }
    }

    /// <summary>
    /// 检测饥饿状态是否发生了变化
    /// </summary>
    private void CheckMoodState()
    {
        LifeState _newState = BaseManager<LifeManager>.Instance().GetState();
        if (_newState != CurrentState)
        {
            // The first change away from the initial None state is not reported; only later
            // transitions are.
            if (CurrentState != LifeState.None)
            {
                Singleton<UnityCallAndroid>.GetInstance().PushDataBuriedToAndroid("subsistence_change", 0,
                    "form", CurrentState.ToString().ToLower(),
                    "to", _newState.ToString().ToLower());
            }

            CurrentState = _newState;
            // Resetting here means a new state must last a full period before it changes mood.
            Timer = 0;
        }
    }


    public MoodState GetState()
    {
        MoodState state = MoodState.None;
        if (mPlayer == null)
        {
            return state;
        }

        // Example: 30 is UnHappy, 31 Normal, 51 Happy; 0 or less and anything above 90 give None.
        int value = mPlayer.Property.MoodValue;
        if (value > 0 && value <= 30)
        {
            state = MoodState.UnHappy;
        }
        else if (value >= 31 && value <= 50)
        {
            state = MoodState.Normal;
        }
        else if (value >= 51 && value <= 90)
        {
            state = MoodState.Happy;
        }
        return state;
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
