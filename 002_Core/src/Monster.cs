/*
 * Monster character: Start initiates it as a Monster if this has not happened yet, Update advances
 * its state each frame, and initiation also sets up the mover's collider, which RefreshCollider
 * can later switch on or off.
 */
using UnityEngine;

public class Monster : BaseCharacter
{

    void Start()
    {

        if (Uninitiated)
        {
            Initiate(CharacterType.Monster);
        }

    }

    public override void Reset()
    {
        base.Reset();
    }

    public void RefreshCollider(bool _enable)
    {
        if (_mover != null)
        {
            _mover.EnableCollider(_enable);
        }
    }

    void Update()
    {

        UpdateState();

    }

    public override void Initiate(CharacterType _type)
    {
        base.Initiate(_type);
        if (_mover != null)
        {
            _mover.InitCollider();
        }
    }

    public void CreateModel()
    {
        SpawnAvatar(string.Empty);
    }
}
