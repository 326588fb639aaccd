/*
 * Sends messages from Unity to Android. Each Push method wraps a payload in an AndroidMessage
 * whose MsgBody is that payload's JSON. SendMsg2Android then serializes the envelope and passes it
 * to the static Java method receiveMessage. Role-property pushes are gated by CanPushProperty,
 * which QueryRoleInfoCallBack sets once Android has queried the role.
 */
using UnityEngine;

public class UnityCallAndroid : Singleton<UnityCallAndroid>
{
    //当角色数据时可以推送 play started
    public bool CanPushProperty;

    public int GetWeather()
    {
        // Off Android, 1 is returned.
        int ret = 1;
        RuntimePlatform platform = Application.platform;
        if (platform == RuntimePlatform.Android)
        {
            AndroidJavaObject aJO = new AndroidJavaObject("java.lang.String", "some_string");
            ret = aJO.Call<System.Int32>("hashCode");
        }
        return ret;
    }

    /// <summary>
    /// Exceptions from creating the Java class or calling it are swallowed, so a send that cannot
    /// reach Android fails silently.
    /// </summary>
    public void SendMsg2Android<T>(T message) where T : class
    {
        string msg = JsonUtils.SerializeObject<T>(message);
        AndroidJavaClass javaClass;
        try
        {
            javaClass = new AndroidJavaClass("com.lanrelia.assistant.unity.UnityManager");
            javaClass.CallStatic("receiveMessage", msg);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Uses the body text as given, whereas the generic overload serializes the object to JSON
    /// first.
    /// </summary>
    public void WrapAndroidMsg(short msgId, string msgBody, AndroidMessage msg)
    {
        msg.MsgId = msgId;
        msg.MsgBody = msgBody;
    }

    public void WrapAndroidMsg<T>(short msgId, T obj, AndroidMessage msg) where T : class
    {
        msg.MsgId = msgId;
        msg.MsgBody = JsonUtils.SerializeObject<T>(obj);
    }

    //机器人加载结束
    public void SendRoleLoaded()
    {
        // The loading-finished message goes first, followed by the left-card data and then the
        // open-feature data.
        AndroidMessage msg = new AndroidMessage();
        WrapAndroidMsg(MessageID.CancelLoading, string.Empty, msg);
        SendMsg2Android<AndroidMessage>(msg);
        BaseManager<LevelOpenManger>.Instance().PushLeftCardDataToAndroid();
        BaseManager<LevelOpenManger>.Instance().PushOpenDataToAndroid();
    }

    public void PushDataToAndroid(DataType _type,int _dataID,int _value,bool _complete)
    {
        AndroidMessage msg = new AndroidMessage();
        RefreshData data = new RefreshData(_type, _dataID, _value, _complete);
        WrapAndroidMsg<RefreshData>(MessageID.PushDataToAndroid, data,msg);
        SendMsg2Android<AndroidMessage>(msg);
    }

    public void PushRoleDataToAndroid(BindingPropertys _property ,int _value)
    {
        // Pushes made before the flag is set are dropped, not queued.
        if (!CanPushProperty)
        {
            return;
        }
        AndroidMessage msg = new AndroidMessage();
        RefreshRoleData data = new RefreshRoleData(_property, _value);
        WrapAndroidMsg<RefreshRoleData>(MessageID.PushRoleDataToAndroid, data, msg);
        SendMsg2Android<AndroidMessage>(msg);
    }

    /// <summary>
    /// The strings are key/value pairs, paired as DataBuried's constructor does.
    /// </summary>
    public void PushDataBuriedToAndroid(string _event, int _value,params string[] _datas)
    {
        AndroidMessage msg = new AndroidMessage();
        DataBuried data = new DataBuried(_event, _value, _datas);
        WrapAndroidMsg<DataBuried>(MessageID.PushDataBuriedToAndroid, data, msg);
        SendMsg2Android<AndroidMessage>(msg);
    }

    public void PushAccompanyStateToAndroid(bool _accompany)
    {
        AndroidMessage msg = new AndroidMessage();
        AccompanyState data = new AccompanyState(_accompany);
        WrapAndroidMsg<AccompanyState>(MessageID.PushAccompanyState, data, msg);
        SendMsg2Android<AndroidMessage>(msg);
    }

    /// <summary>
    /// Tells Android to remove the achievement with _removeId and add _addData, in one message.
    /// </summary>
    public void UpdataAchievementList(int _removeId ,AchievementData _addData)
    {
        AndroidMessage msg = new AndroidMessage();
        UpdataAchievementList data = new UpdataAchievementList(_removeId, _addData);
        WrapAndroidMsg<UpdataAchievementList>(MessageID.UpdataAchievementList, data, msg);
        SendMsg2Android<AndroidMessage>(msg);
    }
}
