using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Makes effect instances from their prefabs by full name, through the RPrefab cache.
/// </summary>
public class EffectAssetFactory
{
    public static GameObject Generate(string fullname)
    {
        return RPrefab.Generate(fullname);
    }

    public static GameObject Generate(string fullname, Transform parent)
    {
        return RPrefab.Generate(fullname, parent);
    }

    public static IEnumerator GenerateAsync(string fullname, UnityAction<GameObject> callback)
    {
        return RPrefab.GenerateAsync(fullname, callback);
    }

    public static IEnumerator GenerateAsync(string fullname, Transform parent, UnityAction<GameObject> callback)
    {
        return RPrefab.GenerateAsync(fullname, parent, callback);
    }
}
