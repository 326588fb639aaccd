/*
 * MonoBehaviour that owns at most one AvatarAgent model, loaded asynchronously by name under its
 * own transform; each newly loaded model deletes the previous one before taking its place.
 */
using UnityEngine;

public class HousePet : MonoBehaviour
{
    //-----------------------------------------------------
    // 启动初始化 

    protected AvatarAgent _avatar;

    //===========================================================================================================
    //=========================== Interface implement =============================

    public AvatarAgent avatar { get { return _avatar; } }
    /// <summary>
    /// Checks activeSelf, so an avatar under an inactive parent still counts as valid.
    /// </summary>
    public bool avatarValid { get { return (_avatar != null) && _avatar.gameObject.activeSelf; } }

    public void InitImpl(Transform _parent)
    {
        transform.SetParent(_parent);
    }

    public void SpawnAvatar(string _modelName)
    {
        // An empty name or -1 means no model, and the current avatar is kept.
        if (string.IsNullOrEmpty(_modelName) || _modelName == "-1")
        {
            return;
        }
        StartCoroutine(AvatarAgentFactory.GenerateAsync(_modelName, transform, _avatar =>
        {
            SpawnAvatar(_avatar);
        }));
    }
    void SpawnAvatar(AvatarAgent avatar_)
    {
        DeleteAvatar();
        _avatar = avatar_;
    }

    public void SetVisible(bool _show)
    {
        BehaviourRef.SetVisible(gameObject, _show);
    }

    public void DeleteAvatar()
    {
        if (_avatar != null)
        {
            RPrefab.Delete(_avatar.gameObject);
            _avatar = null;
        }
    }

}
