/*
 * Moves a point in a straight line from a start position to an end position at a constant speed.
 * Start stores both ends and turns distance and speed into positionRate, the fraction of the path
 * covered per second. Update then adds that rate to positionTimer each frame and lerps, while
 * Update(time) sets the fraction directly. Vector3.Lerp clamps to the range 0 to 1, so the
 * returned point stays at the end once the timer passes 1. Init puts the point at rest with the
 * timer already at 1, so it reads as completed.
 */
using System;
using UnityEngine;


// 插值移动
[Serializable]
public class LerpPosition
{
    /// <summary>起始位置</summary>
    private Vector3 begPosition = Vector3.zero;
    /// <summary>终止位置</summary>
    private Vector3 endPosition = Vector3.zero;
    /// <summary>当前位置</summary>
    private Vector3 curPosition = Vector3.zero;

    /// <summary>移动速率</summary>
    private float positionRate = 1f;
    /// <summary>移动计时器</summary>
	private float positionTimer;

    /// <summary>是否开始移动</summary>
	private bool start;
    /// <summary>高度是否变化</summary>
    private bool raycastY;

    /// <summary>构造</summary>
    public LerpPosition()
    { }

    /// <summary>构造</summary>
    public LerpPosition(Vector3 position)
    { Init(position); }


    /*********************************************/

    public Vector3 BegPosition { get { return begPosition; } }
    public Vector3 EndPosition { get { return endPosition; } }
    public bool RaycastY { get { return raycastY; } }

    /// <summary>初始化</summary>
    public void Init(Vector3 position)
    {
        begPosition = position;
        endPosition = position;
        curPosition = position;
        positionRate = 1f;
        positionTimer = 1f;
        raycastY = false;
        start = false;
    }

    /// <summary>开始移动</summary>
    public void Start(Transform _transform, Vector3 _destination, float _speed)
    { Start(_transform.position, _destination, _speed); }
    /// <summary>开始移动</summary>
    public void Start(Vector3 _begPosition, Vector3 _endPosition, float _speed)
    {
        begPosition = _begPosition;
        endPosition = _endPosition;
        curPosition = _begPosition;

        float dis = Vector3.Distance(begPosition, endPosition);
        // Example: speed 2 over a distance of 10 gives a rate of 0.2, so the move takes 5 seconds.
        // Distances under 0.01 are treated as 0.01, so a zero-length move does not divide by zero.
        positionRate = _speed / (dis < 0.01f ? 0.01f : dis);
        positionTimer = 0;

        // Flags a height change of more than 0.5 units between start and end. The flag is only
        // exposed through RaycastY.
        raycastY = Mathf.Abs(begPosition.y - endPosition.y) > 0.5f;
        start = true;
    }

    /// <summary>处理移动</summary>
    public Vector3 Update()
    {
        if (start)
        {
            positionTimer += Time.deltaTime * positionRate;
            curPosition = Vector3.Lerp(begPosition, endPosition, positionTimer);
        }
        return curPosition;
    }

    /// <summary>处理移动</summary>
    public Vector3 Update(float time)
    {
        if (start)
        {
            positionTimer = time;
            curPosition = Vector3.Lerp(begPosition, endPosition, positionTimer);
        }
        return curPosition;
    }

    /// <summary>暂停移动</summary>
    public void Pause()
    { start = false; }

    /// <summary>继续移动</summary>
    public void Resume()
    { start = true; }

    /// <summary>停止移动</summary>
    public void Stop()
    { start = false; }

    /// <summary>是否已完成</summary>
    public bool IsCompleted()
    { return !start || positionTimer >= 1; }
    /// <summary>是否未完成</summary>
    public bool UnCompleted()
    { return start && positionTimer < 1; }
}
