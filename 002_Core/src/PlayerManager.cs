/*
 * Manages the player character's data. It registers handlers for role-data query and set messages
 * from the Android side, restores or builds the player's Param and Property, replies through
 * UnityCallAndroid, and pushes selected property values to bound UI Text lists. InitPlayer creates
 * the player asynchronously when none exists, fills its data from RolePrefs or else from role
 * table row 1, spawns the avatar and has the daily, achievement, task, guide and level managers
 * read their local data. Tick does nothing until Init has set the shared inited flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

#region 属性绑定枚举
public enum BindingPropertys
{
	AccompanyTimes,
	LifeValue,
	AcquaintanceDay,
	Exp,
	AccompanyVigor,
	ExpNeed,
	Relation,
	RelationStar,
	AccompanyDay,
}
#endregion

/// <summary>
/// 玩家数据管理接口
/// </summary>
public class PlayerManager : BaseManager<PlayerManager>, IManager
{
    /// <summary>
    /// Receives LifeValue updates from SetBindingValue in place of any bound Text.
    /// </summary>
    public Action<int> UpdataLife;
    /// <summary>
    /// Static and built on the first SetState call that finds a player; later calls reuse it.
    /// </summary>
    private static PlayerActionState mPlayerActionState = null;

    /// <summary>
    /// Maps each bindable property to the Text components showing it; a Text is held at most once
    /// per property.
    /// </summary>
    private Dictionary<BindingPropertys, List<Text>> PropertyBindingDict = new Dictionary<BindingPropertys, List<Text>>();
    #region Init
    public void Init()
	{
        MessageFactory.RegisterMessageCallback(MessageID.Query_RoleData, RoleDataCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.Set_RoleData, SetRoleDataCallBack);
        m_sbInited = true;
	}
	#endregion

	private float lastDir = 0f;
	/// <summary>
	/// Handles Set_RoleData. The message body carries only an auth state, which selects a
	/// logged-out reset, a rebuild after a data error, or applying role data fetched from
	/// Unity3dHelper; every path, including an unrecognised state, ends with the level card view
	/// save.
	/// </summary>
	void SetRoleDataCallBack(AndroidMessage _message)
    {
        AuthClass _auth = JsonUtils.DeserializeObject<AuthClass>(_message.MsgBody);
        if (_auth.authState.Equals("logout"))
        {
            //本模式下经营登出则切换为未登录状态
            Print.LogError("SetRoleData()  logout !!!!!!!!!!!");
            // Zero is the id used for a user who is not logged in, so the logged-out state loads
            // role data stored under id 0.
            CharacterConfig.CharacterId = 0; //测试版本未登录用户储存数据的id为0
            RolePrefs.LoadRoleData(CharacterConfig.CharacterId);
            ChangeAccount();
        }
        else if (_auth.authState.Equals("getDataError"))
        {
            //解析数据出错则构建一个新的数据
            Print.LogError("SetRoleData()  getDataError !!!!!!!!!!!");
            // On a data error the locally stored data for the user id is loaded, and ChangeAccount
            // either applies it or builds defaults.
            CharacterConfig.CharacterId = Unity3dHelper.GetUserId();
            RolePrefs.LoadRoleData(CharacterConfig.CharacterId);
            ChangeAccount();
        }
        else if (_auth.authState.Equals("getDataSuccess"))
        {
            Print.LogError("SetRoleData()  getDataSuccess !!!!!!!!!!!");
            CharacterConfig.CharacterId = Unity3dHelper.GetUserId();
            string temp = Unity3dHelper.getRoleDataJsonStr();
            Print.LogError("temp:" + temp);
            ServerRoleSendData autoData = null;
            // A parse failure is only logged; autoData stays null and the code below continues
            // with the player's current Param and Property.
            try
            {
                autoData = JsonUtils.DeserializeObject<ServerRoleSendData>(temp);
            }
			catch (Exception e)
			{
                Print.LogError("登录数据解析错误!!!:" + e.ToString() );
			}
            //没有玩家数据Player预制体则不执行
            Player paddington = PlayerDict.player;

            // Without a player object nothing is applied and only the final save runs.
            if (paddington != null)
            {
                //应用人物参数
                if (autoData != null && autoData.SendParam != null)
                {
                    Print.Log("tRSD.SendParam:" + autoData.SendParam);
                    paddington.Param = new CharacterParam(autoData.SendParam);
                }

                //应用人物属性
                if (autoData != null && autoData.SendProperty != null)
                {
                    Print.Log("tRSD.SendProperty:" + autoData.SendProperty);
                    paddington.Property = autoData.SendProperty;
                }

                //如果android数据解析为空，则appid等于userid
                //如果unity储存数据为出现问题，则appid等于userid
                if (autoData == null)
                {
                    // When parsing failed, or the parsed ObjID is 0, the user id becomes the
                    // object id; a parsed ObjID of 57 is kept as is.
                    paddington.Param.ObjID = CharacterConfig.CharacterId;
                }
                else if (paddington.Param.ObjID == 0)
                {
                    paddington.Param.ObjID = CharacterConfig.CharacterId;
                }

                // A DataID of 0 is treated as unset and replaced with 1 before it is saved and
                // used to spawn the avatar.
                if (paddington.Param.DataID == 0)
                {
                    paddington.Param.DataID = 1;
                }

                //设置玩家认识天数(之前已保存)
                paddington.Property.SetAcquaintanceDay();
                // Saving follows the ObjID and DataID corrections so RolePrefs stores the
                // corrected values.
                RolePrefs.SetData(paddington.Param, paddington.Property);

                paddington.SpawnAvatar(paddington.Param.DataID);
                //加载管理器
                LoadManagerData();

                // These pushes come after LoadManagerData so the level manager has already read
                // its local data.
                BaseManager<LevelOpenManger>.Instance().PushLeftCardDataToAndroid();
                BaseManager<LevelOpenManger>.Instance().PushOpenDataToAndroid();

                // Sends five values to Android and to bound Text; LifeValue goes to the UpdataLife
                // callback instead of a Text.
                SetBindingValue(BindingPropertys.AccompanyTimes, paddington.Property.AccompanyTimes);
                SetBindingValue(BindingPropertys.LifeValue, paddington.Property.LifeValue);
                SetBindingValue(BindingPropertys.AcquaintanceDay, paddington.Property.GetAcquaintanceDays());
                SetBindingValue(BindingPropertys.Exp, paddington.Property.Exp);
                SetBindingValue(BindingPropertys.AccompanyVigor, paddington.Property.AccompanyVigor);
            }
        }
        BaseManager<LevelOpenManger>.Instance().SaveLefeCardViewData();
    }

    /// <summary>
    /// Answers Query_RoleData by serialising the player's current Param and Property into a reply
    /// carrying the same message id; the reply is sent only when the request's MsgBack flag is set.
    /// </summary>
    void RoleDataCallBack(AndroidMessage _message)
    {
        Player player = PlayerDict.player;
        if (player == null)
        {
            Print.LogError("player is null !!!!");
            return;
        }

        AndroidMessage arm = new AndroidMessage();
        arm.MsgId = _message.MsgId;
        RoleSendData autoData = new RoleSendData(player.Param, player.Property);
        arm.MsgBody = JsonUtils.SerializeObject(autoData);
        if (_message.MsgBack)
        {
            Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(arm);
        }
    }
    #region LoadDailyManager
    /// <summary>
    /// Each manager reads its own local save; SetRoleDataCallBack, ChangeAccount and InitPlayer
    /// call this after the player's data is in place.
    /// </summary>
    private void LoadManagerData()
    {
        BaseManager<DailyManager>.Instance().ReadLocalData();
        BaseManager<AchievementManager>.Instance().ReadLocalData();
        BaseManager<TaskManager>.Instance().ReadLocalData();
        BaseManager<GuideManager>.Instance().ReadLocalData();
        BaseManager<LevelOpenManger>.Instance().ReadLocalData();
    }
    #endregion

    #region Logic Update Function

    public void DoTick()
    {
    }
    /// <summary>
    /// Static entry for the update loop; until Init has set m_sbInited it returns at once, then it
    /// forwards to the instance's DoTick.
    /// </summary>
    public static void Tick()
    {
        if (false == m_sbInited) return;
        Instance().DoTick();
    }
	#endregion

	#region Logic Data Manage Function
    /// <summary>
    /// 重置角色数据与位置
    /// </summary>
    public void ResetPlayer()
    {
        //由于加载游戏场景角色造成开始界面卡顿，现改为游戏启动时再加载角色
    }

    /// <summary>
    /// Reapplies role data after an account change. A saved Param in RolePrefs is copied onto the
    /// player, Property only when it was also saved, and the avatar respawns from the saved DataID;
    /// otherwise defaults come from role row 1. Manager data reloads only when a player exists, but
    /// the two level pushes to Android run in every case.
    /// </summary>
    public void ChangeAccount()
    {      
        Player player = PlayerDict.player;
        if (player != null)
        {
            if (RolePrefs.CurrentParam != null)
            {
                Print.LogError("ChangeAccount()  has Role Data !!!!!!!!!!!");

                player.Param = RolePrefs.CurrentParam;
                if (RolePrefs.CurrentProperty != null)
                {
                    player.Property = RolePrefs.CurrentProperty;
                }
                // Arguments are x, z, direction and speed, matching InitialData, which stores the
                // second value of initial_position in PositionZ.
                player.InitPosition(player.Param.PositionX, player.Param.PositionZ, player.Param.Dir, player.Property.MoveSpeed);
                player.SpawnAvatar(player.Param.DataID);
            }
            else
            {
                Print.LogError("ChangeAccount()  No Role Data !!!!!!!!!!!");

                //开始配置玩家数据
                role_dataData dataItem = ExcelData.Instance.Getrole_dataData(1);
                player.Param.ObjID = CharacterConfig.CharacterId;
                player.Property.CharacterID = CharacterConfig.CharacterId;
                InitialData(player, dataItem);
                //初始化位置
                float[] list = StringUtils.SpliteFloat(dataItem.initial_position, ';');
                if (list != null && list.Length >= 3)
                {
                    player.InitPosition(list[0], list[1], list[2], dataItem.velocity);
                }
                player.SpawnAvatar(dataItem.mode_id);
            }
            LoadManagerData();
        }

        BaseManager<LevelOpenManger>.Instance().PushLeftCardDataToAndroid();
        BaseManager<LevelOpenManger>.Instance().PushOpenDataToAndroid();
    }

	/// <summary>
	/// 重置主角数据与位置
	/// </summary>
	public void InitPlayer()
	{
        // With no player yet, the character is created asynchronously and the setup runs in the
        // load callback; with an existing player, the avatar and position are reset from Param or,
        // in Sleep accompany mode, from MapInfo.
        Player player = PlayerDict.player;
        if (player == null)
        {
            #region 角色创建
            SingletonMono<CharacterLoader>.Instance().CreateAsync(CharacterType.Player, RolePrefs.LoadCharacterId, (BaseCharacter character) =>
            {
                Player _player = PlayerDict.player;
                // If PlayerDict.player is still null when the callback runs, it does nothing.
                if (_player != null)
                {
                    if (RolePrefs.CurrentParam != null)
                    {
                        Print.LogError("InitPlayer()  has Role Data !!!!!!!!!!!");

                        _player.Param = RolePrefs.CurrentParam;
                        if (RolePrefs.CurrentProperty != null)
                        {
                            _player.Property = RolePrefs.CurrentProperty;
                        }

                        _player.InitPosition(_player.Param.PositionX, _player.Param.PositionZ, _player.Param.Dir, _player.Property.MoveSpeed);

                        //人物场景加载完才激活主场景和人物控制
                        _player.SpawnAvatar(_player.Param.DataID, (AvatarAgent _avatar) =>
                        {
                            //发送unity加载成功消息
                            Singleton<UnityCallAndroid>.GetInstance().SendRoleLoaded();
                            // Runs only once the avatar has loaded and only on the saved-data
                            // path; the default-data path below sets no game state here.
                            SingletonMono<GameController>.Instance().SetState(GameState.Scene);
                            CharacterConfig.CanAI = true;
                        });
                        BaseManager<LevelOpenManger>.Instance().SaveLefeCardViewData();
                    }
                    else
                    {
                        Print.LogError("InitPlayer()  No Role Data !!!!!!!!!!!");

                        //开始配置玩家数据
                        role_dataData dataItem = ExcelData.Instance.Getrole_dataData(1);
                        // Fills Param and Property from role row 1, including setting FirstGame to
                        // false.
                        InitialData(_player, dataItem);

                        //初始化位置
                        float[] list = StringUtils.SpliteFloat(dataItem.initial_position, ';');
                        if (list != null && list.Length >= 3)
                        {
                            _player.InitPosition(list[0], list[1], list[2], dataItem.velocity);
                        }
                        //人物场景加载完才激活主场景和人物控制
                        _player.SpawnAvatar(dataItem.mode_id, (AvatarAgent _avatar) =>
                        {
                            // InitialData has just set FirstGame to false, so on this path the
                            // effect is preloaded and FirstGame is set to true before the data is
                            // saved.
                            if (!_player.Param.FirstGame)
                            {
                                LoadEff();
                                _player.Param.FirstGame = true;
                            }
                            // Saving inside the avatar callback stores the new role data only
                            // after the avatar has loaded.
                            RolePrefs.SetData(_player.Param, _player.Property);
                            BaseManager<LevelOpenManger>.Instance().SaveLefeCardViewData();
                        });
                    }

                    GameSceneController.Instance().SetCameraData();

                    Print.LogError("InitPlayer() _player.Param.FirstGame:" + _player.Param.FirstGame);

                    //加载日常活动管理器
                    LoadManagerData();

                    SetBindingValue(BindingPropertys.AccompanyTimes, _player.Property.AccompanyTimes);
                    SetBindingValue(BindingPropertys.LifeValue, _player.Property.LifeValue);
                    SetBindingValue(BindingPropertys.AcquaintanceDay, _player.Property.GetAcquaintanceDays());
                    SetBindingValue(BindingPropertys.Exp, _player.Property.Exp);
                    SetBindingValue(BindingPropertys.AccompanyVigor, _player.Property.AccompanyVigor);
                }
            });
            #endregion
        }
        else
        {
            // Only Normal and Sleep are handled; for any other accompany type the avatar and
            // position stay as they are, but the state still switches to Scene.
            if (MapInfo.accompanyType == ACCOMPANY_TYPE.Normal)
            {
                player.SpawnAvatar(player.Param.DataID);
                player.ResetPosition(player.Param.PositionX, player.Param.PositionZ, player.Param.Dir);

                GameSceneController.Instance().SetCameraData();
            }
            else if (MapInfo.accompanyType == ACCOMPANY_TYPE.Sleep)
            {
                lastDir = player.transform.eulerAngles.y;
                // Sleep mode switches to a fixed avatar by name and takes its position from
                // MapInfo, which includes a height value that the Normal path does not pass.
                player.SpawnAvatar("Aimiliya_04");

                player.ResetPosition(MapInfo.PosX, MapInfo.PosY, MapInfo.PosZ, MapInfo.Dir);
                GameSceneController.Instance().SetCameraData();
            }


            SingletonMono<GameController>.Instance().SetState(GameState.Scene);
        }
	}

    private void LoadEff()
    {
        // Once the effect has loaded, the role-loaded notice is sent to Android; this is where the
        // default-data path of InitPlayer sends it.
        SingletonMono<EffectLoader>.Instance().PreloadAsyns("Effect/effect_shoujibaozha_01", (UnityEngine.GameObject go) =>
        {
            Singleton<UnityCallAndroid>.GetInstance().SendRoleLoaded();
        });
    }
    #endregion

    #region SetStateFunc
    /// <summary>
    /// Returns false without creating the state object when there is no player; after the first
    /// successful call the same state object handles every request.
    /// </summary>
    public static bool SetState(int _functionId)
    {
        if (null == mPlayerActionState)
        {
            Player player = PlayerDict.player;
            if (null == player)
            {
                return false;
            }

            mPlayerActionState = new PlayerActionState(player);
        }

        return mPlayerActionState.SetState(_functionId);
    }

    public static void RestActionState()
    {
        // Does nothing before the first successful SetState, since the state object does not exist
        // until then.
        if (null != mPlayerActionState)
        {
            mPlayerActionState.ResetActionState();
        }
    }
    #endregion

    #region SpawnAvatar
    public void SpawnAvatarData(int _DataID, UnityEngine.Events.UnityAction<AvatarAgent> callback)
    {
        Player player = PlayerDict.player;
        // Respawns only when the requested id differs from the current DataID; a repeat request
        // does nothing and its callback is never invoked.
        if (player != null && player.Param.DataID != _DataID)
        {
            player.Param.DataID = _DataID;
            player.SpawnAvatar(_DataID, callback);
        }
    }
    public void SpawnAvatarData(int _DataID)
    {
        Player player = PlayerDict.player;
        if (player != null && player.Param.DataID != _DataID)
        {
            player.Param.DataID = _DataID;
            player.SpawnAvatar(_DataID);
        }
    }
    #endregion

    #region private method
    /// <summary>
    /// 角色相关数据初始化
    /// </summary>
    /// <param name="_character"></param>
    /// <param name="_data"></param>
    private void InitialData(Player _character, role_dataData _data)
    {
        _character.Param.DataID = _data.Id;
        _character.Param.ObjID = CharacterConfig.CharacterId;
        _character.Param.FirstGame = false;//表示不是第一次登陆(用于区分本地数据和服务器数据)
        _character.Param.Name = _data.role_name;
        _character.Param.modelHeight = _data.mode_height;
        _character.Param.Radius = _data.mode_radii; //通过mode_radii获取到玩家的Radius,又重置cc和碰撞体大小LoadAvatar()

        // Level starts at the initial relation value, which also picks the relation row whose exp
        // becomes the threshold for the next level.
        _character.Property.Level = _data.initial_relation;

        // Clothing is stored as a string: the initial clothing id followed by StringUtils.Tag0.
        _character.Property.Clothings = _data.initial_clothing.ToString() + StringUtils.Tag0;
        relationData relationItem = ExcelData.Instance.GetrelationData(_data.initial_relation);
        _character.Property.ExpForNextLevel = relationItem.exp;
        _character.Property.LifeValue = _data.initial_exist_value;
        _character.Property.Exp = _data.initial_emotion_granule;
        _character.Property.AccompanyVigor = _data.initial_accompany_archaeus;
        _character.Property.MoodValue = _data.initial_mood;

        float[] list = StringUtils.SpliteFloat(_data.initial_position, ';');
        if (list != null && list.Length >= 3)
        {
            _character.Param.PositionX = list[0];
            _character.Param.PositionZ = list[1];
            _character.Param.Dir = list[2];
        }

        // Model data comes from the clothes table keyed by mode_id, the same id ChangeAccount and
        // InitPlayer pass to SpawnAvatar on this path.
        model_clothesData clothesItem = ExcelData.Instance.Getmodel_clothesData(_data.mode_id);

        _character.modelParam.ModelData = clothesItem;
        _character.modelParam.ModelName = clothesItem.model_name;
        _character.Property.CharacterID = CharacterConfig.CharacterId;
        _character.Property.MoveSpeed = _data.velocity;
    }
    #endregion

    #region 属性绑定
    public void SetPropertyBinding(BindingPropertys property, Text text)
    {
        // Creates the list on first use for a property; binding the same Text twice has no effect.
        if (PropertyBindingDict.ContainsKey(property))
        {
            if (PropertyBindingDict[property].Contains(text) == false)
            {
                PropertyBindingDict[property].Add(text);
            }
        }
        else
        {
            PropertyBindingDict.Add(property, new List<Text>());
            PropertyBindingDict[property].Add(text);
        }
    }

    public void RemovePropertyBinding(BindingPropertys property, Text text)
    {
        // Removing an unbound Text or property does nothing, and emptied lists stay in the
        // dictionary.
        if (PropertyBindingDict.ContainsKey(property))
        {
            if (PropertyBindingDict[property].Contains(text) == true)
            {
                PropertyBindingDict[property].Remove(text);
            }
        }
    }
    public void SetBindingValue(BindingPropertys property, int _value)
    {
        // Every value goes to Android first. LifeValue then goes only to UpdataLife;
        // AccompanyTimes is formatted by TimeUtils.FormatHMName, AcquaintanceDay gets the suffix 天
        // so 12 shows as "12天", and the rest show as plain numbers.
        Singleton<UnityCallAndroid>.GetInstance().PushRoleDataToAndroid(property, _value);
        if (property == BindingPropertys.LifeValue)
        {
            if (UpdataLife != null)
            {
                UpdataLife(_value);
            }
            return;
        }

        string tempValue = string.Empty;
        switch (property)
        {
            case BindingPropertys.AccompanyTimes:
                tempValue = TimeUtils.FormatHMName(_value);
                break;
            case BindingPropertys.AcquaintanceDay:
                tempValue = _value.ToString() + "天";
                break;
            default:
                tempValue = _value.ToString();
                break;
        }
        SetBindingValue(property, tempValue);
    }
    private void SetBindingValue(BindingPropertys property, string text)
    {
        // Properties with no bound Text are skipped.
        if (PropertyBindingDict.ContainsKey(property))
        {
            foreach (Text txt in PropertyBindingDict[property])
            {
                txt.text = text;
            }
        }
    }
    #endregion

    #region IManager
    /// <summary>
    /// The explicit interface members forward to the class's public Reset and Clear.
    /// </summary>
    void IManager.Reset()
    {
        this.Reset();
    }

    void IManager.Clear()
    {
        this.Clear();
    }

    /// <summary>
    /// Shape of the Set_RoleData message body; only authState is read.
    /// </summary>
    public class AuthClass 
    {
        public string authState;
    }
    #endregion
}
