/*
 * Builds effect instances from asset names and can also play, place and parent them. A name is
 * joined with a folder path by ResourcePath.Fullname, EffectAssetFactory produces the GameObject,
 * and a new EffectObject component is added to it. A failed or skipped load comes back as null.
 * Higher overloads add Play(delay, duration), world placement, or a bind-point lookup through
 * FindParent followed by SetPosition. The async variants return an IEnumerator for the caller to
 * run as a coroutine and report the EffectObject, or null, through a callback instead of a return
 * value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public   class EffectFactory
{
    /// <summary>
    /// Default folder that the ByRoot overloads pass as the path to ResourcePath.Fullname.
    /// </summary>
    public static readonly string kEffectPath = "Effect";

    //绑定点
    public static readonly string kBindNull = "null";
    /// <summary>
    /// FindParent treats "null", "empty", "parent" and a null or empty position name alike: the
    /// effect goes under the target's own parent and becomes the target's sibling.
    /// </summary>
    public static readonly string kBindEmpty = "empty";
    public static readonly string kBindParent = "parent";
    /// <summary>
    /// An origin bind puts the effect directly under the target; BindingLocation.kOrigin is
    /// accepted as well.
    /// </summary>
    public static readonly string kBindOrigin = "origin";

    /// <summary>
    /// 生成特效，并获取特效脚本。
    /// </summary>
    /// <param name="name">名称 只需要名称，不需要加后缀</param>
    public static EffectObject CreateByRoot(string name)
    {
        return Create(kEffectPath, name);
    }


    public static EffectObject Create(string path, string name)
    {
        // A null or empty name returns null without calling the asset factory, so callers must
        // null-check the result.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        string fullname = ResourcePath.Fullname(path, name);
        return Create(fullname);
    }


    public static EffectObject Create(string fullname)
    {
        // Each successful Generate gets a fresh EffectObject through AddComponent; this method
        // does not call Init on it.
        GameObject go = EffectAssetFactory.Generate(fullname);
        if (go != null)
        {
            // 返回特效物体。
            return go.AddComponent<EffectObject>();
        }

        return null;
    }

    public static EffectObject CreateByRoot(string name, Transform parent)
    {
        return Create(kEffectPath, name, parent);
    }


    public static EffectObject Create(string path, string name, Transform parent)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        string fullname = ResourcePath.Fullname(path, name);
        return Create(fullname, parent);
    }

    public static EffectObject Create(string fullname, Transform parent)
    {
        // Same as the parentless form, except that the asset factory receives the parent for the
        // new instance.
        GameObject go = EffectAssetFactory.Generate(fullname, parent);
        if (go != null)
        {
            return go.AddComponent<EffectObject>();
        }

        return null;
    }

    public static EffectObject Create(string _effectName, Transform _effectParent, float _effectDuration)
    {
        return Create(_effectName, _effectParent, _effectDuration, 0.0f);
    }

    public static EffectObject Create(string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay)
    {
        // Loads from the default folder under the given parent, and Play then applies delay and
        // duration; a duration of 0 never schedules the automatic return to the pool, so the
        // caller must call Delete.
        EffectObject effectObject = CreateByRoot(_effectName, _effectParent);
        if (effectObject != null) {
            effectObject.Play(_effectDelay, _effectDuration);
        }
            
        return effectObject;
    }

    public static EffectObject Create(string _effectName, Vector3 _effectPosition, float _effectDuration)
    {
        return Create(_effectName, _effectPosition, _effectDuration, 0.0f);
    }

    public static EffectObject Create(string _effectName, Vector3 _effectPosition, float _effectDuration, float _effectDelay)
    {
        // Spawned without a parent, then placed at the world position with zero rotation before
        // playing; e.g. delay 0.5 and duration 2 keep it hidden for half a second, then return it
        // to the pool two seconds after it appears.
        EffectObject effectObject = CreateByRoot(_effectName);
        if (effectObject != null) {
            effectObject.transform.position = _effectPosition;
            effectObject.transform.rotation = Quaternion.identity;
            effectObject.Play(_effectDelay, _effectDuration);
        }

        return effectObject;
    }

    public static EffectObject Create(string _effectName, Transform _effectParent, string _positionName)
    {
        return Create(_effectName, _effectParent, _positionName, 0.0f, 0.0f);
    }

    public static EffectObject Create(string _effectName, Transform _effectParent, string _positionName, float _effectDuration)
    {
        return Create(_effectName, _effectParent, _positionName, _effectDuration, 0.0f);
    }

    public static EffectObject Create(string _effectName, Transform _effectParent, string _positionName, float _effectDuration, float _effectDelay)
    {
        // Resolve the bind point first; e.g. target Hero with position name "parent" yields Hero's
        // parent, so the effect is created as Hero's sibling.
        Transform parent = FindParent(_effectParent, _positionName);
        EffectObject effectObject = Create(_effectName, parent, _effectDuration, _effectDelay);
        if (effectObject != null) {
            // SetPosition acts only when the effect and _effectParent share a parent, which is the
            // sibling case, and then copies the target's world position and rotation; for a
            // named-child or origin bind the effect keeps the pose it got at creation.
            effectObject.SetPosition(_effectParent);
        }

        return effectObject;
    }

    public static List<EffectObject> Create(string[] _effectNames, Transform _effectParent, string[] _positionNames)
    {
        return Create(_effectNames, _effectParent, _positionNames, null, null);
    }

    public static List<EffectObject> Create(string[] _effectNames, Transform _effectParent, string[] _positionNames, float[] _effectDurations)
    {
        return Create(_effectNames, _effectParent, _positionNames, _effectDurations, null);
    }

    public static List<EffectObject> Create(string[] _effectNames, Transform _effectParent, string[] _positionNames, float[] _effectDurations, float[] _effectDelays)
    {
        // A null or empty array returns null rather than an empty list.
        if (_effectNames == null || _effectNames.Length == 0) {
            return null;
        }

        // The list is created lazily, so if every name is empty or fails to load the result is
        // null, not an empty list.
        List<EffectObject> effectObjects = null;
        for (int i = 0; i < _effectNames.Length; i++) {
            // Empty entries are skipped but still use up their index, so names stay aligned with
            // the position, duration and delay entries of the same index.
            if (!string.IsNullOrEmpty(_effectNames[i])) {
                string effectName = _effectNames[i];
                Transform parent = FindParent(_effectParent, _positionNames, i);
                // Null or shorter parallel arrays default to 0; e.g. names {a, b} with durations
                // {3} give a a 3-second lifetime and give b no timed removal.
                float duration = (_effectDurations != null && _effectDurations.Length > i) ? _effectDurations[i] : 0.0f;
                float delay = (_effectDelays != null && _effectDelays.Length > i) ? _effectDelays[i] : 0.0f;
                EffectObject effectObject = Create(effectName, parent, duration, delay);
                if (effectObject != null) {
                    effectObject.SetPosition(_effectParent);

                    if (effectObjects == null) {
                        effectObjects = new List<EffectObject>();
                    }
                    effectObjects.Add(effectObject);
                }
            }
        }

        return effectObjects;
    }

    private static IEnumerator FunctionEmpty()
    {
        // Ends on the first MoveNext, which gives callers a valid coroutine to run when the work
        // already finished before it was returned.
        yield break;
    }

    public static IEnumerator CreateAsyncByRoot(string name, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(kEffectPath, name, callback);
    }

    public static IEnumerator CreateAsync(string path, string name, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        if (string.IsNullOrEmpty(name))
        {
            // The callback fires at once with null, before the caller even starts the returned
            // enumerator.
            if (callback != null) {
                callback.Invoke(null);
            }

            return FunctionEmpty();
        }

        string fullname = ResourcePath.Fullname(path, name);
        return CreateAsync(fullname, callback);
    }

    public static IEnumerator CreateAsync(string fullname, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        // The lambda receives whatever GenerateAsync delivers; a null object reaches the callback
        // as null, and no component is added.
        return EffectAssetFactory.GenerateAsync(fullname, (GameObject go) => {
            EffectObject effectObject = null;
            if (go != null) {
                effectObject = go.AddComponent<EffectObject>();
            }

            if (callback != null) {
                callback.Invoke(effectObject);
            }
        });
    }

    public static IEnumerator CreateAsyncByRoot(string name, Transform parent, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(kEffectPath, name, parent, callback);
    }

    public static IEnumerator CreateAsync(string path, string name, Transform parent, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        if (string.IsNullOrEmpty(name))
        {
            if (callback != null) {
                callback.Invoke(null);
            }
            
            return FunctionEmpty();
        }

        string fullname = ResourcePath.Fullname(path, name);
        return CreateAsync(fullname, parent, callback);
    }

    public static IEnumerator CreateAsync(string fullname, Transform parent, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return EffectAssetFactory.GenerateAsync(fullname, parent, (GameObject go) => {
            EffectObject effectObject = null;
            if (go != null) {
                effectObject = go.AddComponent<EffectObject>();
            }
            
            if (callback != null) {
                callback.Invoke(effectObject);
            }
        });
    }

    public static IEnumerator CreateAsync(string _effectName, Transform _effectParent, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(_effectName, _effectParent, _effectDuration, 0.0f, callback);
    }

    public static IEnumerator CreateAsync(string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        // Play is applied inside the chained callback, so delay and duration count from when the
        // loaded object is delivered, not from this call.
        return CreateAsyncByRoot(_effectName, _effectParent, (EffectObject effectObject) => {
            if (effectObject != null) {
                effectObject.Play(_effectDelay, _effectDuration);
            }
            
            if (callback != null) {
                callback.Invoke(effectObject);
            }
        });
    }

    public static IEnumerator CreateAsync(string _effectName, Vector3 _effectPosition, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(_effectName, _effectPosition, _effectDuration, 0.0f, callback);
    }

    public static IEnumerator CreateAsync(string _effectName, Vector3 _effectPosition, float _effectDuration, float _effectDelay, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        // Position, identity rotation and Play are applied only once the object arrives through
        // the callback.
        return CreateAsyncByRoot(_effectName, (EffectObject effectObject) => {
            if (effectObject != null) {
                effectObject.transform.position = _effectPosition;
                effectObject.transform.rotation = Quaternion.identity;
                effectObject.Play(_effectDelay, _effectDuration);
            }
            
            if (callback != null) {
                callback.Invoke(effectObject);
            }
        });
    }

    public static IEnumerator CreateAsync(string _effectName, Transform _effectParent, string _positionName, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(_effectName, _effectParent, _positionName, 0.0f, 0.0f, callback);
    }

    public static IEnumerator CreateAsync(string _effectName, Transform _effectParent, string _positionName, float _effectDuration, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        return CreateAsync(_effectName, _effectParent, _positionName, _effectDuration, 0.0f, callback);
    }

    public static IEnumerator CreateAsync(string _effectName, Transform _effectParent, string _positionName, float _effectDuration, float _effectDelay, UnityEngine.Events.UnityAction<EffectObject> callback)
    {
        // The bind point is resolved now, at call time; the callback then places the effect
        // against the same _effectParent captured by the lambda.
        Transform parent = FindParent(_effectParent, _positionName);
        return CreateAsync(_effectName, parent, _effectDuration, _effectDelay, (EffectObject _effectObject) => {
            if (_effectObject != null) {
                _effectObject.SetPosition(_effectParent);
            }
            
            if (callback != null) {
                callback.Invoke(_effectObject);
            }
        });
    }

    public static IEnumerator CreateAsync(string[] _effectNames, Transform _effectParent, string[] _positionNames, UnityEngine.Events.UnityAction<List<EffectObject>> callback)
    {
        return CreateAsync(_effectNames, _effectParent, _positionNames, null, null, callback);
    }

    public static IEnumerator CreateAsync(string[] _effectNames, Transform _effectParent, string[] _positionNames, float[] _effectDurations, UnityEngine.Events.UnityAction<List<EffectObject>> callback)
    {
        return CreateAsync(_effectNames, _effectParent, _positionNames, _effectDurations, null, callback);
    }

    public static IEnumerator CreateAsync(string[] _effectNames, Transform _effectParent, string[] _positionNames, float[] _effectDurations, float[] _effectDelays, UnityEngine.Events.UnityAction<List<EffectObject>> callback)
    {
        if (_effectNames == null || _effectNames.Length == 0) {
            if (callback != null) {
                callback.Invoke(null);
            }
          
            return FunctionEmpty();
        }

        // Although an IEnumerator is returned, each effect here is built through the synchronous
        // Create, so the callback receives the list before this method returns and the returned
        // enumerator does nothing.
        List<EffectObject> effectObjects = null;
        for (int i = 0; i < _effectNames.Length; i++) {
            if (!string.IsNullOrEmpty(_effectNames[i])) {
                string effectName = _effectNames[i];
                Transform parent = FindParent(_effectParent, _positionNames, i);
                float duration = (_effectDurations != null && _effectDurations.Length > i) ? _effectDurations[i] : 0.0f;
                float delay = (_effectDelays != null && _effectDelays.Length > i) ? _effectDelays[i] : 0.0f;
                EffectObject effectObject = Create(effectName, parent, duration, delay);
                if (effectObject != null) {
                    effectObject.SetPosition(_effectParent);

                    if (effectObjects == null) {
                        effectObjects = new List<EffectObject>();
                    }
                    effectObjects.Add(effectObject);
                }
            }
        }

        // The callback gets null when no effect was created, the same as the synchronous batch
        // Create.
        if (callback != null) {
            callback.Invoke(effectObjects);
        }

        return FunctionEmpty();
    }

    public static void Delete(string[] _effectNames, Transform _effectParent, string[] _positionNames)
    {
        if (_effectNames == null || _effectNames.Length == 0) {
            return;
        }

        // Each name is matched against a child of the bind point that Create would use for the
        // same index and position names.
        for (int i = 0; i < _effectNames.Length; i++) {
            if (!string.IsNullOrEmpty(_effectNames[i])) {
                string effectName = _effectNames[i];
                Transform parent = FindParent(_effectParent, _positionNames, i);
                // A null target resolves to a null parent, so nothing is removed for that entry.
                if (parent != null) {
                    // 删除特效。
                    Transform effect = parent.FindChild(effectName);
                    if (effect != null) {
                        RPrefab.Delete(effect.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null only for a null target; origin binds, and named children that
    /// BehaviourRef.FindChild can't find, fall through to the target itself.
    /// </summary>
    public static Transform FindParent(Transform _effectParent, string _positionName)
    {
        if (_effectParent == null) {
            return null;
        }
        
        if (string.IsNullOrEmpty(_positionName) || _positionName == kBindParent || _positionName == kBindNull || _positionName == kBindEmpty) {
            return _effectParent.parent;
        } else if (_positionName == kBindOrigin || _positionName == BindingLocation.kOrigin) {
            // 取自身。
        } else {
            Transform parent = BehaviourRef.FindChild(_effectParent, _positionName);
            if (parent != null) {
                return parent;
            }
        }

        return _effectParent;
    }

    public static Transform FindParent(Transform _effectParent, string[] _positionNames, int _positionIndex)
    {
        if (_effectParent == null) {
            return null;
        }

        // When there is no position entry for this index, the sibling bind is used, the same as
        // for an empty position name.
        if (_positionNames != null && _positionNames.Length > _positionIndex) { 
            return FindParent(_effectParent, _positionNames[_positionIndex]);
        }

        return _effectParent.parent;
    }
}
