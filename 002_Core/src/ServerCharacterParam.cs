/*
 * Holds a character's server-side parameters: ids, name, position, radius, model height, time
 * fields, a first-game flag and task save lists. Position can be set directly or through
 * NavCheck.SamplePosition, whose result replaces all three coordinates. Reset sets the ids to
 * int.MinValue and the radius to 1, but leaves the time fields, flags and task lists untouched.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器玩家数据参数
/// </summary>
public class ServerCharacterParam
{
    public int ObjID { get; set; }              // アクターID

    public int DataID { get; set; }             // データテーブルのキーID

    public string Name { get; set; }                //名字

    public int OwnerID;                         // 編成ユーザーのID 編成なしの場合 0

    public float PositionX;                     //x

    public float PositionZ;                     //z

    public float PositionY;                     //y

	public float Dir;                           //方向角度

    public float Radius;                        //半径

    public float modelHeight;

    /// <summary>
    /// 位置
    /// </summary>
    /// <returns></returns>
    public Vector3 Destination()
    {
        // Vector3 takes x, y, z, so PositionY goes in the middle even though the fields are
        // declared x, z, y.
        return new Vector3(PositionX, PositionY, PositionZ);
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    public void SetPosition(float x, float z)
    {
        // Only x and z are given; y and the stored x and z all come from the sampled point.
        Vector3 point = NavCheck.SamplePosition(x, z);
        PositionX = point.x;
        PositionY = point.y;
        PositionZ = point.z;
    }
    /// <summary>
    /// 指定位置
    /// </summary>
    /// <param name="_position"></param>
    public void SetPosition(Vector3 _position)
    {
        PositionX = _position.x;
        PositionY = _position.y;
        PositionZ = _position.z;
    }

    #region 时间

    public int Year;
    public int DayOfYear;//一年中的第几天
    public int Hour;
    public bool FirstGame;//是否第一次进游戏

    /// <summary>
    /// 情绪重置
    /// </summary>
    public bool MoodReset { get; set; }
    #endregion

    #region 任务存储
    public List<TaskSaveData> DailyData;
    public List<TaskSaveData> TaskData;
    public List<TaskSaveData> GuideData;
    public List<TaskSaveData> AchieveData;
    #endregion

    #region Reset
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // int.MinValue marks the ids as unset, and the radius resets to 1 rather than 0.
        ObjID = int.MinValue;
        DataID = int.MinValue;
        Name = string.Empty;
        OwnerID =int.MinValue;
        PositionX = 0;
        PositionZ = 0;
        PositionY = 0;
        Dir = 0;
        Radius = 1;
        modelHeight = 0;

    }
    #endregion
}
