/*
 * Holds a character's identity, placement and saved game state as plain fields and properties. The
 * ServerCharacterParam constructor copies each value and stores the daily, task, guide and
 * achievement data as JSON text. Positions can be set directly or snapped through NavCheck, and
 * Destination rebuilds them as a Vector3. Reset returns identity and placement to sentinel values.
 */
using UnityEngine;

/// <summary>
/// 角色参数，通用角色参数
/// </summary>
public class CharacterParam
{
    /// <summary>
    /// 所有者ID
    /// 用于客户端坐骑等情况
    /// 玩家乘骑则所有者为玩家ID
    /// </summary>
    public int OwnerID;
    /// 角色位置
    public float PositionX;
    public float PositionZ;
    public float PositionY;
    /// <summary>
    /// 角色朝向
    /// y轴
    /// </summary>
    public float Dir;
    /// <summary>
    /// 碰撞半径，初始从模型数据中读取
    /// </summary>
    public float Radius;
    public float modelHeight;

    //游戏时间 年
    public int Year;
    //游戏时间 天
    public int DayOfYear;
    //游戏时间 小时
    public int Hour;

    public bool FirstGame;

    /// <summary>
    /// The backing fields start as empty strings, so the four data properties return empty rather
    /// than null until set.
    /// </summary>
    string dailyData = string.Empty;
    string taskData = string.Empty;
    string guideData = string.Empty;
    string achieveData = string.Empty;

    public CharacterParam()
    {

 
    }

    /// <summary>
    /// The four data objects are serialized with JsonUtils here, so the properties always hold JSON
    /// text after this constructor.
    /// </summary>
    public CharacterParam(ServerCharacterParam _param)
    {
        this.ObjID = _param.ObjID;
        this.DataID = _param.DataID;
        this.Name = _param.Name;
        this.OwnerID = _param.OwnerID;
        this.PositionX = _param.PositionX;
        this.PositionZ = _param.PositionZ;
        this.PositionY = _param.PositionY;
        this.Dir = _param.Dir;
        this.Radius = _param.Radius;
        this.modelHeight = _param.modelHeight;
        this.Year = _param.Year;
        this.DayOfYear = _param.DayOfYear;
        this.Hour = _param.Hour;
        this.FirstGame = _param.FirstGame;
        this.DailyData = JsonUtils.SerializeObject(_param.DailyData);
        this.TaskData = JsonUtils.SerializeObject(_param.TaskData);
        this.GuideData = JsonUtils.SerializeObject(_param.GuideData);
        this.AchieveData = JsonUtils.SerializeObject(_param.AchieveData);
        this.MoodReset = _param.MoodReset;
    }

    /// <summary>
    /// 角色ID，从1开始
    /// </summary>
    public int ObjID { get; set; }
    /// <summary>
    /// 模型ID
    /// </summary>
    public int DataID { get; set; }
    /// <summary>
    /// 角色名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 获取角色位置
    /// </summary>
    /// <returns></returns>
    public Vector3 Destination()
    {
        // The fields are declared as X, Z, Y, but the vector is built in x, y, z order.
        return new Vector3(PositionX, PositionY, PositionZ);
    }

    /// <summary>
    /// 设置角色位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    public void SetPosition(float x, float z)
    {
        // The point is sampled from x and z, and all three stored components come from the result,
        // so x and z may differ from the arguments and y is taken from the sample.
        Vector3 pos = NavCheck.SamplePosition(x, z);
        PositionX = pos.x;
        PositionY = pos.y;
        PositionZ = pos.z;
    }

    public void SetPosition(Vector3 _position)
    {
        PositionX = _position.x;
        PositionY = _position.y;
        PositionZ = _position.z;
    }

    public string DailyData
    {
        set
        {
            dailyData = value;
        }
        get
        {
            return dailyData;
        }
    }
    public string TaskData
    {
        set
        {
            taskData = value;
        }
        get
        {
            return taskData;
        }
    }
    public string GuideData
    {
        set
        {
            guideData = value;
        }
        get
        {
            return guideData;
        }
    }
    public string AchieveData
    {
        set
        {
            achieveData = value;
        }
        get
        {
            return achieveData;
        }
    }
    public bool MoodReset { get; set; }

    public void Reset()
    {
        // Ids and OwnerID use int.MinValue as an unset marker, and Radius goes back to 1; game
        // time, FirstGame, MoodReset and the four data strings are left as they are.
        ObjID = int.MinValue;
        DataID = int.MinValue;
        Name = string.Empty;
        OwnerID = int.MinValue;
        PositionX = 0f;
        PositionZ = 0f;
        PositionY = 0f;
        Dir = 0f;
        Radius = 1f;
        modelHeight = 0f;
    }
}
