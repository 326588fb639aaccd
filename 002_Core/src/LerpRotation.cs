/*
 * Turns a set of Euler angles from a start rotation to an end rotation at a constant angular
 * speed, using a timer and a lerp in the same way as LerpPosition. Start wraps the start angles
 * into the range 0 to 360. It then shifts each end angle by multiples of 360 until it lies within
 * 180 degrees of the start, so the lerp takes the shorter way round. When stand is true, the X and
 * Z angles are set to zero, leaving a turn about Y only. The Transform overload finds the target
 * heading with LookAt, then writes the original angles back, so the object itself is not turned.
 */
using System;
using UnityEngine;

// 插值旋转
[Serializable]
public class LerpRotation
{
    /// <summary>开始角度</summary>
    private Vector3 begAngle = Vector3.zero;
    /// <summary>结束角度</summary>
    private Vector3 endAngle = Vector3.zero;
    /// <summary>当前角度</summary>
    private Vector3 curAngle = Vector3.zero;

	/// <summary>旋转速率</summary>
    private float rotationRate = 1f;
    /// <summary>旋转计时器</summary>
	private float rotationTimer;

    /// <summary>是否开始旋转</summary>
	private bool start;

    /// <summary>是否只旋转y轴</summary>
    public bool stand = true;


    /// <summary>构造</summary>
    public LerpRotation()
    { }

    /// <summary>构造</summary>
    public LerpRotation(Vector3 angle)
    { Init(angle); }


	/*********************************************/

    public Vector3 BegAngle { get { return begAngle; } }
    public Vector3 EndAngle { get { return endAngle; } }

    /// <summary>初始化</summary>
    public void Init(Vector3 angle)
    {
        begAngle = ReclacAngle3(angle);
        endAngle = begAngle;
        curAngle = begAngle;
        rotationRate = 1f;
        // With the timer at 1 and start false, a fresh object reads as completed, and Update
        // returns begAngle unchanged.
        rotationTimer = 1f;
        start = false;
    }
    /// <summary>开始旋转</summary>
    public void Start(Transform _transform, Vector3 _destination, float _speed)
    {
        Vector3 eulerAngles = _transform.eulerAngles;
        _transform.LookAt(_destination);
        Start(eulerAngles, _transform.eulerAngles, _speed);
        _transform.eulerAngles = eulerAngles;
    }
    /// <summary>开始旋转</summary>
    public void Start(Vector3 _begAngle, Vector3 _endAngle, float _speed)
    {
        begAngle = ReclacAngle3(_begAngle);
        endAngle = ReclacNearestAngle3(_endAngle, begAngle);
        curAngle = begAngle;
        if (stand)
        {
            //无需旋转X,Z轴,将它们设置为0
            begAngle.x = begAngle.z = 0;
            endAngle.x = endAngle.z = 0;
            curAngle.x = curAngle.z = 0;
        }

        // Only the Y difference sets the rate, even when stand is false. Example: turning from 0
        // to 90 at speed 180 gives a rate of 2, which is a half-second turn.
        float dis = Mathf.Abs(begAngle.y - endAngle.y);
        rotationRate = _speed / (dis < 0.01f ? 0.01f : dis);
        rotationTimer = 0;
        start = true;
    }

    /// <summary>处理旋转</summary>
    public Vector3 Update()
    {
        if (start)
        {
            rotationTimer += Time.deltaTime * rotationRate;
            // Lerp clamps t at 1, so after the turn ends the angle stays at endAngle. That angle
            // may lie outside 0 to 360, for example -1.
            curAngle = Vector3.Lerp(begAngle, endAngle, rotationTimer);
        }
        return curAngle;
    }

    /// <summary>处理旋转</summary>
    public Vector3 Update(float time)
    {
        if (start)
        {
            rotationTimer = time;
            curAngle = Vector3.Lerp(begAngle, endAngle, rotationTimer);
        }
        return curAngle;
    }

    /// <summary>暂停旋转</summary>
    public void Pause()
    { start = false; }

    /// <summary>继续旋转</summary>
    public void Resume()
    { start = true; }

    /// <summary>停止旋转</summary>
    public void Stop()
    { start = false; }

    /// <summary>是否已完成</summary>
    public bool IsCompleted()
    { return !start || rotationTimer >= 1; }
    /// <summary>是否未完成</summary>
    public bool UnCompleted()
    { return start && rotationTimer < 1; }

    private Vector3 ReclacAngle3(Vector3 _angle)
    {
        float x = ReclacAngle(_angle.x);
        float y = ReclacAngle(_angle.y);
        float z = ReclacAngle(_angle.z);
        return new Vector3(x, y, z);
    }
    /// <summary>
    /// Wraps an angle into the range [0, 360) by adding or subtracting 360 recursively. For
    /// example, -30 becomes 330, and 725 becomes 5.
    /// </summary>
    private float ReclacAngle(float _angle)
    {
        if (_angle < 0)
        {
            return ReclacAngle(_angle + 360);
        }
        else if (_angle >= 360)
        {
            return ReclacAngle(_angle - 360);
        }
        else
        {
            return _angle;
        }
    }

    /// <summary>计算最近的角度（原始角度和目标角度，如果夹角超过180度则自动对原始角度进行360度调转，比如原始角度是0度目标角度是359度，则会将原始角度调整至360度，原始角度为359度目标角度为0度是同样道理）</summary>
    private Vector3 ReclacNearestAngle3(Vector3 _sourceAngle, Vector3 _targetAngle)
    {
        float x = ReclacNearestAngle(_sourceAngle.x, _targetAngle.x);
        float y = ReclacNearestAngle(_sourceAngle.y, _targetAngle.y);
        float z = ReclacNearestAngle(_sourceAngle.z, _targetAngle.z);
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Shifts the source angle by 360 until it is within 180 of the target. Source 359 with target
    /// 0 gives -1, and source -10 with target 350 gives 350. A gap of exactly 180 is left as it is.
    /// </summary>
    private float ReclacNearestAngle(float _sourceAngle, float _targetAngle)
    {
        if (_sourceAngle < _targetAngle && _sourceAngle < _targetAngle - 180)
        {
            return ReclacNearestAngle(_sourceAngle + 360, _targetAngle);
        }
        else if (_sourceAngle > _targetAngle && _sourceAngle > _targetAngle + 180)
        {
            return ReclacNearestAngle(_sourceAngle - 360, _targetAngle);
        }
        else
        {
            return _sourceAngle;
        }
    }
}
