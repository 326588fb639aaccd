/*
 * Wraps a morph animation clip together with a playing duration and an optional delay. It counts
 * the remaining time down by wall-clock time in Tick, starting from the moment Play is called.
 */
using UnityEngine;

public class MorClip
{
	MegaMorphAnimClip animClip;
	#region 属性
	public string Name{  get{ return name;} }

	public MegaMorphAnimClip AnimClip{ get{ return animClip;} }

	public float Delay{ 
		get{return delay; }
		set{delay = value;}
	}
	public float Timer{ 
		get{return timer; }
	}
	public float duration{ 
		get;private set;
	}

	#endregion

	#region 构造函数

	string name = string.Empty;

	protected float delay = 0f;

	protected float timer;

	protected float realtime;
	public MorClip(MegaMorphAnimClip _animClip, float _duration)
	{
		Init (_animClip, _duration, 0);
	}

	public MorClip(MegaMorphAnimClip _animClip, float _duration, float _delay)
	{
		Init(_animClip, _duration,_delay);
	}

	public MorClip(string _name, float _start, float _end, MegaRepeatMode _loop, float _duration, float _delay)
	{
		name = _name;
		animClip = new MegaMorphAnimClip(_name, _start,_end,_loop);
		this.timer = _duration;
		this.duration = _duration;
		this.delay = _delay;
		CanPlay = false;
	}

	private void Init(MegaMorphAnimClip _animClip, float _duration, float _delay)
	{
		name = _animClip.name;
		animClip = _animClip;
		this.timer = _duration;
		this.duration = _duration;
		this.delay = _delay;
		CanPlay = false;
	}

	#endregion

	#region 处理函数
	/// <summary>
	/// Tick does nothing until Play sets this; the constructors leave it false, so Timer keeps the
	/// full duration until then.
	/// </summary>
	private bool CanPlay = false;
	public void Play()
	{
		realtime = Time.realtimeSinceStartup;
		CanPlay = true;
	}

	/// <summary>更新剩余播放时间</summary>
	public void Tick()
	{
		if (!CanPlay)
			return;
		// The remaining time uses realtimeSinceStartup, so it ignores time scale; e.g. with a
		// duration of 2 s, 0.5 s after Play gives 1.5, and the value clamps at 0 once past the
		// end.
		timer = duration - (Time.realtimeSinceStartup - realtime);
		if (timer <= 0f)
		{
			timer = 0f;
		}
	}

	#endregion
}
