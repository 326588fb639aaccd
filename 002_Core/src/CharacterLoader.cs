/*
 * Runs CharacterFactory.CreateAsync as a coroutine on this singleton MonoBehaviour, so callers
 * without their own MonoBehaviour can create a character and receive it through an optional
 * callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 角色加载器
/// </summary>
public class CharacterLoader : SingletonMono<CharacterLoader>
{
    /// <summary>
    /// 通过以下配置来创建角色
    /// - 角色类型CharacterType
    /// - 所属模型ID
    /// - 角色ID对应角色列表中的CharacterID键值
    /// </summary>
    public void CreateAsync(CharacterType objType, int objId, UnityAction<BaseCharacter> callback)
    {
        StartCoroutine(_CreateAsync(objType, objId, callback));
    }
    IEnumerator _CreateAsync(CharacterType objType, int objId, UnityAction<BaseCharacter> callback)
    {
        return CharacterFactory.CreateAsync(objType, objId, character =>
        {
            if (callback != null)
            {
                callback(character);
            }
        });
    }
}
