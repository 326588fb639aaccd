/// <summary>
/// 角色数据配置
/// </summary>
public class CharacterConfig
{
    public const float StoppingDistance = 0.01f;
    public const int RoleModelNameLength = 11;
    public const int MonsterModelNameLength = 8;
    public const int RoleModelIDLimit = 100;
    public const int MountModelIDLimit = 1000;
    public const int MonsterModelIDLimit = 2000;
    public const int DefaultModelDataID = 1;

    public static bool CanAI = false;
    public static bool CanTouch = true;
    public static int CharacterId = 0;

    /// <summary>
    /// True only once CharacterId holds a positive value; the default 0 and negative values give
    /// false.
    /// </summary>
    public static bool IsLine()
    {
        return CharacterId > 0; 
    }
}
