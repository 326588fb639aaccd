/*
 * Receives messages from Android, routes them through MessageFactory, and defines the payload
 * classes that travel in AndroidMessage.MsgBody. AndroidCallUnity.CallQuery parses the incoming
 * JSON envelope and dispatches it by MsgId to the handlers that AndroidMessageManger.Init
 * registered. Init must therefore run before messages arrive; otherwise MessageFactory only logs a
 * warning. Handlers update game state, open or close the scene window, count achievement events,
 * or reply through UnityCallAndroid. The small payload classes are the body shapes that
 * UnityCallAndroid serializes for outgoing pushes.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidCallUnity : MonoBehaviour
{
    /// <summary>
    /// Text that does not parse into an envelope is dropped without a log entry.
    /// </summary>
    public void CallQuery(string msg)
    {
        AndroidMessage message = JsonUtils.DeserializeObject<AndroidMessage>(msg);
        if (message == null)
            return;
        MessageFactory.MessageCallback(message.MsgId, message);
    }
}

/// <summary>
/// Reply body for QueryRoleInfo, filled from the current player in QueryRoleInfoCallBack.
/// </summary>
public class RoleInfo
{
    public string mName;
    public int mRelation;
    public int mRelationStar;
    public int mExp;
    public int mExpNeed;

    public int AccompanyDays;
    public int AccompanyVigor;
}

public class SkinPOJO
{
    public int currentId;
}

/// <summary>
/// Body of a PushDataToAndroid message, sent by UnityCallAndroid.PushDataToAndroid.
/// </summary>
public class RefreshData
{
    public DataType mType;
    public int mDataId;
    public int mCurrentValue;

    public bool IsComplete;

    public RefreshData(DataType _type, int _dataID, int _value, bool _complete)
    {
        mType = _type;
        mDataId = _dataID;
        mCurrentValue = _value;
        IsComplete = _complete;
    }
}

public class RefreshRoleData
{
    public BindingPropertys mBindingPropertys;
    public int mPropertyValue;

    public RefreshRoleData(BindingPropertys _property ,int _value)
    {
        mBindingPropertys = _property;
        mPropertyValue = _value;
    }
}

public class RoleSendData
{
    public CharacterParam SendParam;
    public CharacterProperty SendProperty;

    public RoleSendData(CharacterParam _Param, CharacterProperty _Property)
    {
        SendParam = _Param;
        SendProperty = _Property;
    }
}

public class ServerRoleSendData
{
    public ServerCharacterParam SendParam;
    public CharacterProperty SendProperty;

    public ServerRoleSendData(ServerCharacterParam _Param, CharacterProperty _Property)
    {
        SendParam = _Param;
        SendProperty = _Property;
    }
}

public class PushLevelOpen
{
    /// <summary>
    /// Created empty, so a push with nothing open serializes an empty list rather than null.
    /// </summary>
    public List<OpenType> mList = new List<OpenType>();
}

public class PushClothings
{
    public int currentId;
    public List<ClothingData> currentList;
}

public class ConvertResult
{
    public bool Success;
}

public class PushOpenPanel
{
    public List<OpenPanel> mList = new List<OpenPanel>();
}

public class AndroidTaskEvent
{
    public DailyType dailyType;
}

/// <summary>
/// Body for PushDataBuriedToAndroid. The extra strings are read as alternating key and value
/// entries.
/// </summary>
public class DataBuried
{
    private Dictionary<string, string> mDict = new Dictionary<string,string>();

    public string eventid;

    public string mDictValues;

    public int value;

    public DataBuried(string _event,int _value,params string[] _datas)
    {
        eventid = _event;
        value = _value;
        // Only every second element (odd i) acts, reading the pair at i-1 and i. Example:
        // ("a","1","b","2","c") yields {a:1, b:2}; the unpaired trailing "c" is ignored.
        for (int i = 0; i < _datas.Length; i++)
        {
            int pos = i + 1;
            if (pos % 2 == 0)
            {
                string key = _datas[pos - 2];
                string dataValue = _datas[pos-1];
                // For a repeated key, the first value is kept and the later one is only logged.
                if (mDict.ContainsKey(key))
                {
                    Print.LogError("Cant Add key :" + key);
                }
                else
                {
                    mDict.Add(key, dataValue); 
                }
            }
        }
        // The pairs travel as a JSON string nested inside this object's own JSON.
        mDictValues = JsonUtils.SerializeObject<Dictionary<string, string>>(mDict);
    }
}

public class AccompanyState
{
    public bool IsAccompany;
    public AccompanyState(bool _accompany)
    {
        IsAccompany = _accompany;
    }
}

public class UpdataAchievementList
{
    public int RemoveDataId;
    public AchievementData AddData;
    public UpdataAchievementList(int _removeId , AchievementData _addData)
    {
        RemoveDataId = _removeId;
        AddData = _addData;
    }
}

public class ChangeNameResult
{
    public string roleName;
}

/// <summary>
/// Handles the incoming Android message ids and sends push notifications back out.
/// </summary>
public class AndroidMessageManger : BaseManager<AndroidMessageManger>,IManager
{
    /// <summary>
    /// Registering an id replaces any handler already stored for it, because MessageFactory keeps
    /// one per id.
    /// </summary>
    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.PushMessage, PushMessageCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.QueryRoleInfo, QueryRoleInfoCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.InLauncherScreen, InLauncherScreenCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.LeaveLauncherScreen, LeaveLauncherScreenCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.InUnityScene, InUnitySceneCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.LeaveUnityScene, LeaveUnitySceneCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.VoiceStateChange,VoiceChangeCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.AndroidEventCallBack,AndroidEventCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.ChangeRoleName, ChangeNameCallBack);
    }

    /// <summary>
    /// The name changes only when the body parses and a current role parameter exists; otherwise
    /// the message has no effect.
    /// </summary>
    void ChangeNameCallBack(AndroidMessage _message)
    {
        ChangeNameResult result = JsonUtils.DeserializeObject<ChangeNameResult>(_message.MsgBody);
        if (result != null)
        {
            if (RolePrefs.CurrentParam != null)
            {
                RolePrefs.CurrentParam.Name = result.roleName;

            }
        }
    }

    void AndroidEventCallBack(AndroidMessage _message)
    {
        AndroidTaskEvent taskevent = JsonUtils.DeserializeObject<AndroidTaskEvent>(_message.MsgBody);
        // A body that is empty or does not parse carries no event.
        if (taskevent == null)
        {
            return;
        }
        // Cancel_Charging ends charging. Each other listed type adds 1 to achievement progress for
        // that type, and unlisted types are ignored.
        switch (taskevent.dailyType)
        {
            case DailyType.Cancel_Charging:
                BaseManager<ChargingManager>.Instance().ChargingEnd();
                break;
            case DailyType.Share_APP:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Share_APP, 1);
                break;
            case DailyType.Forum:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Forum, 1);
                break;
            case DailyType.Manual_ScreenLight:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Manual_ScreenLight, 1);
                break;
            case DailyType.Change_Icon:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Change_Icon, 1);
                break;
            case DailyType.Change_NickName:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Change_NickName, 1);
                break;
            case DailyType.Change_PlayerNickName:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Change_PlayerNickName, 1);
                break;
            case DailyType.Message_Receive:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Message_Receive, 1);
                break;
            case DailyType.Open_ClothesPanel:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Open_ClothesPanel, 1);
                break;
            case DailyType.Open_AchievementPanel:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Open_AchievementPanel, 1);
                break;
            case DailyType.Open_RelationPanel:
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Open_RelationPanel, 1);
                break;

        }
    }

    void VoiceChangeCallBack(AndroidMessage _message)
    {
        // The body is not read; the handler asks Android for the sound setting and sets the effect
        // volume to full or mute to match.
        bool state = Unity3dHelper.GetMusicState();
        if (state)
        {
            AudioManager.Instance().EffectVolum = 1f;
        }
        else
        {
            AudioManager.Instance().EffectVolum = 0f;
        }
    }

    /// <summary>
    /// Does nothing, but its registration consumes this id without the MessageFactory warning.
    /// </summary>
    void InLauncherScreenCallBack(AndroidMessage _message)
    {
    }

    void LeaveLauncherScreenCallBack(AndroidMessage _message)
    {
    }

    /// <summary>
    /// The window stays shut while the cartoon plays or while the voice assistant has not reached
    /// End.
    /// </summary>
    void InUnitySceneCallBack(AndroidMessage _message)
    {
        if (CartoonManager.IsCartoon)
        {
            return;
        }
        if (BaseManager<VoiceAssistantManager>.Instance().m_state != VoiceState.End)
        {
            return;
        }
        SceneWindow.Instance().Open();
    }

    void LeaveUnitySceneCallBack(AndroidMessage _message)
    {
        // Unlike entering the scene, leaving does not check the cartoon state.
        if (BaseManager<VoiceAssistantManager>.Instance().m_state != VoiceState.End)
        {
            return;
        }
        SceneWindow.Instance().Close();
    }

    public void PushMessageCallBack(AndroidMessage _message)
    {
        MessageInfo message = JsonUtils.DeserializeObject<MessageInfo>(_message.MsgBody);
        if (message == null)
        {
            // The raw body is logged so the unparsable payload can be inspected.
            Print.LogError("AndroidPushMessage _message:" + _message.MsgBody);
            return;
        }
       
        SingletonPanel<PromptPopPanel>.Instance().Show(message);
        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Message_Push, 1);
    }

    /// <summary>
    /// Replies with the same MsgId, so the Android side can match the answer to its query.
    /// </summary>
    public void QueryRoleInfoCallBack(AndroidMessage _message)
    {
        Player player = PlayerDict.player;
        // With no player, the method returns before CanPushProperty is set, so later role pushes
        // stay off.
        if (player == null)
            return;
        AndroidMessage message = new AndroidMessage();
        RoleInfo info = new RoleInfo();
        info.mName = player.Param.Name;
        info.mRelation = player.Property.GetRelation();
        info.mRelationStar = player.Property.GetRelationStar();
        info.mExp = player.Property.Exp;
        info.mExpNeed = player.Property.ExpForNextLevel;
        info.AccompanyDays = player.Property.AccompanyDays;
        info.AccompanyVigor = player.Property.AccompanyVigor;

        message.MsgId = _message.MsgId;
        message.MsgBody = JsonUtils.SerializeObject<RoleInfo>(info);
        if (_message.MsgBack)
        {
            Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android<AndroidMessage>(message);
        }
        // The flag is set even when no reply was asked for; it enables
        // UnityCallAndroid.PushRoleDataToAndroid from here on.
        Singleton<UnityCallAndroid>.GetInstance().CanPushProperty = true;
    }

    /// <summary>
    /// Sends a prompt out as a PushMessage. MsgBack is left false, so no reply is requested.
    /// </summary>
    public void PushToAndroidMessage(PromptPop _pop)
    {
        AndroidMessage message = new AndroidMessage();
        message.MsgId = MessageID.PushMessage;
        MessageInfo info = new MessageInfo();
        info.Type =_pop.type;
        info.Title = _pop.title;
        info.Content = _pop.content;
        info.Target =_pop.target;
        message.MsgBody = JsonUtils.SerializeObject<MessageInfo>(info);
        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android<AndroidMessage>(message);
    }

    /// <summary>
    /// The explicit interface members forward to the Reset and Clear reachable on this instance.
    /// </summary>
    void IManager.Reset()
    {
        this.Reset();
    }

    void IManager.Clear()
    {
        this.Clear();
    }
}
