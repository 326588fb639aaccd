/// <summary>
/// Message ids shared with the Android side. The numbers travel in AndroidMessage.MsgId and key
/// MessageFactory's handler table, so two names with one value would share a single handler slot.
/// The 1000s are queries and data exchange, the 1400s and 1500 are pushes from C#, 2000 onward
/// holds common commands, and 9000 onward holds system events.
/// </summary>
public class MessageID
{
    // ---------- Androind -> C# --------------
    public const short QueryRoleInfo = 1001;                // 请求角色数据
    public const short PushMessage = 1006;                  // Android推送消息
    public const short Daily_QueryData = 1007;              // 查询角色数据
    public const short Daily_RefreshData = 1008;            // 刷新角色数据
    public const short Daily_OpenView = 1009;               // 打开面板
    public const short Achieve_QueryData = 1010;            // 查询角色成就数据
    public const short Guide_QueryData = 1050;              // 查询引导进度数据

    public const short Query_RoleData = 1100;               // 查询角色属性
    public const short Set_RoleData = 1101;                 // 设置角色属性

    public const short Query_ClothingData = 1200;           // 请求衣服数据
    public const short Set_CurrentClothing = 1201;          // 设置当前衣服
    public const short Convert_Clothing = 1202;             // 兑换衣服

    // C# 发消息部分
    public const short PushDataToAndroid = 1400;            // 推送培养数据
    public const short PushRoleDataToAndroid = 1401;        // 推送角色属性数据
    /// <summary>
    /// Although it sits among the outgoing ids, AndroidMessageManger registers a handler for it as
    /// an incoming event.
    /// </summary>
    public const short AndroidEventCallBack = 1402;         //  推送任务事件

    public const short PushLeftCardView = 1403;

    public const short PushAccompanyState = 1404;

    public const short UpdataAchievementList = 1405;

    public const short UPdataGuideData = 1406;
    /// <summary>
    /// Also handled as incoming: the body carries the new role name.
    /// </summary>
    public const short ChangeRoleName = 1407;

    /// <summary>
    /// Numbered in the 2000 range even though it is listed with the pushes.
    /// </summary>
    public const short PushDataBuriedToAndroid = 2001;//推送数据埋点需求

    public const short PushLevelOpenToAndroid = 1500;   // 推送功能开启列表
    // ------------- 2000range is com cmd--------------

    //渐变淡出动画进入游戏
    public const short Cartoon_EnterGame = 1300;
    //第一次进游戏动画播放完成  0:第一次进游戏动画没有播放完,1:第一次进游戏动画播放完成
    public const short Cartoon_Finish = 1301;

    /// <summary>
    /// UnityCallAndroid.SendRoleLoaded sends this id with an empty body.
    /// </summary>
    public const short CancelLoading = 2003;            // 推送资源加载完毕
    public const short GC = 2004;                   // 回收内存
    public const short TAlk = 2005;                 // 对话
    public const short TalkResult = 2006;           // 对话结果
    public const short GCEnd = 2007;                // 加载结束
    public const short RefreshData = 2008;          // 刷新数据
    public const short VoiceStateChange = 2009;          // 开关角色声音

    // ---------- System Recv ------------------
    public const short ScreenOn = 9001;             // 屏幕点亮
    public const short ScreenOff = 9002;            // 屏幕关闭
    public const short Charging = 9011;             // 充电中
    public const short FullBattery = 9012;          // 电充满
    public const short LowBattter20 = 9013;         // 低电量20%
    public const short LowBattter10 = 9014;         // 低电量10%
    public const short LowBattter5 = 9015;          // 低电量5%
    public const short MemoryPercent90 = 9031;      // 内存占用 90%
    public const short MemoryPercent70 = 9032;      // 内存占用 70%
    public const short MemoryPercent50 = 9033;      // 内存占用 50%
    public const short VolumePlus = 9021;           // 音量增加
    public const short VolumeMax = 9022;            // 音量开到最大
    public const short VolumeMinus = 9023;          // 音量降低
    public const short VolumeMin = 9024;            // 音量关闭
    /// <summary>
    /// Ids 9041 to 9044 have handlers in AndroidMessageManger; the other system ids have none in
    /// the shown code.
    /// </summary>
    public const short InLauncherScreen = 9041;            // 进入加载界面
    public const short LeaveLauncherScreen = 9042;        // 离开加载界面
    public const short InUnityScene = 9043;            // 进入Unity界面
    public const short LeaveUnityScene = 9044;        // 离开Unity界面
}
