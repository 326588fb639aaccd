/*
 * Stores a companion's progress counters, move speed, experience and descriptive strings. Level is
 * turned into a relation tier and a star within that tier, in groups of three levels. The
 * acquaintance date is stored once as text, and the number of elapsed days is computed from it on
 * demand.
 */
using System;

/// <summary>
/// 角色参数，通用角色参数
/// </summary>
public class CharacterProperty
{
    private float _MoveSpeed;
    private int _exp;
    private int _expForNextLevel;

    //伙伴等级
    public int Level;
    // 相识天数
    // 相识次数
    // 陪伴天数
    // 陪伴次数
    // 陪伴时间
    // 消耗陪伴精力
    // 生命值
    // 心情值
    // 碰撞次数
    public int AccompanyDays;
    public int AccompanyTimes;
    public int AccompanyMinute;
    public int AccompanyVigor;
    public int LifeValue;
    public int MoodValue;
    public int TouchCount;

    public string Clothings = string.Empty;
    public string CardView = string.Empty;
    public string AccompanyMode = string.Empty;
    public string _acquaintanceDay = string.Empty;

    /// <summary>
    /// 角色ID，唯一定义，各种规则依赖于此Key
    /// 角色（玩家/伙伴）的超动作事件发生时，会上传两个ID，一个CharacterID，一个CharacterConfigID
    /// </summary>
    public int CharacterID { get; set; }

    /// <summary>
    /// 角色移动速度 
    /// </summary>
    public float MoveSpeed
    {
        get { return _MoveSpeed; }
        set
        {
            if (_MoveSpeed != value)
            {
                _MoveSpeed = value;
            }
        }
    }

    public int Exp
    {
        get { return _exp; }
        set
        {
            _exp = value;
        }
    }

    public int ExpForNextLevel
    {
        get { return _expForNextLevel; }
        set
        {
            _expForNextLevel = value;
        }
    }

    public int GetRelation()
    {
        // Rounds Level / 3 up: level 7 gives 2 with remainder 1, so relation 3, while level 6
        // gives exactly 2.
        int relation = Level / 3;
        int remainder = Level % 3;
        if (remainder != 0)
        {
            relation += 1;
        }
        return relation;
    }

    public int GetRelationStar()
    {
        // Position within the current group of three: level 7 gives 1, and level 6 gives 3 instead
        // of 0.
        int star = Level%3;

        if (star == 0)
        {
            star = 3;
        }
        return star;
    }
    
    public void SetAcquaintanceDay()
    {
        if (string.IsNullOrEmpty(_acquaintanceDay))
        {
            // Recorded only once, as local time in the current culture's text format;
            // GetAcquaintanceDays parses it back with DateTime.Parse.
            _acquaintanceDay = DateTime.Now.ToString();
        }
        Print.Log("_acquaintanceDay:" + _acquaintanceDay);
    }

    public int GetAcquaintanceDays()
    {
        int _days = 0;
        if (string.IsNullOrEmpty(_acquaintanceDay)) return _days;
        try
        {
            
            // Counts whole elapsed days, so 36 hours give 1. A parse failure is logged and yields
            // 0, and a future date is clamped to 0.
            DateTime acquainted = DateTime.Parse(_acquaintanceDay);
            TimeSpan t = DateTime.Now.Subtract(acquainted);
            _days = t.Days;
            
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Unity  GetAcquaintanceDays:" + e);
        }
        if (_days < 0) { _days = 0; }
        return _days;
    }

    public void Reset()
    {
        // Level is set to int.MinValue as an unset marker; AccompanyMinute and the string fields
        // are not reset.
        _MoveSpeed = 0;
        CharacterID = 0;
        Exp = 0;
        ExpForNextLevel = 0;
        Level = int.MinValue;
        AccompanyDays = 0;
        AccompanyTimes = 0;
        AccompanyVigor = 0;
        LifeValue = 0;
        MoodValue = 0;
        TouchCount = 0;
    }
}
