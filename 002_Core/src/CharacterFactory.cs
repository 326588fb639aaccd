/*
 * Builds Player or Monster characters from the one CharacterObject prefab, either immediately or
 * through an enumerator. Each path names the character from its type plus ObjID, tags it with the
 * type name, calls Initiate, gives ObjID and CharacterID the same value, and registers it with
 * CharacterPool. The async path gets the component from the loaded object and passes the
 * configured character to an optional callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 角色创建工厂，运用工厂创建MonoBehaviour
/// </summary>
public class CharacterFactory
{
    public static Transform kCharacterTransform = null;
    public static string GetName(CharacterType type)
    {
        switch (type)
        {
            case CharacterType.Player:
                return "Player";
            case CharacterType.Monster:
                return "Monster";
        }
        // Any type other than Player or Monster maps to None.
        return "None";
    }

    /// <summary>
    /// 创建新的CharacterObj
    /// </summary>
    public static BaseCharacter Create(CharacterType type, int ObjID)
    {

        BaseCharacter character = Generate(type, kCharacterTransform);
        string name = GetName(type);
        // For example, a Player with ObjID 5 is named Player5 and tagged Player.
        character.name = name + ObjID;
        character.tag = name;
        character.Initiate(type);
        character.Param.ObjID = ObjID;
        // Both ids are assigned after Initiate and before the character is registered under ObjID.
        character.Property.CharacterID = ObjID;
        CharacterPool.Append(ObjID, character);
        return character;
    }
    static BaseCharacter Generate(CharacterType type, Transform parent)
    {
        string prefabPath = ResourcePath.Fullname(ResourcePath.kPrefab, "CharacterObject");
        switch (type)
        {
            case CharacterType.Player:
                return RPrefab.Generate<Player>(prefabPath, parent);
            case CharacterType.Monster:
                return RPrefab.Generate<Monster>(prefabPath, parent);
        }
        return null;
    }

    /// <summary>
    /// 异步创建新的CharacterObj
    /// </summary>
    public static IEnumerator CreateAsync(CharacterType type, int ObjID, UnityAction<BaseCharacter> callback)
    {
        // Nothing happens until the returned enumerator runs as a coroutine; the setup then
        // mirrors Create before invoking the optional callback.
        return GenerateAsync(type, kCharacterTransform, character =>
        {
            string name = GetName(type);
            character.name = name + ObjID;
            character.tag = name;
            character.Initiate(type);
            character.Param.ObjID = ObjID;
            character.Property.CharacterID = ObjID;
            CharacterPool.Append(ObjID, character);
            if (callback != null)
            {
                callback(character);
            }
        });
    }
    static IEnumerator GenerateAsync(CharacterType type, Transform parent, UnityAction<BaseCharacter> callback)
    {
        return RPrefab.GenerateAsync(ResourcePath.Fullname(ResourcePath.kPrefab, "CharacterObject"), parent, characterObj =>
        {
            BaseCharacter character = null;
            switch (type)
            {
                case CharacterType.Player:
                    {
                        // A type other than Player or Monster leaves character null, and that null
                        // is still passed to the callback.
                        character = BehaviourRef.GetComponent<Player>(characterObj);
                    }
                    break;
                case CharacterType.Monster:
                    {
                        character = BehaviourRef.GetComponent<Monster>(characterObj);
                    }
                    break;
            }
            if (callback != null)
            {
                callback(character);
            }
        });
    }
}
