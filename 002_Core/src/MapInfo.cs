/// <summary>
///地图信息
/// </summary>
public class MapInfo
{
    /// <summary>
    /// Static map-transition state shared by the whole process; PlayerManager.InitPlayer reads
    /// accompanyType and the position fields to place an existing player.
    /// </summary>
    public static ACCOMPANY_TYPE accompanyType;
    public static EnterType enterType;
    public static int LastMapID;
    public static int ResMapID;
    public static float PosX;
    public static float PosY;
    public static float PosZ;
    public static float Dir;
    public static int ObjID;//陪伴执行任务的角色ID

    public static MapType mapType = MapType.Normal;
    /// <summary>
    /// Restores all ten static fields to their defaults, including mapType and the three position
    /// coordinates.
    /// </summary>
    public static void Init()
    {
        mapType = MapType.Normal;
        accompanyType = ACCOMPANY_TYPE.Normal;
        enterType = EnterType.ENTER_FIRST;
        LastMapID = 0;
        ResMapID = 0;
        PosX = 0;
        PosZ = 0;
        PosY = 0;
        Dir = 0;
        ObjID = 0;
    }
}
