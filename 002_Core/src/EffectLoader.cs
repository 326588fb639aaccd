/*
 * Runs effect preloading and pooled spawning as coroutines on this component. Each public method
 * forwards its arguments to RPrefab or EffectPreloadPool and starts the returned enumerator. Unity
 * ties each coroutine to the MonoBehaviour that started it, so disabling or destroying this
 * object's GameObject stops any loads still in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectLoader : SingletonMono<EffectLoader>
{
    public void PreloadAsyns(string _effectName, UnityEngine.Events.UnityAction<GameObject> callback)
    {
        // Loads through RPrefab directly, without EffectPreloadPool, and hands the loaded
        // GameObject to the callback.
        this.StartCoroutine(RPrefab.LoadAsync(_effectName, callback));
    }

    public void PreloadAsync(EffectType _effectType, string _effectName)
    {
        // Empty names and empty arrays return before any coroutine is started.
        if (string.IsNullOrEmpty(_effectName)) {
            return;
        }
        this.StartCoroutine(EffectPreloadPool.PreloadAsync(_effectType, _effectName));
    }

    public void PreloadAsync(EffectType _effectType, string[] _effectNames)
    {
        if (_effectNames == null || _effectNames.Length == 0) {
            return;
        }
        this.StartCoroutine(EffectPreloadPool.PreloadAsync(_effectType, _effectNames));
    }

    public void PopBuffAsync(BaseCharacter source, string _effectName, Transform _effectParent, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        this.StartCoroutine(EffectPreloadPool.PopBuffAsync(source, _effectName, _effectParent, _effectDuration, callback));
    }

    public void PopSkillAsync(BaseCharacter source, string _effectName, BaseCharacter target, string _positionName, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        this.StartCoroutine(EffectPreloadPool.PopSkillAsync(source, _effectName, target, _positionName, _effectDuration, callback));
    }

    public void PopSkillAsync(BaseCharacter source, string[] _effectNames, BaseCharacter target, string[] _positionNames, float[] _effectDurations, float[] _effectDelays, UnityEngine.Events.UnityAction<List<EffectObject>> callback)
    {
        this.StartCoroutine(EffectPreloadPool.PopSkillAsync(source, _effectNames, target, _positionNames, _effectDurations, _effectDelays, callback));
    }

    /// <summary>
    /// Uses the pool overload that takes no source character, with a plain Transform in place of a
    /// target character.
    /// </summary>
    public void PlaySkillAsync(string _effectName, Transform _effectParent, string _positionName, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        this.StartCoroutine(EffectPreloadPool.PopSkillAsync(_effectName, _effectParent, _positionName, _effectDuration, callback));
    }
}
