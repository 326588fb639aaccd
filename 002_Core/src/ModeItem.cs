/*
 * One entry of the mode list. It finds its background, selection and name images under its own
 * transform, shows the lock or normal name sprite for its accompany row, and reports pointer
 * clicks through mAction. SetData may be called before Initialize; in that case the data is only
 * stored, and it is applied when Initialize runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class ModeItem : BaseObject, IPointerClickHandler
{
    public int ID;
    private Image mback;
    private Image nSelect;
    private Image mNormalName;
    private Image mLockName;

    public bool IsLock = false;
    public accompanyData mData;

    public Action<ModeItem> mAction;

    void Start()
    {
        if (Uninitialized)
            Initialize();
    }

    protected override void Initialize()
    {
        base.Initialize();
        mback = transform.Find("back").GetComponent<Image>();
        nSelect = transform.Find("select").GetComponent<Image>();
        mNormalName = transform.Find("NormalName").GetComponent<Image>();
        mLockName = transform.Find("LockName").GetComponent<Image>();
        InitData();
    }

    private void InitData()
    {
        // An id of 0 means no row has been set yet, so nothing is applied.
        if (mData.id == 0)
            return;
        // A row whose open flag is 0 is locked.
        IsLock = mData.open == 0;
        SetSelect(false);
        SetName();
    }

    public void SetData(accompanyData _data)
    {
        mData = _data;
        if (Uninitialized)
            return;
        InitData();
    }

    public void SetSelect(bool _view)
    {
        if (nSelect != null)
        {
            nSelect.gameObject.SetActive(_view);
        }
    }

    private void SetName()
    {
        // The sprite name is mode_<id>_lock or mode_<id>_normal, and the other name image is
        // hidden.
        if (IsLock)
        {
            if (mLockName != null)
            {
                ImageChanger.ChangeSprite(mLockName, ResourcePath.kMainUIPath, "mode_" + mData.id + "_lock");
            }
            if(mNormalName != null)
            {
                mNormalName.gameObject.SetActive(false);
            }
        }
        else
        {
            if(mNormalName != null)
            {
                ImageChanger.ChangeSprite(mNormalName, ResourcePath.kMainUIPath, "mode_" + mData.id + "_normal");
            }
            if(mLockName != null)
            {
                mLockName.gameObject.SetActive(false);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (mAction != null)
            mAction(this);
    }
}
