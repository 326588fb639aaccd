/*
 * Generic singleton base that keeps one ObjID-to-character dictionary per concrete subtype. Each
 * subtype passes itself as TDict, so PlayerDict and MonsterDict get separate static instances,
 * each created lazily on first access. The static members add, remove, find and clear entries, and
 * CharacterPool routes characters to the right subtype through Append's type check.
 */
using System.Collections.Generic;

/// <summary>
/// 泛型角色字典列表
/// </summary>
public abstract class CharacterDict<TDict, TCharacter> where TDict : CharacterDict<TDict, TCharacter> where TCharacter : BaseCharacter
{
    /// <summary>
    /// 单例泛型实现角色字典列表，可通过继承扩充
    /// 1.AI基类
    /// 2.AI管理类
    /// 3.客户端AI管理类
    /// </summary>
    protected static TDict _instance;
    protected Dictionary<int, TCharacter> _dict;

    /// <summary>
    /// 构造函数，必须隐藏
    /// </summary>
    protected CharacterDict() { }

    /// <summary>
    /// 获取单例，首次获取时创建
    /// </summary>
    protected static TDict instance
    {
        get
        {
            if (_instance == null)
            {
                // Activator needs a parameterless constructor on the concrete subtype; Init then
                // allocates the dictionary.
                _instance = System.Activator.CreateInstance<TDict>();
                _instance.Init();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Reading this creates the singleton on first use, so every static member works without
    /// explicit setup.
    /// </summary>
    public static Dictionary<int, TCharacter> dict
    {
        get
        {
            return instance._dict;
        }
    }
    private void Init()
    {
        _dict = new Dictionary<int, TCharacter>();
    }

    /// <summary>
    /// 用于场景切换
    /// 清空字典
    /// </summary>
    public static void Reset()
    {
        // Unlike Clear, this only empties the dictionary and does not delete the character
        // objects.
        foreach (var row in dict)
        {
            try
            {
            }
            catch (System.Exception e)
            {
                Print.LogException(e);
            }
        }
        dict.Clear();
    }

    /// <summary>
    /// 在游戏关闭时调用
    /// 强制销毁所有对象
    /// </summary>
    public static void Clear()
    {
        // Each deletion is wrapped so that one failing object does not stop the rest from being
        // deleted before the dictionary is emptied.
        foreach (var row in dict)
        {
            try
            {
                RPrefab.Delete(row.Value.gameObject);
            }
            catch (System.Exception e)
            {
                Print.LogException(e);
            }
        }
        dict.Clear();
    }

    /// <summary>
    /// 向字典中添加一个条目
    /// 实际上，这个函数被CharacterPool的Append代理过了
    /// </summary>
    public static bool Append(BaseCharacter character)
    {
        return Append(character.Param.ObjID, character);
    }
    /// <summary>
    /// Returns true whenever the character is a TCharacter, even if the id already exists; in that
    /// case an error is logged and the existing entry is kept. A false result only means the type
    /// does not match, which lets CharacterPool try the other dictionary.
    /// </summary>
    public static bool Append(int ObjID, BaseCharacter character)
    {
        if (character is TCharacter)
        {
            if (dict.ContainsKey(ObjID))
            {
                Print.LogError("[Append]" + character.GetType().Name + " [" + ObjID + "] already exists!");
            }
            else
            {
                dict.Add(ObjID, (TCharacter)character);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 删除字典中的一个条目
    /// </summary>
    public static bool Delete(int ObjID)
    {
        if (dict.ContainsKey(ObjID))
        {
            TCharacter character = dict[ObjID];
            try
            {
            }
            catch (System.Exception e)
            {
                Print.LogException(e);
            }
            dict.Remove(ObjID);
            return true;
        }
        return false;
    }
    public static bool Delete(BaseCharacter character)
    {
        if (character is TCharacter)
        {
            return Delete(character.Param.ObjID);
        }
        return false;
    }

    /// <summary>
    /// 通过ID在字典中查找角色
    /// 若没有则返回null
    /// </summary>
    public static TCharacter Find(int ObjID)
    {
        return dict.ContainsKey(ObjID) ? dict[ObjID] : null;
    }
}

/// <summary>
/// 玩家字典
/// </summary>
public class PlayerDict : CharacterDict<PlayerDict, Player>
{
    /// <summary>
    /// Set by CharacterPool to the most recently appended Player and cleared when any Player is
    /// deleted.
    /// </summary>
    public static Player player = null;
    public static void Stand()
    {
        // Both helpers do nothing when no player is registered, or when the player is already
        // standing or not moving.
        if (player != null && !player.IsStand)
        {
            player.Stand();
        }
    }
    public static void StopMove()
    {
        if (player != null && player.IsMoving)
        {
            player.StopMove();
        }
    }
}

/// <summary>
/// 怪物字典
/// </summary>
public class MonsterDict : CharacterDict<MonsterDict, Monster>
{

}
