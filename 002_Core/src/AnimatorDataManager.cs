/*
 * Loads every AnimatorDataInfo asset from the "animatordata" bundle asynchronously when the
 * singleton is built and indexes them by asset name. Until OnLoaded runs, Loaded is false and
 * GetAnimatorData returns null, so callers have to poll Loaded. Dictionary.Add throws on two
 * assets with the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorDataManager : Singleton<AnimatorDataManager>
{
    Dictionary<string, AnimatorDataInfo> mAnimatorDataList = new Dictionary<string, AnimatorDataInfo>();

    bool mDataLoaded = false;
    public AnimatorDataManager()
    {
        AssetActor.Instance.LoadAssetBundleAsync("animatordata", true, true, OnLoaded);
    }

    private void OnLoaded(AssetBundleLoadAssetOperation op)
    {
        AnimatorDataInfo[] list = op.GetAllAsset<AnimatorDataInfo>();
        if(list != null)
        {
            for(int i = 0 ;i < list.Length;i++)
            {
                mAnimatorDataList.Add(list[i].name, list[i]);
            }
        }
        mDataLoaded = true;
    }

    public bool Loaded
    {
        get { return mDataLoaded; }
    }

    public AnimatorDataInfo GetAnimatorData(string animtorName)
    {
        if (!Loaded)
            return null;

        if (mAnimatorDataList.ContainsKey(animtorName))
        {
            return mAnimatorDataList[animtorName];
        }

        return null;
    }
}
