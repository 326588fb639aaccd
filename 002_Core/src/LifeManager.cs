/*
 * Tick and OnPause share the pause flag: Tick counts only unpaused frame time, and OnPause
 * measures wall-clock pause length with realtimeSinceStartup, charging whole 900-second blocks and
 * carrying the remainder in mPauseTimer to the next resume. GetState buckets the player's life
 * value, and GetExpansion and GetExpansionValue turn that bucket into a multiplier.
 */
using UnityEngine;


/// <summary>
/// Raises the life value over play time and charges for time spent paused.
/// </summary>
public class LifeManager : BaseManager<LifeManager>, IManager
{
    private Player _player;
    private bool IsPause;
    private float mTimer;

    private float realtime = 0;
    private float mPauseTime = 0;
    private float mPauseTimer;
    private float _duration;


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
        if (!IsPause)
        {
            mTimer += Time.deltaTime;
            // The timer goes back to zero instead of subtracting 20, so the overshoot of that
            // frame is dropped.
            if (mTimer > 20)
            {
                mPlayer.SetParamValue(ParamType.LifeValueType, 1);
                mTimer = 0;
            }
        }
    }

    public void OnPause(bool bPause)
    {
        IsPause = bPause;
        if (IsPause)
        {
            realtime = Time.realtimeSinceStartup;
        }
        else
        {
            _duration = Time.realtimeSinceStartup - realtime;
            // Adds seconds carried over from earlier pauses. Example: a 2000 s pause with 100 s
            // carried gives 2100, so 300 s carry over and life drops by 2.
            mPauseTime = _duration + mPauseTimer;
            if (mPauseTime > 900)
            {
                mPauseTimer = mPauseTime % 900;
                int value = (int)mPauseTime / 900;
                Print.LogError("vaule:" + value + "     mPauseTimer :" + mPauseTimer);
                mPlayer.SetParamValue(ParamType.LifeValueType, -value);
            }
            else
            {
                mPauseTimer = mPauseTime;
            }
        }
        Print.LogError("bPause:" + bPause + "  realtime:" + realtime + "   _duration:" + _duration + "   mPauseTime:" + mPauseTime + "  mPauseTimer:" + mPauseTimer);
    }

    public int GetExpansionValue(int _sourceValue)
    {
        // Scales by the life multiplier and truncates toward zero with the int cast; at Normal the
        // source value comes back unchanged, and at None it becomes 0.
        return (int)(GetExpansion() * _sourceValue);
    }

    public float GetExpansion()
    {
        float returnV = 0;

        switch (GetState())
        {
            case LifeState.None:
                returnV = 0;
                break;
            case LifeState.Hungry:
                returnV = 0.8f;
                break;
            case LifeState.Normal:
                returnV = 1;
                break;
            case LifeState.Full:
                returnV = 1.4f;
                break;
        }
        return returnV;
    }

    public LifeState GetState()
    {
        LifeState state = LifeState.None;
        if (mPlayer == null)
        {
            return state;
        }

        // Values of 0 or less, or above 150, fall through as None.
        int value = mPlayer.Property.LifeValue;
        if (value > 0 && value <= 50)
        {
            state = LifeState.Hungry;
        }
        else if (value > 50 && value <= 100)
        {
            state = LifeState.Normal;
        }
        else if (value > 100 && value <= 150)
        {
            state = LifeState.Full;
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
