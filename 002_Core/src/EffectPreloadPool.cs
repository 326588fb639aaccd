/*
 * Keeps static, per-type pools of effect instances keyed by effect name, parked inactive under
 * named child transforms of a root assigned through kEffectResourceTransform. The root must be set
 * before preloading, since its setter resolves the four type parents that Preload, PreloadAsync
 * and the private Push and Pop reuse; setting it to null destroys every pooled instance via Clear.
 * Preloading fills each name's queue with at most one instance created by EffectFactory. The
 * public Pop, PopAsync and typed wrappers build fresh instances through EffectFactory, and for
 * non-player sources hand skill effects to SkillEffectPlayController instead. All state is static
 * and shared by every caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Every member is static, so the constructor does nothing and all callers share one set of pools
/// and parents.
/// </summary>
public class EffectPreloadPool {
    public EffectPreloadPool() {
    }

    private static Transform _kEffectResourceTransform = null;

    /// <summary>
    /// Assigning this root is the only way the four type parents change; each read-only property
    /// below just returns what the setter last found.
    /// </summary>
    public static Transform kEffectResourceTransform {
        get {
            return _kEffectResourceTransform;
        }
        set {
            _kEffectResourceTransform = value;

            // Each type parent is looked up by name under the new root, so a root missing, say, a
            // "BulletEffects" child leaves only the bullet parent null while the other three
            // resolve.
            _kUIEffectTransform = _kEffectResourceTransform == null ? null : _kEffectResourceTransform.FindChild(
                                      "UIEffects");
            _kBuffEffectTransform = _kEffectResourceTransform == null ? null : _kEffectResourceTransform.FindChild(
                                        "BuffEffects");
            _kSkillEffectTransform = _kEffectResourceTransform == null ? null : _kEffectResourceTransform.FindChild(
                                         "SkillEffects");
            _kBulletEffectTransform = _kEffectResourceTransform == null ? null : _kEffectResourceTransform.FindChild(
                                          "BulletEffects");

            // Clear runs only when the root becomes null; replacing one non-null root with another
            // keeps already pooled instances under the old root's children.
            if (_kEffectResourceTransform == null) {
                Clear();
            }
        }
    }

    private static Transform _kUIEffectTransform = null;

    public static Transform kUIEffectTransform {
        get {
            return _kUIEffectTransform;
        }
    }

    private static Transform _kBuffEffectTransform = null;

    public static Transform kBuffEffectTransform {
        get {
            return _kBuffEffectTransform;
        }
    }

    private static Transform _kSkillEffectTransform = null;

    public static Transform kSkillEffectTransform {
        get {
            return _kSkillEffectTransform;
        }
    }

    private static Transform _kBulletEffectTransform = null;

    public static Transform kBulletEffectTransform {
        get {
            return _kBulletEffectTransform;
        }
    }

    /// <summary>
    /// 特效类型父对象
    /// </summary>
    public static Transform GetEffectParent(EffectType _effectType) {
        // Maps an effect type to its parent transform; any value other than the four handled cases
        // yields null, and a null parent makes Unity's SetParent put the object at the scene root.
        switch (_effectType) {
        case EffectType.UI:
            return kUIEffectTransform;

        case EffectType.Buff:
            return kBuffEffectTransform;

        case EffectType.Skill:
            return kSkillEffectTransform;

        case EffectType.Bullet:
            return kBulletEffectTransform;
        }

        return null;
    }

    /// <summary>
    /// 对应类型的特效字典
    /// </summary>
    private static Dictionary<string, Queue<EffectObject>> GetEffectDict(EffectType _effectType) {
        // Returns the shared dictionary for a type, or null for an unhandled value; callers pass
        // the result straight to GetEffectQueue, which needs a non-null dictionary.
        switch (_effectType) {
        case EffectType.UI:
            return uiEffectDict;

        case EffectType.Buff:
            return buffEffectDict;

        case EffectType.Skill:
            return skillEffectDict;

        case EffectType.Bullet:
            return bulletEffectDict;
        }

        return null;
    }

    /// <summary>
    /// 特效类型列表
    /// </summary>
    private static Queue<EffectObject> GetEffectQueue(EffectType _effectType, string _effectName) {
        Dictionary<string, Queue<EffectObject>> _effectDict = GetEffectDict(_effectType);

        return GetEffectQueue(_effectDict, _effectName);
    }

    private static Queue<EffectObject> GetEffectQueue(Dictionary<string, Queue<EffectObject>> _effectDict, string _effectName) {
        // Queues are registered lazily, so even a preload whose factory call returns null leaves
        // an empty queue under that name, e.g. Preload(UI, "x") with no such effect still adds key
        // "x".
        if (!_effectDict.ContainsKey(_effectName)) {
            _effectDict.Add(_effectName, new Queue<EffectObject>());
        }

        return _effectDict[_effectName];
    }

    /// <summary>
    /// Runs the four type-specific preload lists in a fixed order; each one goes through Preload,
    /// which returns early for names already holding an instance.
    /// </summary>
    public static void PreloadAll() {
        PreloadUI();
        PreloadBuff();
        PreloadSkill();
        PreloadBullet();
    }

    /// <summary>
    /// These names are created synchronously one after another, so the call blocks until all three
    /// are instantiated.
    /// </summary>
    public static void PreloadUI() {
        //预加载常用UI特效
        Preload(EffectType.UI, "eff_shengji");
        Preload(EffectType.UI, "eff_xw_jieshou");
        Preload(EffectType.UI, "eff_xw_wancheng");
    }

    public static void PreloadBuff() {
    }

    public static void PreloadSkill() {
    }

    public static void PreloadBullet() {
    }

    /// <summary>
    /// Null or empty names are ignored; otherwise the parent is resolved and the name's queue
    /// registered before Create decides whether anything must be built.
    /// </summary>
    public static void Preload(EffectType _effectType, string _effectName) {
        if (string.IsNullOrEmpty(_effectName)) {
            return;
        }

        Transform _effectParent = GetEffectParent(_effectType);
        Queue<EffectObject> _effectQueue = GetEffectQueue(_effectType, _effectName);

        Create(_effectType, _effectName, _effectParent, _effectQueue);
    }

    /// <summary>
    /// The parent and dictionary are fetched once for the whole array; null or empty entries are
    /// skipped rather than stopping the loop.
    /// </summary>
    public static void Preload(EffectType _effectType, string[] _effectNames) {
        if (_effectNames == null || _effectNames.Length == 0) {
            return;
        }

        Transform _effectParent = GetEffectParent(_effectType);
        Dictionary<string, Queue<EffectObject>> _effectDict = GetEffectDict(_effectType);

        foreach (string _effectName in _effectNames) {
            if (string.IsNullOrEmpty(_effectName)) {
                continue;
            }

            Queue<EffectObject> _effectQueue = GetEffectQueue(_effectDict, _effectName);

            Create(_effectType, _effectName, _effectParent, _effectQueue);
        }
    }

    /// <summary>
    /// Pool filler shared by both Preload overloads and the array form of PreloadAsync. The Count
    /// check caps preloading at one instance per name, so calling Preload twice with the same name
    /// builds nothing the second time.
    /// </summary>
    private static void Create(EffectType _effectType, string _effectName, Transform _effectParent, Queue<EffectObject> _effectQueue) {
        if (_effectQueue.Count > 0) {
            return;
        }

        EffectObject _effectObject = EffectFactory.CreateByRoot(_effectName);

        if (_effectObject != null) {
            // The instance is queued before Init, so it is registered even if later setup steps
            // misbehave.
            _effectQueue.Enqueue(_effectObject);

            _effectObject.Init(_effectType);

            // Parenting first and then zeroing local position and rotation aligns the instance
            // exactly with its type parent regardless of where the factory placed it.
            _effectObject.transform.SetParent(_effectParent);
            _effectObject.transform.localPosition = Vector3.zero;
            _effectObject.transform.localRotation = Quaternion.identity;

            // Deactivating keeps the pooled instance hidden until something dequeues and
            // reactivates it.
            _effectObject.gameObject.SetActive(false);
        }
    }

    //异步接口==================================
    public static IEnumerator PreloadAsync(EffectType _effectType, string _effectName) {
        if (string.IsNullOrEmpty(_effectName)) {
            return FunctionEmpty();
        }

        Transform _effectParent = GetEffectParent(_effectType);
        Queue<EffectObject> _effectQueue = GetEffectQueue(_effectType, _effectName);

        return CreateAsync(_effectType, _effectName, _effectParent, _effectQueue);
    }

    /// <summary>
    /// An iterator, so nothing happens until the caller starts it; each valid name is created
    /// synchronously and then the method yields once, e.g. three names run as a Unity coroutine are
    /// spread over three frames.
    /// </summary>
    public static IEnumerator PreloadAsync(EffectType _effectType, string[] _effectNames) {
        if (_effectNames == null || _effectNames.Length == 0) {
            yield break;
        }

        Transform _effectParent = GetEffectParent(_effectType);
        Dictionary<string, Queue<EffectObject>> _effectDict = GetEffectDict(_effectType);

        foreach (string _effectName in _effectNames) {
            if (string.IsNullOrEmpty(_effectName)) {
                continue;
            }

            Queue<EffectObject> _effectQueue = GetEffectQueue(_effectDict, _effectName);

            Create(_effectType, _effectName, _effectParent, _effectQueue);

            yield return 1;
        }
    }

    /// <summary>
    /// Returns an empty enumerator when the name already has an instance. The emptiness check
    /// happens when this is called, not when loading finishes, so two overlapping async preloads of
    /// one name can both pass it and enqueue two instances.
    /// </summary>
    private static IEnumerator CreateAsync(EffectType _effectType, string _effectName, Transform _effectParent, Queue<EffectObject> _effectQueue) {
        if (_effectQueue.Count > 0) {
            return FunctionEmpty();
        }

        // The callback repeats Create's setup: enqueue, Init with the type, park under the parent
        // with zeroed local transform, then deactivate.
        return EffectFactory.CreateAsyncByRoot(_effectName, delegate (EffectObject _effectObject) {
            if (_effectObject != null) {
                _effectQueue.Enqueue(_effectObject);

                _effectObject.Init(_effectType);

                _effectObject.transform.SetParent(_effectParent);
                _effectObject.transform.localPosition = Vector3.zero;
                _effectObject.transform.localRotation = Quaternion.identity;

                _effectObject.gameObject.SetActive(false);
            }
        });
    }

    //异步接口==================================

    private static void ClearEffect(Dictionary<string, Queue<EffectObject>> _effectDict) {
        // Drains each queue, deleting every instance through RPrefab.Delete, then empties the
        // dictionary so later preloads register names again from scratch.
        foreach (Queue<EffectObject> _effectQueue in _effectDict.Values) {
            while (_effectQueue.Count > 0) {
                EffectObject _effectObject = _effectQueue.Dequeue();

                RPrefab.Delete(_effectObject.gameObject);
            }
        }

        _effectDict.Clear();
    }

    public static void Reset() {
    }

    /// <summary>
    /// Destroys the pooled instances of all four types; also triggered by setting
    /// kEffectResourceTransform to null.
    /// </summary>
    public static void Clear() {
        ClearEffect(uiEffectDict);
        ClearEffect(buffEffectDict);
        ClearEffect(skillEffectDict);
        ClearEffect(bulletEffectDict);
    }

    /// <summary>
    /// The public Push deletes the effect's object through RPrefab.Delete instead of returning it
    /// to a queue; null is ignored.
    /// </summary>
    public static void Push(EffectObject _effectObject) {
        if (_effectObject == null) {
            return;
        }

        RPrefab.Delete(_effectObject.gameObject);
    }

    /// <summary>
    /// Returns an instance to a queue; the Contains check keeps the same object from being queued
    /// twice. It is re-parented by its own type, not by the queue it enters.
    /// </summary>
    private static void Push(EffectObject _effectObject, Queue<EffectObject> _effectQueue) {
        if (!_effectQueue.Contains(_effectObject)) {
            _effectQueue.Enqueue(_effectObject);
        }

        _effectObject.gameObject.SetActive(false);

        _effectObject.transform.SetParent(GetEffectParent(_effectObject.type));

        _effectObject.transform.localPosition = Vector3.zero;
        _effectObject.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Null or empty names give null. Otherwise a fresh instance is created under the given parent
    /// by EffectFactory.CreateByRoot rather than taken from a queue, and Play receives the delay
    /// first and the duration second, the reverse of this method's parameter order.
    /// </summary>
    public static EffectObject Pop(EffectType _effectType, string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay) {
        if (string.IsNullOrEmpty(_effectName)) {
            return null;
        }

        EffectObject _effectObject = null;
        _effectObject = EffectFactory.CreateByRoot(_effectName, _effectParent);

        if (_effectObject != null) {
            _effectObject.Play(_effectDelay, _effectDuration);
        }

        return _effectObject;
    }

    /// <summary>
    /// Queue-backed retrieval: a queued instance is reactivated and aligned to the given parent,
    /// otherwise a new one is created and Init is called with the type. Unlike the public Pop it
    /// never calls Play, and queued instances are not re-initialised.
    /// </summary>
    private static EffectObject Pop(EffectType _effectType, string _effectName, Transform _effectParent, Queue<EffectObject> _effectQueue) {
        EffectObject _effectObject = null;

        if (_effectQueue.Count > 0) {
            _effectObject = _effectQueue.Dequeue();

            _effectObject.gameObject.SetActive(true);

            _effectObject.transform.SetParent(_effectParent);
            _effectObject.transform.localPosition = Vector3.zero;
            _effectObject.transform.localRotation = Quaternion.identity;
        } else {
            _effectObject = EffectFactory.CreateByRoot(_effectName, _effectParent);

            if (_effectObject != null) {
                _effectObject.Init(_effectType);
            }
        }

        return _effectObject;
    }

    /// <summary>
    /// UI shortcut with zero delay; the next overload passes an explicit delay.
    /// </summary>
    public static EffectObject PopUI(string _effectName, Transform _effectParent, float _effectDuration) {
        return Pop(EffectType.UI, _effectName, _effectParent, _effectDuration, 0.0f);
    }

    public static EffectObject PopUI(string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay) {
        return Pop(EffectType.UI, _effectName, _effectParent, _effectDuration, _effectDelay);
    }

    /// <summary>
    /// Buff shortcuts behave like the UI ones apart from the effect type passed to Pop.
    /// </summary>
    public static EffectObject PopBuff(string _effectName, Transform _effectParent, float _effectDuration) {
        return Pop(EffectType.Buff, _effectName, _effectParent, _effectDuration, 0.0f);
    }

    public static EffectObject PopBuff(string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay) {
        return Pop(EffectType.Buff, _effectName, _effectParent, _effectDuration, _effectDelay);
    }

    public static EffectObject PopBuff(BaseCharacter source, string _effectName, Transform _effectParent, float _effectDuration) {
        return PopBuff(source, _effectName, _effectParent, _effectDuration, 0.0f);
    }

    /// <summary>
    /// Only a non-null player source goes through Pop; a null or non-player source gets
    /// EffectFactory.Create with duration and delay directly.
    /// </summary>
    public static EffectObject PopBuff(BaseCharacter source, string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay) {
        if ((source != null && source.IsPlayer))
        {
            return Pop(EffectType.Buff, _effectName, _effectParent, _effectDuration, _effectDelay);
        } else {
            return EffectFactory.Create(_effectName, _effectParent, _effectDuration, _effectDelay);
        }
    }

    public static EffectObject PopSkill(string _effectName, Transform _effectParent, string _positionName, float _effectDuration) {
        return PopSkill(_effectName, _effectParent, _positionName, _effectDuration, 0.0f);
    }

    /// <summary>
    /// Empty names return null; the position name is passed through to EffectFactory.Create
    /// unchanged.
    /// </summary>
    public static EffectObject PopSkill(string _effectName, Transform _effectParent, string _positionName, float _effectDuration, float _effectDelay) {
        if (string.IsNullOrEmpty(_effectName)) {
            return null;
        }

        return EffectFactory.Create(_effectName, _effectParent, _positionName, _effectDuration, _effectDelay);
    }

    public static EffectObject PopSkill(BaseCharacter source, string _effectName, BaseCharacter target,
                                        string _positionName, float _effectDuration) {
        return PopSkill(source, _effectName, target, _positionName, _effectDuration, 0.0f);
    }

    /// <summary>
    /// A player source shows the effect on the target's transform at once; any other source queues
    /// it with SkillEffectPlayController by the target's ObjID and duration, dropping the delay,
    /// and returns null. Both branches read target, so it must be non-null.
    /// </summary>
    public static EffectObject PopSkill(BaseCharacter source, string _effectName, BaseCharacter target,
                                        string _positionName, float _effectDuration, float _effectDelay) {
        if ((source != null && source.IsPlayer))
        {
            return PopSkill(_effectName, target.transform, _positionName, _effectDuration, _effectDelay);
        } else {
            SkillEffectPlayController.AddSkillEffectPlayQueue(_effectName, target.Param.ObjID, _positionName,
                    _effectDuration);
        }

        return null;
    }

    public static List<EffectObject> PopSkill(string[] _effectNames, Transform _effectParent,
            string[] _positionNames, float[] _effectDurations) {
        return PopSkill(_effectNames, _effectParent, _positionNames, _effectDurations, null);
    }

    /// <summary>
    /// Array form: an empty or null name array returns null; the other arrays, including a null
    /// delays array, go to EffectFactory.Create as given.
    /// </summary>
    public static List<EffectObject> PopSkill(string[] _effectNames, Transform _effectParent,
            string[] _positionNames, float[] _effectDurations, float[] _effectDelays) {
        if (_effectNames == null || _effectNames.Length <= 0) {
            return null;
        }

        return EffectFactory.Create(_effectNames, _effectParent, _positionNames, _effectDurations, _effectDelays);
    }

    public static List<EffectObject> PopSkill(BaseCharacter source, string[] _effectNames, BaseCharacter target,
            string[] _positionNames, float[] _effectDurations) {
        return PopSkill(source, _effectNames, target, _positionNames, _effectDurations, null);
    }

    /// <summary>
    /// The source is not consulted here; every effect is created on the target's transform, so
    /// target must be non-null.
    /// </summary>
    public static List<EffectObject> PopSkill(BaseCharacter source, string[] _effectNames, BaseCharacter target,
            string[] _positionNames, float[] _effectDurations, float[] _effectDelays) {
        if (_effectNames == null || _effectNames.Length <= 0) {
            return null;
        }

        return EffectFactory.Create(_effectNames, target.transform, _positionNames, _effectDurations, _effectDelays);
    }

    /// <summary>
    /// Ends on the first MoveNext, giving callers a do-nothing enumerator they can always run
    /// instead of receiving null.
    /// </summary>
    private static IEnumerator FunctionEmpty() {
        yield break;
    }

    /// <summary>
    /// For an empty name the callback gets null synchronously, before the returned enumerator is
    /// ever run; otherwise EffectFactory.CreateAsync owns the callback.
    /// </summary>
    public static IEnumerator PopAsync(EffectType _effectType, string _effectName, Transform _effectParent, float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        if (string.IsNullOrEmpty(_effectName)) {
            if (callback != null) callback(null);
            return FunctionEmpty();
        }

        return EffectFactory.CreateAsync(_effectName, _effectParent, _effectDuration, _effectDelay, callback);
    }

    /// <summary>
    /// A queued instance is reactivated and aligned, and the callback fires synchronously during
    /// this call while an empty enumerator is returned. Without one, the method returns the
    /// factory's async enumerator at once, so the code after the if/else runs only on the queued
    /// path.
    /// </summary>
    private static IEnumerator PopAsync(EffectType _effectType, string _effectName, Transform _effectParent,
                                        Queue<EffectObject> _effectQueue, UnityAction<EffectObject> callback) {
        EffectObject _effectObject = null;

        if (_effectQueue.Count > 0) {
            _effectObject = _effectQueue.Dequeue();

            // A dequeued entry whose object is null is not reactivated, yet the callback below
            // still fires if the entry itself is non-null.
            if (_effectObject != null && _effectObject.gameObject != null) {
                _effectObject.gameObject.SetActive(true);

                _effectObject.transform.SetParent(_effectParent);
                _effectObject.transform.localPosition = Vector3.zero;
                _effectObject.transform.localRotation = Quaternion.identity;
            }
        } else {
            return EffectFactory.CreateAsyncByRoot(_effectName, _effectParent,
            delegate (EffectObject effectObject_) {
                // The lambda writes the captured local, but by then this method has already
                // returned; the callback is called from inside the lambda.
                _effectObject = effectObject_;

                if (_effectObject != null) {
                    _effectObject.Init(_effectType);
                }

                if (callback != null && _effectObject != null) {
                    callback(_effectObject);
                }
            }
                                                  );
        }

        if (callback != null && _effectObject != null) {
            callback(_effectObject);
        }

        return FunctionEmpty();
    }

    /// <summary>
    /// UI shortcuts route to the public PopAsync, so effects come straight from
    /// EffectFactory.CreateAsync.
    /// </summary>
    public static IEnumerator PopUIAsync(string _effectName, Transform _effectParent,
                                         float _effectDuration, UnityAction<EffectObject> callback) {
        return PopAsync(EffectType.UI, _effectName, _effectParent, _effectDuration, 0.0f, callback);
    }

    public static IEnumerator PopUIAsync(string _effectName, Transform _effectParent,
                                         float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        return PopAsync(EffectType.UI, _effectName, _effectParent, _effectDuration, _effectDelay, callback);
    }

    public static IEnumerator PopBuffAsync(string _effectName, Transform _effectParent,
                                           float _effectDuration, UnityAction<EffectObject> callback) {
        return PopAsync(EffectType.Buff, _effectName, _effectParent, _effectDuration, 0.0f, callback);
    }

    public static IEnumerator PopBuffAsync(string _effectName, Transform _effectParent,
                                           float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        return PopAsync(EffectType.Buff, _effectName, _effectParent, _effectDuration, _effectDelay, callback);
    }

    public static IEnumerator PopBuffAsync(BaseCharacter source, string _effectName, Transform _effectParent,
                                           float _effectDuration, UnityAction<EffectObject> callback) {
        return PopBuffAsync(source, _effectName, _effectParent, _effectDuration, 0.0f, callback);
    }

    /// <summary>
    /// Both branches create a new instance; the player branch goes through the public PopAsync,
    /// which adds the empty-name check before reaching the same factory call as the non-player
    /// branch.
    /// </summary>
    public static IEnumerator PopBuffAsync(BaseCharacter source, string _effectName, Transform _effectParent,
                                           float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        if ((source != null && source.IsPlayer))
        {
            return PopAsync(EffectType.Buff, _effectName, _effectParent, _effectDuration, _effectDelay, callback);
        } else {
            return EffectFactory.CreateAsync(_effectName, _effectParent, _effectDuration, _effectDelay, callback);
        }
    }

    public static IEnumerator PopSkillAsync(string _effectName, Transform _effectParent, string _positionName,
                                            float _effectDuration, UnityAction<EffectObject> callback) {
        return PopSkillAsync(_effectName, _effectParent, _positionName, _effectDuration, 0.0f, callback);
    }

    /// <summary>
    /// Same empty-name handling as PopAsync: callback(null) runs synchronously and an empty
    /// enumerator is returned.
    /// </summary>
    public static IEnumerator PopSkillAsync(string _effectName, Transform _effectParent, string _positionName,
                                            float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        if (string.IsNullOrEmpty(_effectName))
        {
            if (callback != null) callback(null);
            return FunctionEmpty();
        }

        return EffectFactory.CreateAsync(_effectName, _effectParent, _positionName, _effectDuration, _effectDelay, callback);
    }

    public static IEnumerator PopSkillAsync(BaseCharacter source, string _effectName, BaseCharacter target,
                                            string _positionName, float _effectDuration, UnityAction<EffectObject> callback) {
        return PopSkillAsync(source, _effectName, target, _positionName, _effectDuration, 0.0f, callback);
    }

    /// <summary>
    /// The player branch returns immediately and the inner call owns the callback. For other
    /// sources the effect is queued with SkillEffectPlayController without the delay, then
    /// callback(null) runs synchronously. target must be non-null either way.
    /// </summary>
    public static IEnumerator PopSkillAsync(BaseCharacter source, string _effectName, BaseCharacter target,
                                            string _positionName, float _effectDuration, float _effectDelay, UnityAction<EffectObject> callback) {
        if ((source != null && source.IsPlayer))
        {
            return PopSkillAsync(_effectName, target.transform, _positionName, _effectDuration, _effectDelay, callback);
        } else {
            SkillEffectPlayController.AddSkillEffectPlayQueue(_effectName, target.Param.ObjID, _positionName,
                    _effectDuration);
        }

        if (callback != null)
            callback(null);
        return FunctionEmpty();
    }

    public static IEnumerator PopSkillAsync(string[] _effectNames, Transform _effectParent, string[] _positionNames,
                                            float[] _effectDurations, UnityAction<List<EffectObject>> callback) {
        return PopSkillAsync(_effectNames, _effectParent, _positionNames, _effectDurations, null, callback);
    }

    /// <summary>
    /// An empty or null name array sends null to the callback synchronously; otherwise all arrays,
    /// including a null delays array, go to the factory as given.
    /// </summary>
    public static IEnumerator PopSkillAsync(string[] _effectNames, Transform _effectParent, string[] _positionNames,
                                            float[] _effectDurations, float[] _effectDelays, UnityAction<List<EffectObject>> callback) {
        if (_effectNames == null || _effectNames.Length <= 0)
        {
            if (callback != null) callback(null);
            return FunctionEmpty();
        }

        return EffectFactory.CreateAsync(_effectNames, _effectParent, _positionNames, _effectDurations, _effectDelays, callback);
    }

    public static IEnumerator PopSkillAsync(BaseCharacter source, string[] _effectNames, BaseCharacter target,
                                            string[] _positionNames, float[] _effectDurations, UnityAction<List<EffectObject>> callback) {
        return PopSkillAsync(source, _effectNames, target, _positionNames, _effectDurations, null, callback);
    }

    /// <summary>
    /// As in the synchronous array form, the source is ignored and all effects are created on the
    /// target's transform.
    /// </summary>
    public static IEnumerator PopSkillAsync(BaseCharacter source, string[] _effectNames, BaseCharacter target,
                                            string[] _positionNames, float[] _effectDurations, float[] _effectDelays, UnityAction<List<EffectObject>> callback) {
        if (_effectNames == null || _effectNames.Length <= 0)
        {
            if (callback != null) callback(null);
            return FunctionEmpty();
        }

        return EffectFactory.CreateAsync(_effectNames, target.transform, _positionNames, _effectDurations, _effectDelays, callback);
    }

    //异步接口完============================
    public static void StopAll() {
    }

    /// <summary>
    /// One dictionary per effect type, keyed by effect name; each queue holds inactive instances
    /// parked under the matching type parent. Entries are added lazily by GetEffectQueue and
    /// removed only by ClearEffect.
    /// </summary>
    private static Dictionary<string, Queue<EffectObject>> uiEffectDict = new Dictionary<string, Queue<EffectObject>>();
    private static Dictionary<string, Queue<EffectObject>> buffEffectDict =
        new Dictionary<string, Queue<EffectObject>>();
    private static Dictionary<string, Queue<EffectObject>> skillEffectDict =
        new Dictionary<string, Queue<EffectObject>>();
    private static Dictionary<string, Queue<EffectObject>> bulletEffectDict =
        new Dictionary<string, Queue<EffectObject>>();
}
