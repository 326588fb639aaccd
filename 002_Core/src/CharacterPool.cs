/*
 * Static front over the Monster and Player dictionaries. Append offers a character to the monster
 * dictionary first and then to the player one, recording an accepted Player as PlayerDict.player.
 * Delete and Find search monsters before players by ObjID. Reset empties both dictionaries for a
 * scene change, while Clear also deletes the character objects. RayCast returns the nearest
 * monster whose mover bounds the ray hits.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 对象池
/// </summary>
public class CharacterPool
{
    public static void Init()
    {
    }

    /// <summary>
    /// 通过字典中清理角色对象
    /// 
    /// 用于场景切换
    /// </summary>
    public static void Reset()
    {
        CharacterDict<PlayerDict, Player>.Reset();
        CharacterDict<MonsterDict, Monster>.Reset();
    }

    /// <summary>
    /// 在游戏关闭前
    /// 强制销毁所有对象池<ED>的角色
    /// 自动管理对象池<InGame>的对象池
    /// 这个方法不建议使用，无法根据对象池资源实现隔离
    /// </summary>
    public static void Clear()
    {
        CharacterDict<PlayerDict, Player>.Clear();
        CharacterDict<MonsterDict, Monster>.Clear();
    }

    /// <summary>
    /// 属于CharacterDict的代理
    /// 见CharacterDict类中的同名方法
    /// </summary>
    public static void Append(int ObjID, BaseCharacter character)
    {
        // A Monster is accepted by the first call; anything that is neither a Monster nor a Player
        // is logged as an error and not stored.
        if (CharacterDict<MonsterDict, Monster>.Append(ObjID, character))
        {
        }
        else if (CharacterDict<PlayerDict, Player>.Append(ObjID, character))
        {
            PlayerDict.player = character as Player;
        }
        else
        {
            Print.LogError("[Append]Character Type [" + character.GetType().Name + "] error!");
        }
    }
    public static bool Delete(int ObjID)
    {
        BaseCharacter character = CharacterDict<MonsterDict, Monster>.Find(ObjID);
        if (character != null)
        {
            CharacterDict<MonsterDict, Monster>.Delete(ObjID);
            return true;
        }
        character = CharacterDict<PlayerDict, Player>.Find(ObjID);
        if (character != null)
        {
            CharacterDict<PlayerDict, Player>.Delete(ObjID);
            // Deleting any Player id clears PlayerDict.player.
            PlayerDict.player = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 删除除玩家自己以外的所有Player,Monster,Npc
    /// </summary>
    public static void DeleteAllExceptPlayer()
    {
        // Values are copied to an array first because Delete removes entries, and changing a
        // Dictionary during foreach throws. Only monsters are scanned here, so players always
        // stay.
        Monster[] monsters = CharacterDict<MonsterDict, Monster>.dict.Values.ToArray();
        if (monsters != null && monsters.Length > 0)
        {
            foreach (var monster in monsters)
            {
                // Monsters owned by the player are kept; without a player none are.
                if (PlayerDict.player != null && monster.Param.OwnerID == PlayerDict.player.Param.ObjID)
                {
                    continue;
                }
                Delete(monster.Param.ObjID);
            }
        }
    }

    /// <summary>
    /// 通过ID在字典中查找角色
    /// 若没有则返回null
    /// </summary>
    public static BaseCharacter Find(int ObjID)
    {
        if (CharacterDict<MonsterDict, Monster>.dict.ContainsKey(ObjID))
        {
            return CharacterDict<MonsterDict, Monster>.dict[ObjID];
        }
        if (CharacterDict<PlayerDict, Player>.dict.ContainsKey(ObjID))
        {
            return CharacterDict<PlayerDict, Player>.dict[ObjID];
        }
        return null;
    }

    /// <summary>
    /// 射线检测获取角色
    /// </summary>
    public static BaseCharacter RayCast(Ray ray)
    {
        // Keeps the smallest hit distance: with hits at 4 and 2.5, the monster at 2.5 is returned,
        // and null is returned if nothing is hit.
        float distance = float.MaxValue;
        float tmpDistance = float.MaxValue;
        BaseCharacter nearest = null;
        if (CharacterDict<MonsterDict, Monster>.dict.Count > 0)
        {
            foreach (var o in CharacterDict<MonsterDict, Monster>.dict.Values)
            {
                if (IntersectRay(o, ray, ref tmpDistance))
                {
                    if (tmpDistance < distance)
                    {
                        distance = tmpDistance;
                        nearest = o;
                    }
                }
            }
        }
        return nearest;
    }
    /// <summary>
    /// One shared Bounds value whose center and size are overwritten for every test.
    /// </summary>
    private static Bounds tmpbb = new Bounds();
    protected static bool IntersectRay(BaseCharacter bc, Ray r, ref float distance)
    {
        // A character whose mover bounds are disabled can never be hit.
        if (!bc.mover.boundsEnable)
        {
            return false;
        }
        tmpbb.center = bc.mover.boundsCenter;
        tmpbb.size = bc.mover.boundsSize;
        return tmpbb.IntersectRay(r, out distance);
    }
}
