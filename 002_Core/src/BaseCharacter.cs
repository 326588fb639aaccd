/*
 * Abstract base for scene characters that keeps logical position, facing and movement data in
 * param and property, drives a MoveAgent for path movement, and drives an AvatarAgent for the
 * visible model and its animations. Initiate must run first to choose the mover, and then
 * InitPosition places the character and leaves it standing. Move stores the destination, starts
 * the mover and switches state to Moving. UpdateState, when it runs, replays the move animation
 * and returns to Stand once the mover reports completion. SpawnAvatar loads models asynchronously:
 * it hides the old model, swaps in the new one, resamples its position through NavCheck and sets
 * up its MorphSystem.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class BaseCharacter : MonoBehaviour
{
    protected CharacterType type;

    /// <summary>
    /// Set by Initiate: a Navigator for players and a plain MoveAgent for everything else, both
    /// fetched through BehaviourRef.GetComponent on this object.
    /// </summary>
    protected MoveAgent _mover;
    /// <summary>
    /// Becomes true on the first Initiate call and nothing here clears it, so Initiated stays true
    /// through Reset.
    /// </summary>
    private bool initiate;

    public VisibleMode visibleMode { get { return _visibleMode; } }
    protected VisibleMode _visibleMode;

    public AvatarAgent avatar { get { return _avatar; } }
    protected AvatarAgent _avatar;
    /// <summary>
    /// False while the avatar is missing or deactivated. That is the case during an async
    /// SpawnAvatar, because the old model is hidden first, so Stand, Move and UpdateState skip
    /// their animation calls until the new model is active.
    /// </summary>
    public bool avatarValid { get { return _avatar != null && _avatar.gameObject.activeSelf; } }

    public MorphSystem MorSystem { get { return _morphSystem; } }
    protected MorphSystem _morphSystem;

    protected CharacterState state = CharacterState.Stand;
    protected CharacterParam param = new CharacterParam();
    protected CharacterProperty property = new CharacterProperty();
    protected CharacterModelParam _modelParam = new CharacterModelParam();

    /// <summary>
    /// Holds the target of the latest DelaySetPos call, with x in x and the z coordinate in y. It
    /// is read only when the Invoke fires.
    /// </summary>
    private Vector2 m_v2DelayPos = new Vector2();

    public CharacterType Type { get { return type; } set { type = value; } }
    public bool IsPlayer
    {
        get { return object.Equals(type, CharacterType.Player); }
    }
    public bool IsMonster
    {
        get { return object.Equals(type, CharacterType.Monster); }
    }

    public CharacterState State { get { return state; } }
    public bool IsStand
    {
        get { return object.Equals(state, CharacterState.Stand); }
    }
    public bool IsMoving
    {
        get { return object.Equals(state, CharacterState.Moving); }
    }

    public CharacterModelParam modelParam { get { return _modelParam; } }

    private string asyncAvatarName = string.Empty;

    public CharacterParam Param { get { return param; } set { param = value; } }
    public CharacterProperty Property { get { return property; } set { property = value; } }
    public MoveAgent mover { get { return _mover; } }

    protected bool Initiated { get { return initiate; } }
    protected bool Uninitiated { get { return !initiate; } }

    public static ICharacterState CharacterStateEntity = null;

    /// <summary>
    /// Records the type before choosing a mover, because IsPlayer reads type.
    /// </summary>
    public virtual void Initiate(CharacterType _type)
    {
        initiate = true;
        type = _type;
        state = CharacterState.Stand;

        // A mover already present is kept, so a second Initiate with a different type does not
        // swap a Navigator for a MoveAgent.
        if (_mover == null)
        {
            if (IsPlayer)
            {
                _mover = BehaviourRef.GetComponent<Navigator>(gameObject);
            }
            else
            {
                _mover = BehaviourRef.GetComponent<MoveAgent>(gameObject);
            }
        }
    }
    /// <summary>
    /// Clears param and property first, then calls ResetImpl, which subclasses can override to
    /// clear their own state.
    /// </summary>
    public virtual void Reset()
    {
        param.Reset();
        property.Reset();
        ResetImpl();
    }

    private void DelaySetPosCall()
    {
        ResetPosition(m_v2DelayPos.x, m_v2DelayPos.y);
    }

    //延迟设置位置点
    public void DelaySetPos(float x, float z, float delayTime)
    {
        m_v2DelayPos.x = x;
        m_v2DelayPos.y = z;
        // Unity's Invoke finds the method by name, so renaming DelaySetPosCall breaks this without
        // an error. Two calls before the first fires both move to the second position, because
        // each callback reads m_v2DelayPos only when it runs.
        Invoke("DelaySetPosCall", delayTime);
    }

    /// <summary>
    /// Places a freshly initiated character: players go through the two-argument ResetPosition, and
    /// others go to the given x and z at the player's height. It then applies facing and speed,
    /// restarts the mover and plays stand.
    /// </summary>
    public void InitPosition(float x, float z, float dir, float moveSpeed)
    {
        if (IsPlayer)
        {
            ResetPosition(x, z);
        }
        else
        {
            // Uses the local player's current height, or 0 when no player exists yet. For example,
            // x 3 and z 7 with the player at y 1.5 put the character at (3, 1.5, 7).
            float playerHeight = PlayerDict.player != null ? PlayerDict.player.transform.position.y : 0f;
            param.SetPosition(new Vector3(x, playerHeight, z));
            transform.position = param.Destination();
        }

        param.Dir = dir;
        transform.eulerAngles = new Vector3(0, param.Dir, 0);

        property.MoveSpeed = moveSpeed;

        if (_mover != null)
        {
            _mover.Initiate();
        }
        Stand();
    }
    /// <summary>
    /// Each overload writes param first and then copies param.Destination() to the transform, so
    /// the transform shows whatever SetPosition stored rather than the raw arguments.
    /// </summary>
    public void ResetPosition(float x, float y)
    {
        param.SetPosition(x, y);
        transform.position = param.Destination();
    }
    public void ResetPosition(float x, float y, float dir)
    {
        param.SetPosition(x, y);
        transform.eulerAngles = new Vector3(0, dir, 0);
        transform.position = param.Destination();
    }
    public void ResetPosition(float x, float y, float z, float dir)
    {
        param.SetPosition(new Vector3(x, y, z));
        transform.eulerAngles = new Vector3(0, dir, 0);
        transform.position = param.Destination();
    }

    /// <summary>
    /// Runs after a new avatar is installed. In Normal accompany mode the stored position is
    /// replaced with NavCheck.SamplePosition of the transform's x and z; in other modes the stored
    /// destination is kept as it is.
    /// </summary>
    private void ResetPosition()
    {
        if (MapInfo.accompanyType == ACCOMPANY_TYPE.Normal)
        {
            Vector3 samplePos = NavCheck.SamplePosition(transform.position.x, transform.position.z);
            param.SetPosition(samplePos);
        }

        transform.position = param.Destination();
    }

    protected virtual void UpdateState()
    {
        switch (state)
        {
            case CharacterState.Stand:
                break;
            case CharacterState.Moving:
                // Restarts the move animation if it stopped while the state is still Moving.
                if (avatarValid && !_avatar.IsMoving())
                {
                    _avatar.PlayMove(property.MoveSpeed);
                }
                // Arrival is decided by the mover's Completed flag, not by IsArrived.
                if (_mover != null && _mover.Completed)
                {
                    MoveArrived();
                }
                break;
            default:
                break;
        }
    }

    public virtual void UpdateDistance()
    {
    }

    /// <summary>
    /// Returns true only when a valid, fully loaded avatar accepts the stand animation. The state
    /// change and the mover stop happen even when it returns false.
    /// </summary>
    public virtual bool Stand()
    {
        state = CharacterState.Stand;
        if (_mover != null)
        {
            _mover.Stop();
        }

        if (avatarValid && _avatar.Completed)
        {
            return _avatar.PlayStand();
        }
        return false;
    }

    /// <summary>
    /// The target passes through NavCheck.RetargetPosition from the current position before it is
    /// stored, so param may hold a different point than the x and z given.
    /// </summary>
    public virtual bool Move(float x, float z)
    {
        Vector3 source = transform.position;
        Vector3 destination = NavCheck.RetargetPosition(source, x, z);

        return Move(destination);
    }
    public virtual bool Move(Vector3 destination)
    {
        // param now holds the destination that IsArrived compares against.
        param.SetPosition(destination);
        if (_mover != null)
        {
            _mover.Move(destination, property.MoveSpeed, StoppingDistance());
        }
        return Move();
    }
    /// <summary>
    /// Changes the state only. With no valid, loaded avatar it returns false, and the character
    /// still counts as moving.
    /// </summary>
    public virtual bool Move()
    {
        state = CharacterState.Moving;
        if (avatarValid && _avatar.Completed)
        {
            return _avatar.PlayMove(property.MoveSpeed);
        }
        return false;
    }

    public virtual float StoppingDistance() { return CharacterConfig.StoppingDistance; }
    /// <summary>
    /// Squared so the distance check needs no square root; a stopping distance of 0.5 gives 0.25.
    /// </summary>
    public float StoppingDistanceSquare()
    {
        float distance = StoppingDistance();
        return distance * distance;
    }

    protected virtual bool IsArrived()
    {
        return IsArrived(transform.position, param.Destination());
    }
    /// <summary>
    /// With a stopping distance of 0.5, a target 0.4 away gives 0.16, which is within 0.25, so it
    /// counts as arrived.
    /// </summary>
    protected virtual bool IsArrived(Vector3 source, Vector3 target)
    {
        float distanceSqr = Square.SquareXZ(source, target);
        return distanceSqr <= StoppingDistanceSquare();
    }
    protected virtual void MoveArrived()
    {
        // Adopts where the transform actually stopped, which can differ from the requested
        // destination.
        param.SetPosition(transform.position);
        Stand();
    }
    private void ChargeArrived()
    {
        // Speed 1 is normal playback for every Animator found, which undoes ChargeSpeedup.
        ChargeSpeedup(1);
        param.SetPosition(transform.position);
        Stand();
    }
    private void ChargeSpeedup(float speed)
    {
        Animator[] ani = gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < ani.Length; i++)
        {
            ani[i].speed = speed;
        }
    }

    /// <summary>
    /// When Unity destroys the object, removes this character's entry from CharacterPool by its
    /// ObjID.
    /// </summary>
    void OnDestroy()
    {
        if (param != null)
        {
            CharacterPool.Delete(param.ObjID);
        }
    }

    protected virtual void InitMorph()
    {
        // Needs a non-null avatar; the SpawnAvatar callbacks call it only after a non-null load.
        _morphSystem = BehaviourRef.GetComponent<MorphSystem>(avatar.gameObject);
        _morphSystem.Init();

    }

    /// <summary>
    /// Returns model data, visibility and the morph system to their defaults; the avatar object
    /// itself is not deleted here.
    /// </summary>
    protected virtual void ResetImpl()
    {
        _modelParam.Reset();
        _visibleMode = VisibleMode.ShowAll;
        asyncAvatarName = string.Empty;
        _morphSystem = null;
    }


    /// <summary>
    /// Loads the model named in the table row for this ID. The default ID loads directly; any other
    /// ID loads only if its lowercased character resource path maps to an asset bundle.
    /// </summary>
    public void SpawnAvatar(int _modleID)
    {
        model_clothesData data = ExcelData.Instance.Getmodel_clothesData(_modleID);

        if (_modleID == CharacterConfig.DefaultModelDataID)
        {
            modelParam.ModelData = data;
            SpawnAvatar(data.model_name);
        }
        else
        {
            string path = ResourcePath.Fullname(ResourcePath.kCharacter, data.model_name).ToLower();
            string bundlepath = AssetBundleRef.GetBundlePath(path);
            if (!string.IsNullOrEmpty(bundlepath))
            {
                modelParam.ModelData = data;
                SpawnAvatar(data.model_name);
            }
            else//资源路径不存在,使用默认资源
            {
                // Falls back by writing the default ID into param.DataID and calling again. That
                // call takes the default branch, so the recursion stops after one step; a missing
                // bundle for ID 1005, for example, ends up loading the default model.
                param.DataID = CharacterConfig.DefaultModelDataID;
                SpawnAvatar(param.DataID);
            }
        }
    }

    /// <summary>
    /// Uses the same selection and fallback as the overload above and passes callback down to the
    /// string overload.
    /// </summary>
    public void SpawnAvatar(int _modleID, UnityEngine.Events.UnityAction<AvatarAgent> callback)
    {
        model_clothesData data = ExcelData.Instance.Getmodel_clothesData(_modleID);

        if (_modleID == CharacterConfig.DefaultModelDataID)
        {
            modelParam.ModelData = data;
            SpawnAvatar(data.model_name, callback);
        }
        else
        {
            string path = ResourcePath.Fullname(ResourcePath.kCharacter, data.model_name).ToLower();
            string bundlepath = AssetBundleRef.GetBundlePath(path);
            if (!string.IsNullOrEmpty(bundlepath))
            {
                modelParam.ModelData = data;
                SpawnAvatar(data.model_name, callback);
            }
            else//资源路径不存在,使用默认资源
            {
                param.DataID = CharacterConfig.DefaultModelDataID;
                SpawnAvatar(param.DataID, callback);
            }
        }
    }

    public void SpawnAvatar(string _modelName)
    {
        // An empty name or "-1" loads nothing and keeps the current avatar.
        if (string.IsNullOrEmpty(_modelName) || _modelName == "-1") { return; }
        _modelParam.ModelName = _modelName;
        // Non-player colliders are resized from param's radius and model height before loading;
        // players keep theirs.
        if (_mover != null && !IsPlayer)
        {
            _mover.InitCollider(Param.Radius, Param.modelHeight, Param.Radius);
        }

        if (_avatar != null)
        {
            // The old model is hidden, not deleted, until the new one arrives.
            _avatar.gameObject.SetActive(false);
        }
        StartCoroutine(AvatarAgentFactory.GenerateAsync(_modelName, transform,
            (AvatarAgent avatar) =>
        {
            // Runs when GenerateAsync finishes. A null avatar still goes through SpawnAvatar,
            // which deletes the old model unless the name check keeps it.
            SpawnAvatar(avatar);
            if (avatar != null)
            {
                // If the name check kept the old avatar, these lines reinitialize and reactivate
                // that old one.
                InitMorph();
                _avatar.gameObject.SetActive(true);
            }
        }
        ));
    }

    /// <summary>
    /// Differs from the overload above in that callback runs after the avatar is installed but
    /// before InitMorph and SetActive(true).
    /// </summary>
    public void SpawnAvatar(string _modelName, UnityEngine.Events.UnityAction<AvatarAgent> callback)
    {
        // No model: the current avatar stays, and the caller hears null as for a failed load.
        if (string.IsNullOrEmpty(_modelName) || _modelName == "-1")
        {
            if (callback != null) { callback(null); }
            return;
        }
        _modelParam.ModelName = _modelName;
        if (_mover != null && !IsPlayer)
        {
            _mover.InitCollider(Param.Radius, Param.modelHeight, Param.Radius);
        }

        if (_avatar != null)
        {
            _avatar.gameObject.SetActive(false);
        }
        StartCoroutine(AvatarAgentFactory.GenerateAsync(_modelName, transform,
            (AvatarAgent avatar) =>
            {
                SpawnAvatar(avatar);
                if (callback != null)
                {
                    callback(avatar);
                }
                if (avatar != null)
                {
                    InitMorph();
                    _avatar.gameObject.SetActive(true);
                }
            }
        ));
    }
    private void SpawnAvatar(AvatarAgent avatar_)
    {
        // Keeps the current avatar when its name equals asyncAvatarName and does not adopt the
        // incoming one.
        if (_avatar != null && _avatar.name == asyncAvatarName) { return; }

        // Deletes the previous model through RPrefab before taking over the new one.
        DeleteAvatar();
        _avatar = avatar_;
        ResetPosition();
    }

    #region visibility
    public void SetVisible(bool _show)
    {
        // true maps to ShowAll and false maps to HideAll.
        SetVisible(_show ? VisibleMode.ShowAll : VisibleMode.HideAll);
    }
    public void SetVisible(VisibleMode _mode)
    {
        if (_mode == VisibleMode.HideAll)
        {
            _SetVisible(VisibleMode.HideAll);
        }
        else
        {
            _SetVisible(_mode);
        }
    }
    private void _SetVisible(VisibleMode _mode)
    {
        // Only records the mode, which visibleMode then reports.
        if (_visibleMode != _mode)
        {
            _visibleMode = _mode;
        }
    }
    #endregion

    public void Delete()
    {
    }
    /// <summary>
    /// A second call does nothing, because _avatar is null by then.
    /// </summary>
    public void DeleteAvatar()
    {
        if (_avatar != null)
        {
            RPrefab.Delete(_avatar.gameObject);
            _avatar = null;
        }
    }
}
