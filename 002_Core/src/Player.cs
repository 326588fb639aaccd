/*
 * Runs the player character, which persists across scene loads and reacts to taps. On first Start
 * it initiates itself as a Player, sets up movement helpers and subscribes to tap input; each
 * frame UpdateState records the navigator's next waypoint while moving, ticks the scene path AI,
 * then defers to the base update. Move requests are retargeted onto the walkable area through
 * NavCheck, stored as the destination in param and handed to the mover, and arrival fires the
 * one-shot mMoveArrived callback. A tap looks up a touch-table row by accompany form, mood and
 * tapped area, then plays its animation or, once touch limits are passed, shows a temporary pet.
 * SetParamValue changes persisted Property or Param stats, pushes bound values and achievement
 * counts, and can play an effect.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using System;
using DG.Tweening;
using DebugHelper;
using UnityEngine.Events;

public class Player : BaseCharacter
{
    /// <summary>
    /// The mover cast to Navigator in Initiate; null when there is no mover or it is not a
    /// Navigator, in which case NMA returns null and UpdateState skips waypoint tracking.
    /// </summary>
    private Navigator _navigator;
    /// <summary>
    /// Filled from the touch table on the first tap that passes the guards in OnTap, then reused
    /// for every later tap.
    /// </summary>
    private List<touchData> mTouchData;
    public NavMeshAgent NMA
    {
        get
        {
            return _navigator != null ? _navigator.NMA : null;
        }
    }

    private Vector3 movePosition = Vector3.zero;
    public UnityAction mMoveArrived; 
    /// <summary>
    /// Holds at most one entry: UpdateState dequeues any existing entry before each enqueue.
    /// </summary>
    private Queue<Vector3> lastPosition = new Queue<Vector3>();
    public ScenePathAI scenePathAI;
    private HousePet _housePet;
    public HousePet mHousePet
    {
        get
        {
            return _housePet;
        }
    }
    public CharacterBehavior mCharacterBehavior;
    private touchData tTouchdata=new touchData ();
    /// <summary>
    /// Counts taps made after Property.TouchCount has reached 10, within the window timed by
    /// RefreshPetTimer; TimeEnd resets it to 0.
    /// </summary>
    private int PetTouchCount;
    /// <summary>
    /// Non-null while a tap-count window is running; SetRefreshTime will not start a second one
    /// until TimeEnd clears it.
    /// </summary>
    private SecondUpdateTimer RefreshPetTimer;
    /// <summary>
    /// True from ShowPet until DisablePet; while true, ShowPet returns at once.
    /// </summary>
    private bool PetShow;
    private float localY=-0.17f;
    /// <summary>
    /// ShowPet picks one of these two x offsets at random, so the pet slides to the left or right
    /// by 0.25 and down by localY.
    /// </summary>
    private float[] Localx =new float[]{-0.25f,0.25f};
    private float ScaleTime=0.5f;
    /// <summary>
    /// Added to the pet's scale by a relative tween; since CreatePet starts the pet at scale zero,
    /// a new pet ends at 0.8.
    /// </summary>
    private float _localScale = 0.8f;
    private hintData _hint;
    /// <summary>
    /// Initiate runs only if it has not run yet, so the setup below, including the tap
    /// subscription, is not repeated.
    /// </summary>
    void Start()
    {
        if (Uninitiated)
        {
            Initiate(CharacterType.Player);
        }
    }
    void Update()
    {
        UpdateState();
    }
    /// <summary>
    /// base.Initiate runs first, and the _mover checks come after it. The collider is set up but
    /// left disabled. scenePathAI and mCharacterBehavior are created only when none is assigned,
    /// and the tap handler is added here with +=.
    /// </summary>
    public override void Initiate(CharacterType _type)
    {
        base.Initiate(_type);
        if (_mover != null)
        {
            _mover.InitCollider();
            _mover.EnableCollider(false);
            _navigator = _mover as Navigator;
        }
        if (scenePathAI == null)
        {
            scenePathAI = new ScenePathAI(this);
        }
        if (mCharacterBehavior == null)
        {
            mCharacterBehavior = new CharacterBehavior(this);
        }
        DontDestroyOnLoad(gameObject);
        SingletonMono<InputController>.Instance().OnTapEvent += OnTap;
    }

    /// <summary>
    /// While Moving, polls the navigator for the next waypoint and records it only when it changes.
    /// The path AI ticks every frame whatever the state, before the base update runs.
    /// </summary>
    protected override void UpdateState()
    {
        if (state == CharacterState.Moving)
        {
            Vector3 pos = Vector3.zero;
            if (_navigator != null && _navigator.NextPosition(ref pos))
            {
                if (movePosition != pos)
                {
                    movePosition = pos;
                    if (lastPosition.Count > 0)
                    {
                        lastPosition.Dequeue();
                    }
                    lastPosition.Enqueue(movePosition);
                }
            }

            CharMove();
        }

        if (scenePathAI != null)
        {
            scenePathAI.Tick();
        }
        base.UpdateState();
    }
    /// <summary>
    /// Overrides the base method with an empty body, so distance updates do nothing for the player.
    /// </summary>
    public override void UpdateDistance()
    {

    }

    private void CharMove()
    {
    }

    /// <summary>
    /// Only calls MoveArrived: it runs the base arrival logic and fires and clears any pending
    /// mMoveArrived callback.
    /// </summary>
    public void StopMove()
    {
        MoveArrived();
    }
    /// <summary>
    /// 相对坐标平移 旧版本坐标系  -3.5
    /// </summary>
    public bool Offset(float x, float z)
    {
        Vector3 offset = new Vector3(x, 0, z);
        return Offset(offset);
    }
    /// <summary>
    /// 相对坐标平移  
    /// </summary>
    public bool Offset(Vector3 offset)
    {
        Vector3 targetPosition = transform.position + offset * Time.deltaTime * property.MoveSpeed;
        Vector3 destination;
        if (NavCheck.TryRetargetPosition(transform.position, targetPosition, out destination))
        {
            return Move(destination);
        }
        return false;
    }

    /// <summary>
    /// 获取动作时长 单位s
    /// </summary>
    public float GetLength(int _actionId)
    {
        if (_actionId < 1)
        {
            return 0;
        }
        motion_resourceData motionData = ExcelData.Instance.Getmotion_resourceData(_actionId);
        if (string.IsNullOrEmpty(motionData.name) || !avatar.IsExist(motionData.name))
        {
            Print.LogError("can not find clip:" + motionData.name + " in animator controller!!!!!");
            return 0f;
        }
        return GetLength(motionData.name);
    }

    public float GetLength(string _actionName)
    {
        if (!avatar.IsExist(_actionName))
        {
            Print.LogError("can not find clip:" + _actionName + " in animator controller!!!!!");
            return 0f;
        }
        return avatar.GetLength(_actionName);
    }

    /// <summary>
    /// 绝对坐标平移 新版座标 116
    /// </summary>
    public override bool Move(float targetX, float targetZ)
    {

        Vector3 destination;
        if (NavCheck.TryRetargetPosition(transform.position, targetX, targetZ, out destination))
            return Move(destination);
        return false;
    }
    /// <summary>
    /// While the avatar is still loading, it only stores the destination in param and returns
    /// false. If the character is already at the destination, it fires MoveArrived and returns true
    /// without calling the mover.
    /// </summary>
    public override bool Move(Vector3 destination)
    {
        if (_avatar != null && !_avatar.Completed)
        {
            param.SetPosition(destination);
            return false;

        }
        if (IsArrived(transform.position, destination))
        {
            MoveArrived();
            return true;
        }
        return _Move(destination);
    }

    /// <summary>
    /// The destination is stored first, so later IsArrived() calls compare against it. The mover
    /// gets the current MoveSpeed and the stopping distance, and the parameterless base Move()
    /// gives the result.
    /// </summary>
    bool _Move(Vector3 destination)
    {
        param.SetPosition(destination);
        //MapInfo 位置坐标改变总是移动放一起。 
        float speed = property.MoveSpeed;
        if (_mover != null)
        {
            _mover.Move(destination, speed, StoppingDistance());
        }
        return Move();
    }

    /// <summary>
    /// Unlike the Vector3 overload, the arrival check here uses IsArrived(), which compares against
    /// the destination already stored in param, not the target's position.
    /// </summary>
    bool Move(GameObject target)
    {
        if (_avatar != null && !_avatar.Completed)
        {
            param.SetPosition(target.transform.position);
            return false;
        }

        if (IsArrived())
        {
            MoveArrived();
            return true;
        }

        return _Move(target.transform.position);
    }

    public override float StoppingDistance()
    {
        return base.StoppingDistance();
    }
    /// <summary>
    /// 人物是否到达 设置目的地
    /// </summary>
    public bool IsArrivedTarget()
    {
        return IsArrived();
    }

    /// <summary>
    /// Compares the current position with the destination stored in param by the last Move or
    /// _Move.
    /// </summary>
    protected override bool IsArrived()
    {
        return IsArrived(transform.position, param.Destination());
    }

    protected override bool IsArrived(Vector3 source, Vector3 target)
    {
        return base.IsArrived(source, target);
    }

    /// <summary>
    /// NavCheck is used only to check that the point is walkable, and its retargeted destination is
    /// thrown away. The comparison uses the raw x and z at the current height, so height
    /// differences are ignored.
    /// </summary>
    public bool IsArrived(float targetX, float targetZ)
    {
        Vector3 destination;
        bool rt = NavCheck.TryRetargetPosition(transform.position, targetX, targetZ, out destination);
        if (!rt)
        {
            Print.LogError("坐标不在行走区域：  targetX:" + targetX + "   targetZ:" + targetZ);
            return rt;
        }
        Vector3 source = transform.position;
        Vector3 target = new Vector3(targetX, source.y, targetZ);
        return IsArrived(source, target);
    }

    /// <summary>
    /// The callback is cleared after it runs, so each assignment fires at most once. A callback
    /// that assigns a new mMoveArrived while running has that assignment cleared too.
    /// </summary>
    protected override void MoveArrived()
    {
        base.MoveArrived();

        if (mMoveArrived!=null)
        {
            mMoveArrived();
			mMoveArrived = null;
        }
    }
    public override bool Stand()
    {
        return base.Stand();
    }
/// <summary>
/// 随机互动次数计时
/// </summary>
    private void SetRefreshTime(float _time)
    {
        if (RefreshPetTimer != null)
        {
            return;
        }
        RefreshPetTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, RefreshPetTimer) as SecondUpdateTimer;
        RefreshPetTimer.End = TimeEnd;
    }

    /// <summary>
    /// Clearing both fields lets the next over-limit tap in OnTap open a fresh window with the
    /// count at 0.
    /// </summary>
    private void TimeEnd(CountDownTimer _cdTimer)
    {
        RefreshPetTimer = null;
        PetTouchCount = 0;
    }
    /// <summary>
    /// The tap is ignored when touching is disabled, when nothing was selected, or when there is no
    /// avatar.
    /// </summary>
    protected void OnTap(TapGesture eventData)
    {
        
        if (CharacterConfig.CanTouch == false)
        {
            return;
        }
        if (eventData==null||eventData.Selection == null)
        {
            return;
        }
        if (avatar == null)
        {
            return;
        }
        if (mTouchData==null)
        {
            mTouchData = new List<touchData>(ExcelData.Instance.GettouchDic().Values);
        }
        //找到与当前情绪 伴随状态 区域点的 行为数据
        MoodState tMoodState = BaseManager<MoodManager>.Instance().GetState();
        int tAccompanyType = MapInfo.accompanyType.GetHashCode();
        // In the sleep accompany form, rows are matched with MoodState.None instead of the current
        // mood.
        if (tAccompanyType == ACCOMPANY_TYPE.Sleep.GetHashCode())//睡觉不需要情绪状态  
        {
            tMoodState = MoodState.None;
        }
        // A row matches only when all three fields match: accompany form, mood id, and the name of
        // the tapped object as its area.
        tTouchdata = mTouchData.Find(e => { return e.accompany_form == tAccompanyType && e.emotion_id == tMoodState.GetHashCode() && e.area ==eventData.Selection.name;});
        // An id of 0 is treated as no matching row, and the tap does nothing.
        if (tTouchdata.id!=0)//存在
        {
            // PlayerManager.SetState decides whether this row's logical relationship allows an
            // interaction now; if not, the tap is dropped.
            bool isplay = PlayerManager.SetState(tTouchdata.logical_relationship_id);//能否互动判定
            if (isplay == false)
            {
                return;
            }
            if (tTouchdata.accompany_form == ACCOMPANY_TYPE.Normal.GetHashCode())//陪伴形态 
            {
                // Below 10 stored touches the animation plays, and the count and the daily Touch
                // achievement grow only when CharacterConfig.IsLine() is true.
                if (Property.TouchCount < 10)
                {
                    TouchController.PlayAnimater(this, tTouchdata);
                    if (CharacterConfig.IsLine())
                    {
                        Property.TouchCount++;
						BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Touch,1);
                    }

                }
                else
                {
                    // At 10 or more, taps are counted inside a timed window. For example, with
                    // extreme_behavior_value 3, taps 1 to 3 play the animation and the fourth and
                    // later call ShowPet(1), which does nothing while the pet is already shown.
                    if (RefreshPetTimer == null)
                    {
                        PetTouchCount = 0;
                        SetRefreshTime(TimeUtils.GetSecondTime(tTouchdata.extreme_behavior_time));
                    }

                    PetTouchCount++;
                    if (PetTouchCount > tTouchdata.extreme_behavior_value)
                    {
                        ShowPet(1);
                    }
                    else
                    {
                        TouchController.PlayAnimater(this, tTouchdata);
                    }
                }
            }
            else
            {
                // Forms other than Normal always play the animation, with no touch counting.
                TouchController.PlayAnimater(this, tTouchdata);
            }
        }
    }
    /// <summary>
    /// 设置属性数据  策划读取表的format 字段就是读取C#的类型
    /// </summary>
    public void SetParamData(RewardType _rewardType, int _value)
    {
        if (CharacterConfig.IsLine() == false)
        {
            return;
        }
        switch (_rewardType)
        {
            case RewardType.RewardExp:
                {
                    SetParamValue(ParamType.ExpType, BaseManager<LifeManager>.Instance().GetExpansionValue(_value));
                }
                break;
            case RewardType.RewardVigor:
                {
                    SetParamValue(ParamType.AccompanyVigorType, BaseManager<LifeManager>.Instance().GetExpansionValue(_value));
                }
                break;
            case RewardType.RewardClothing:
                {
                    SetParamValue(ParamType.GetClothing, _value);
                }
                break;
            case RewardType.RewardAccompany:
                {
                    SetParamValue(ParamType.AccompanyMode, _value);
                }
                break;
            case RewardType.RewardMood:
                {
                    SetParamValue(ParamType.Mood, _value);
                }
                break;
        }
    }
    /// <summary>
    /// 设置属性数据
    /// </summary>
    public void SetParamValue(ParamType _type, int _value)
    {
        // Passes effect id 0, which PlayEff ignores.
        SetParamValue(_type,_value,0);
    }

    /// <summary>
    /// Every case saves its change through RolePrefs. The effect is played after the switch, so
    /// cases that return early skip it: an already owned clothing, mode or card, or a card that is
    /// not there to remove.
    /// </summary>
    public void SetParamValue(ParamType _type, int _value,int effId)
    {
        if (CharacterConfig.IsLine() == false)
        {
            return;
        }
        switch (_type)
        {
            // Adds _value levels, loads the experience needed for the new level, and runs the
            // level-up behavior. It then saves, refreshes the bindings and achievements, and
            // notifies Android; below level 4 it also sends a guide update.
            case ParamType.LvType: //等级上涨
                {
                    Property.Level += _value;
                    relationData levelOveData = ExcelData.Instance.GetrelationData(Property.Level);
                    Property.ExpForNextLevel = levelOveData.exp;
                    LvUpEff();
                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.ExpNeed, Property.ExpForNextLevel);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.Relation, Property.GetRelation());
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.RelationStar, Property.GetRelationStar());
                    BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.RelationStar, Property.GetRelationStar());
                    BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Relation, Property.GetRelation());
                    BaseManager<LevelOpenManger>.Instance().PushOpenDataToAndroid();
                    if (Property.Level <4)
                    {
                        AndroidMessage data = new AndroidMessage();
                        Singleton<UnityCallAndroid>.GetInstance().WrapAndroidMsg(MessageID.UPdataGuideData, string.Empty, data);
                        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(data);
                    }
                    Singleton<UnityCallAndroid>.GetInstance().PushDataBuriedToAndroid("assistant_level_up",0,new string[]{"level",Property.Level.ToString()});

                }
                break;
            case ParamType.ExpType: //经验值增加
                {
                    Property.Exp = Property.Exp + _value;
                    // Strictly greater: experience exactly equal to the threshold does not level
                    // up.
                    if (Property.Exp > Property.ExpForNextLevel)//等级提升
                    {
                        // Carry the overflow into the next level. For example, with Exp 120 and
                        // ExpForNextLevel 100, Exp is reset to 0, the level goes up by 1, then 20
                        // is re-added. The recursion repeats while the remainder still exceeds the
                        // new threshold.
                        int tExpRemainder = Property.Exp - Property.ExpForNextLevel;
                        Property.Exp = 0;
                        // The level step runs first, so the remainder is checked against the new
                        // level's ExpForNextLevel.
                        SetParamValue(ParamType.LvType, 1);
                        SetParamValue(ParamType.ExpType, tExpRemainder);
                        // The call above has counted the remainder toward the daily experience.
                        _value -= tExpRemainder;
                    }
                    BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Get_EXp, DailyValueType.Vaule,_value);	//每日任务完成数据统计的接口

                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.Exp, Property.Exp);
                }
                break;
            case ParamType.AccompanyDayType://陪伴天数
                {
                    Property.AccompanyDays += _value;
                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.AccompanyDay, Property.AccompanyDays);
                }
                break;
            // Each call also counts one accompany minute, and every fifth call grants experience
            // expanded from 6 and resets the minute count. For example, calls 1 to 4 only count
            // and call 5 grants experience.
            case ParamType.AccompanyTimeType://陪伴累计计数
                {
                    Property.AccompanyTimes += _value;
					BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.AccompanyTimes, DailyValueType.Vaule, _value);
                    Property.AccompanyMinute++;
                    if (Property.AccompanyMinute >= 5)
                    {
                        Property.AccompanyMinute = 0;
                        int tValue = BaseManager<LifeManager>.Instance().GetExpansionValue(6);
                        SetParamValue(ParamType.ExpType, tValue);
                    }
                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.AccompanyTimes, Property.AccompanyTimes);
                }
                break;
            case ParamType.AccompanyVigorType://活力值数值
                {
                    Property.AccompanyVigor +=_value;
                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.AccompanyVigor, Property.AccompanyVigor);
                    // A positive value counts as vigor gained; zero or a negative value counts as
                    // vigor consumed, by its absolute value.
                    if (_value>0)
                    {
                        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Get_Vigor, DailyValueType.Vaule, _value);
					}else
					{
					    BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Consume_Vigor, DailyValueType.Vaule, Mathf.Abs(_value));
					}
                }
                break;
            case ParamType.LifeValueType://生活值数值
                {
                    int tOldLifeValue = Property.LifeValue;
                    // Life is clamped to 0 to 150; for example, 140 + 20 gives 150 and 10 - 30
                    // gives 0.
                    Property.LifeValue = Property.LifeValue + _value > 150 ? 150 : Property.LifeValue + _value;
                    if (Property.LifeValue < 0)
                    {
                        Property.LifeValue = 0;
                    }
                    RolePrefs.SetPropertyData(Property);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.LifeValue, Property.LifeValue);
                    // The achievements count crossings, not levels: rising from 100 or less to
                    // above 100, or falling from 50 or more to below 50.
                    if (tOldLifeValue <= 100 && Property.LifeValue > 100)
                        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Life_Satisfy,  1);
                    if (tOldLifeValue >= 50 && Property.LifeValue < 50)
                        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Life_Hungry,  1);
                }
                break;
            // Nothing is stored in Property here; the value goes only to the achievement counter
            // and the binding.
            case ParamType.AcquaintanceDayType://相识天数
                {
					BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.AcquaintanceDay, DailyValueType.Vaule, _value);
                    BaseManager<PlayerManager>.Instance().SetBindingValue(BindingPropertys.AcquaintanceDay, _value);
                }
                break;
            #region 数据集合为字段
            case ParamType.YearType://年份数据
                {
                    Param.Year = _value;
                    RolePrefs.SetParamData(Param);
                }
                break;
            case ParamType.DayType://天数数据
                {
                    Param.DayOfYear = _value;
                    RolePrefs.SetParamData(Param);
                }
                break;
            case ParamType.Hour:
                {
                    Param.Hour = _value;
                    RolePrefs.SetParamData(Param);
                }
                break;
            case ParamType.TouchCount://点击历史数据
                {
                    Property.TouchCount = _value;
                    RolePrefs.SetParamData(Param);
                }
                break;
            // Clothings is a string of ids, each followed by Tag0. IsHas blocks duplicates, so
            // each id is listed once and no achievement is counted twice.
            case ParamType.GetClothing://当前服装指定衣服集合
                {
                    bool tIsSave = IsHas(Property.Clothings, _value);
                    if (tIsSave)
                    {
                        return;
                    }
                    Property.Clothings += _value.ToString() + StringUtils.Tag0;
                    RolePrefs.SetPropertyData(Property);
					BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.clothing_Collect, 1);
                }
                break;
            case ParamType.AccompanyMode://指定拥有的伴随形态集合
                {
                    bool tIsSave = IsHas(Property.AccompanyMode, _value);
                    if (tIsSave)
                    {
                        return;
                    }
                    Property.AccompanyMode += _value.ToString() + StringUtils.Tag0;
                    RolePrefs.SetPropertyData(Property);
                }
                break;
            case ParamType.Mood://增加心情碎片
                {
                    // Mood is clamped to 1 to 90.
                    Property.MoodValue = Property.MoodValue + _value > 90 ? 90 : Property.MoodValue + _value;
                    if (Property.MoodValue < 1)
                    {
                        Property.MoodValue = 1;
                    }
                    RolePrefs.SetPropertyData(Property);
                }
                break;
            case ParamType.AddCard://增加智能机卡片集合 
                {
                    bool tIsSave = IsHas(Property.CardView, _value);
                    if (tIsSave)
                    {
                        return;
                    }
                    Property.CardView += _value.ToString() + StringUtils.Tag0;
                    RolePrefs.SetPropertyData(Property);
                }
                break;
            case ParamType.RemoveCard://删除智能机卡片集合集合 
                {
                    bool tIsSave = IsHas(Property.CardView, _value);
                    if (tIsSave==false)
                    {
                        return;
                    }
                    string mValue = StringUtils.Tag0 + _value.ToString() + StringUtils.Tag0;
                    // Replace removes every occurrence of the id between two Tag0; a Tag0 put in
                    // front of the first entry lets it match too, so 2 is not cut from 12.
                    Property.CardView=(StringUtils.Tag0 + Property.CardView).Replace(mValue, StringUtils.Tag0.ToString()).Substring(1);
                    RolePrefs.SetPropertyData(Property);
                }
                break;
            #endregion
        }
        PlayEff(effId);
    }
    /// <summary>
    /// 是否包含
    /// </summary>
    private bool IsHas(string _data, int _id)
    {
        if (!string.IsNullOrEmpty(_data))
        {
            int[] tData = StringUtils.SpliteInt(_data, StringUtils.Tag0);
            for (int i = 0; i < tData.Length; i++)
            {
                if (tData[i] == _id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses row 1 of the level table and needs no avatar. Only the first id in its Tag1-separated
    /// behavior list is played, and its finish callback resets the action state.
    /// </summary>
    private void LvUpEff()
    {
        if (avatar == null)
        {
            return;
        }
        level_upData leveOveData = ExcelData.Instance.Getlevel_upData(1);//等级配置表数据
        bool isplay = PlayerManager.SetState(leveOveData.logical_relationship_id);
        if (isplay == false)
        {
            return;
        }
        int[] tBehaviorId=StringUtils.SpliteInt(leveOveData.behavior_id,StringUtils.Tag1);
        PlayerDict.player.mCharacterBehavior.SetBehaviorData(tBehaviorId[0], BehaViorFinishCallBack);
    }

    private void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }

    /// <summary>
    /// Ids below 1 are skipped. The duration is stored in milliseconds and turned into seconds, so
    /// "1500" gives 1.5. Effects bound to a name containing Top or BottomRight go under the main
    /// panel's effect parent; all others go under the avatar.
    /// </summary>
    private void PlayEff(int effId)
    {
        if (effId < 1)//配置数据特定bug 只有大于0才有效
        {
            return;
        }
        effect_resourceData tEffectData = ExcelData.Instance.Geteffect_resourceData(effId);
        if (tEffectData.id!=0)
        {
            if (tEffectData.bind_name.Contains("Top") || tEffectData.bind_name.Contains("BottomRight"))
            {
                EffectFactory.Create(tEffectData.name, SingletonPanel<MainPanel>.Instance().EffParent, tEffectData.bind_name
                , float.Parse(tEffectData.special_effects_duration_time) * 0.001f);
            }
            else
            {
                EffectFactory.Create(tEffectData.name, avatar.gameObject.transform, tEffectData.bind_name
                , float.Parse(tEffectData.special_effects_duration_time) * 0.001f);
            }
        }
    }

    /// <summary>
    /// Ignored while the pet is shown or when the hint id is below 1. Otherwise the pet slides and
    /// grows over 0.5 s, plays its motion at 3.05 s and is destroyed at 6.5 s. Random.Range with
    /// int bounds excludes 2, so the index is 0 or 1.
    /// </summary>
    public void ShowPet(int hintId)
    {
        if (PetShow)
        {
            return;
        }
        _hint= ExcelData.Instance.GethintData(hintId);
        if (_hint.id<1)
        {
            return;
        }
        if (_housePet == null)
        {
            CreatePet(_hint.name);
        }
        else
        {
            _housePet.gameObject.SetActive(true);
        }
        PlayEff(_hint.effect_id);
        int tRandom = UnityEngine.Random.Range(0, 2);
        Vector3 tPos = new Vector3(Localx[tRandom],localY,0);
        _housePet.gameObject.transform.DOBlendableLocalMoveBy(tPos, ScaleTime);
        _housePet.gameObject.transform.DOBlendableScaleBy(new Vector3(_localScale,_localScale,_localScale), ScaleTime);
        Invoke("PetPlay",3.05f);
        PetShow = true;
        Invoke("DisablePet", 6.5f);
        // Picks one id from the hint's ';'-separated voice ids using its voice percentages; it
        // plays only if that id has a dialogue row.
        int tValue =StringUtils.RandomValues(_hint.voice_percent,_hint.voice_id,';');
        voice_dialogueData tVoiceData = ExcelData.Instance.Getvoice_dialogueData(tValue);
        if (tVoiceData.id!=0)
        {
            AudioManager.Instance().PlayAudio(tVoiceData.id);
        }
    }
    /// <summary>
    /// Plays the hint's motion at the delay set by ShowPet; if DisablePet has already removed the
    /// pet, it does nothing.
    /// </summary>
    private void PetPlay() {
        if (_housePet!=null&&_housePet.avatar != null)
        {
            _housePet.avatar.Play(_hint.motion_id);
        }
    }

    /// <summary>
    /// 创建时间小树
    /// </summary>
    private void CreatePet(string _modleId)
    {
        int.TryParse(_modleId,out int _id);
        pakeData modelData = ExcelData.Instance.GetpakeData(_id);
        if (mHousePet == null)
        {
            Transform tBindTran = BehaviourRef.FindChild(gameObject, "bind_pake_001");
            GameObject intance = new GameObject("HousePet1");
            intance.transform.SetParent(tBindTran);
            intance.transform.localPosition = Vector3.zero;
			intance.transform.localEulerAngles = Vector3.zero;
            intance.transform.localScale = Vector3.zero;
            _housePet = BehaviourRef.GetComponent<HousePet>(intance);
            _housePet.SpawnAvatar(modelData.name);
        }
    }

    /// <summary>
    /// Destroys the pet and clears the field, so the next ShowPet builds a new one, then resets the
    /// action state.
    /// </summary>
    private void DisablePet()
    {
        PetShow = false;
        if (_housePet!=null)
        {
            GameObject.Destroy(_housePet.gameObject);
            _housePet = null;
        }
        PlayerManager.RestActionState();
    }
}
