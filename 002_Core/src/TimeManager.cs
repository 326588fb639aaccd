/*
 * Countdown timers measured against real time since startup, a factory that creates or reuses
 * them, and a manager that owns the list. TimeFactory adds each timer to TimeManager's list.
 * TimeManager.Tick updates every listed timer and runs the End callback of each one that reaches
 * zero. It then drops that timer unless the callback restarted it.
 */
using System;
using System.Collections.Generic;

public class CountDownTimer {

	protected float timer;                 //记录时间时长
	protected RecordType type;
	
	public float Timer{get{return timer;}}
	public RecordType Type{get{return type;}}
	public float duration{get; private set; }
	public Action<CountDownTimer> End;
	protected float realtime;
	
	public virtual void Initiate(RecordType _type, float _duration)
	{
		type = _type;
		timer = _duration;
		duration = _duration;
		
		// Real time is used, so Time.timeScale does not slow or stop the countdown.
		realtime = UnityEngine.Time.realtimeSinceStartup;
	}
	public string GetTimeBySecond()
	{
		// 125 seconds gives "2:5", with no zero padding.
		int minutes=(int)timer%3600/60;
		int leftsec=(int)timer%3600%60;
		return string.Format("{0}:{1}", minutes, leftsec);
	}

	/// <summary>
	/// 更新 CountDown Timer
	/// 在Manager中Update调用
	/// </summary>
	public virtual void Update()
	{
		// Remaining time is recomputed from the start stamp on each call rather than accumulated,
		// so a skipped update loses no accuracy. For example, duration 10 started at 3.0 reads 4.5
		// at time 8.5.
		timer = duration - (UnityEngine.Time.realtimeSinceStartup - realtime);
		// Clamping to exactly 0 is what lets Tick detect expiry with an equality test.
		if(timer <= 0)
			timer = 0;
	}
	/// <summary>
	/// 重置 重置共享器对象
	/// </summary>
	/// <param name="_duration">Duration.</param>
	public virtual void Reset(float _duration)
	{
		timer = _duration;
		duration = _duration;
		realtime = UnityEngine.Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 当时间取道时，或被清理时，调用Clear，在Manager中重置对象
	/// </summary>
	public virtual void Clear()
	{
		End = null;
		timer = 0;
		realtime = 0;
	}
	
}
public class SecondUpdateTimer : CountDownTimer
{
	public Action<CountDownTimer> SecondUpdate;
	public float second = 1f;
	float secondRealTime;

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param name="_type">Type.</param>
	/// <param name="_duration">Duration.</param>
	public override void Initiate (RecordType _type, float _duration)
	{
		base.Initiate (_type, _duration);
	}

	/// <summary>
	/// 在Manager中Update调用
	/// </summary>
	public override void Update ()
	{
		base.Update ();
		// second holds how much of the current one-second window is left. When it reaches zero,
		// SecondUpdate fires and the window restarts from now. secondRealTime starts at 0, so once
		// play has run past one second, the first Update fires at once.
		second = 1-(UnityEngine.Time.realtimeSinceStartup-secondRealTime);
		if(second<=0)
		{
			if(SecondUpdate!=null)
			{
				SecondUpdate(this);
			}
			secondRealTime= UnityEngine.Time.realtimeSinceStartup;
		}
	}
}
public class TimeFactory{
	
	public TimeFactory(){

	}
	/// <summary>
	/// 获取计时器
	/// </summary>
	/// <returns>The generate.</returns>
	/// <param name="type">Type.</param>
	/// <param name="duration">Duration.</param>
	public static CountDownTimer Generate(RecordType type,float duration)
	{
		// Only DefaultCountDownTimer produces a timer here; any other type returns null and
		// nothing is added to the list.
		switch(type)
		{
		case RecordType.DefaultCountDownTimer:
			CountDownTimer cdTimer = new CountDownTimer();
			cdTimer.Initiate(type,duration);
			TimeManager.Instance().countDownTimes.Add(cdTimer);
			return cdTimer;
		default:
			return null;
		}
	}
	
	/// <summary>
	/// 获取计时器
	/// </summary>
	/// <returns>The generate.</returns>
	/// <param name="type">Type.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="countDownTimer">Count down timer.</param>
	public static CountDownTimer Generate(RecordType type,float duration, CountDownTimer countDownTimer)
	{
		
		// Reuse goes by reference. A timer still in the list is restarted with End cleared and
		// keeps its class even if type differs. One that has already expired and been removed is
		// replaced by a new timer.
		CountDownTimer cdTimer = TimeManager.Instance ().countDownTimes.Find (_cdTimer => _cdTimer == countDownTimer);
		
		if(cdTimer != null)
		{
			cdTimer.Reset (duration);
			cdTimer.End = null;//这里把上一次回调清理掉
			
		}else{
			switch (type) {
			case RecordType.SecondUpdateTimer:
				cdTimer = new SecondUpdateTimer ();
				break;
			default:
				cdTimer = new CountDownTimer ();
				break;
			}
			cdTimer.Initiate (type, duration);
			TimeManager.Instance ().countDownTimes.Add (cdTimer);
		}
		return cdTimer;
	}
}
public class TimeManager : BaseManager<TimeManager>, IManager
{
	
	public List<CountDownTimer> countDownTimes = new List<CountDownTimer>();
	
	public TimeManager(){

	}

	#region IManager implementation
	
	public void Init ()
	{
	}
	
	/// <summary>
	/// Iterating backwards lets RemoveAt(i) run without skipping entries. Timers a callback appends
	/// land past i, so they are first updated on the next Tick.
	/// </summary>
	public void Tick ()
	{
		//先倒计时，然后判断时间是否结束，然后回调之后清理掉对象（因为可能回调里面会重置对象）
		for (int i= countDownTimes.Count-1;i>=0;--i)
		{
			
			countDownTimes[i].Update();
			
			if(countDownTimes[i].Timer == 0)
			{
				// The handler is cleared before it runs, so a callback that restarts this timer
				// keeps the new handler it sets, and the restarted timer stays in the list.
				CountDownTimer cdTimer = countDownTimes[i];
				Action<CountDownTimer> end = cdTimer.End;
				cdTimer.End = null;
				if(end != null)
				{
					end(cdTimer);
				}
				// A Timer still at zero after the callback means the timer was not restarted; a
				// Reset inside end gives a nonzero Timer and keeps it listed.
				if(cdTimer.Timer == 0)
					countDownTimes.RemoveAt(i);
				
			}
		}
	}
	
	public void Start (int iVerifyOffset)
	{
	}
	
	public void Stop ()
	{
	}

	public static DateTime GetSeverTime(long time)
	{
		DateTime dt = TimeZoneRef.ToLocalTimeAddSeconds(time);
        // TimeSpan(long) takes ticks of 100 nanoseconds, so CalcMistiming's result is added to the
        // local time as a tick offset.
        TimeSpan ts = new TimeSpan(TimeUtils.CalcMistiming());
        return dt.Add(ts);
    }

	#endregion

	
	#region IManager implementation
	/// <summary>
	/// These explicit interface members forward to the class's own Reset and Clear.
	/// </summary>
	void IManager.Reset() {
		this.Reset();
	}
	
	void IManager.Clear() {
		this.Clear();
	}
	#endregion

}
