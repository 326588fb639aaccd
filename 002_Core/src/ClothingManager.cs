/*
 * Handles clothing requests from the Android side. It answers catalogue and current-skin queries,
 * equips a requested skin through PlayerManager, and buys vigor-priced items. Query_ClothingData
 * rebuilds currentList from the clothes table, and ConvertClothing looks items up in that same
 * list, so a purchase finds an item only after a catalogue query has run. A successful equip
 * stores the skin id in CurrentId and arms a two-second timer. When it fires, TimeEnd reads that
 * skin's table row and plays a weighted reaction behavior, and BehaViorFinishCallBack restores the
 * action state afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ClothingManager : BaseManager<ClothingManager>, IManager
{
    /// <summary>
    /// Catalogue sent to Android and searched by GetData; only ReadLocalData fills it.
    /// </summary>
    List<ClothingData> currentList = new List<ClothingData>();

    /// <summary>
    /// Non-null while a reaction is pending; SetRefreshTime uses this to ignore new requests until
    /// TimeEnd clears it.
    /// </summary>
    SecondUpdateTimer RefreshTimer;
    /// <summary>
    /// Skin id from the last successful equip; TimeEnd reads it when the timer expires, not when
    /// the timer was armed.
    /// </summary>
    private int CurrentId;//服装ID

    public ClothingManager()
    {

    }

    /// <summary>
    /// 设置刷新时间
    /// </summary>
    /// <param name="_time"></param>
    void SetRefreshTime(float _time)
    {
        // If two equips land within the delay, the running timer is kept, so only one reaction
        // plays, for whichever skin CurrentId holds when it fires.
        if (RefreshTimer != null)
        {
            return;
        }
        RefreshTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, RefreshTimer) as SecondUpdateTimer;
        RefreshTimer.End = TimeEnd;
    }

    void TimeEnd(CountDownTimer _cdTimer)
    {
        // Cleared first so the next equip can arm a fresh timer even when the reaction below is
        // skipped.
        RefreshTimer = null;
        //读出行为表与对应ID
        model_clothesData clothData = ExcelData.Instance.Getmodel_clothesData(CurrentId);

        // An id of 0 means no row matched CurrentId, so no reaction plays.
        if (clothData.id != 0)
        {
            int behaviorId = BehaviorUtil.GetBehaviorValue(clothData.behavior_proportion_genre, clothData.behavior_proportion, clothData.behavior_id);
            // A non-positive id from the weighted pick means this skin has no reaction to play.
            if (behaviorId <= 0)
            {
                return;
            }
            // The behavior starts only when the switch to the row's logical state succeeds; the
            // finish callback undoes that state.
            if (!PlayerManager.SetState(clothData.logical_relationship_id))
            {
                return;
            }
            PlayerDict.player.mCharacterBehavior.SetBehaviorData(behaviorId, BehaViorFinishCallBack);
        }
    }

    /// <summary>
    /// 表现结束回调
    /// </summary>
    void BehaViorFinishCallBack()
    {
        //状态复原
        PlayerManager.RestActionState();
    }
    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.Set_CurrentClothing, SetCurrentSkinCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.Query_ClothingData, QueryClothingDataCallBack);
        MessageFactory.RegisterMessageCallback(MessageID.Convert_Clothing, ConvertClothing);
    }

    /// <summary>
    /// Builds one new ClothingData per table row after discarding the old entries, so the objects
    /// GetData returns are replaced on every rebuild.
    /// </summary>
    private void ReadLocalData()
    {
        currentList.Clear();

        foreach (KeyValuePair<int, model_clothesData> info in ExcelData.Instance.Getmodel_clothesDic())
        {
            ClothingData data = new ClothingData(info.Value);
            currentList.Add(data);
        }
    }

    /// <summary>
    /// 查询当前皮肤
    /// </summary>
    /// <param name="_message"></param>
    private void QueryCurrentSkinCallBack(AndroidMessage _message)
    {
        // Reports the player's DataID as the current skin, or 0 when no player exists; a reply
        // goes out only when the request asks for one.
        AndroidMessage msg = new AndroidMessage();
        SkinPOJO result = new SkinPOJO();

        Player player = PlayerDict.player;

        if (player != null)
        {
            result.currentId = player.Param.DataID;
        }
        else
        {
            result.currentId = 0;
        }
        msg.MsgId = _message.MsgId;
        msg.MsgBody = JsonUtils.SerializeObject<SkinPOJO>(result);
        if (_message.MsgBack)
            UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
    }

    private void SetCurrentSkinCallBack(AndroidMessage _message)
    {
        AndroidMessage _info = new AndroidMessage();

        // The requested id comes from the body, and the same object is echoed back, altered only
        // on failure.
        SkinPOJO skin = JsonUtils.DeserializeObject<SkinPOJO>(_message.MsgBody);

        //装备指定皮肤
        BaseManager<PlayerManager>.Instance().SpawnAvatarData(skin.currentId, (AvatarAgent _avayar) =>
        {
            _info.MsgId = _message.MsgId;
            // A null avatar means the spawn failed, and Android receives -1 in place of the
            // requested id.
            if (_avayar == null)
            {
                skin.currentId = -1;
            }
            _info.MsgBody = JsonUtils.SerializeObject<SkinPOJO>(skin);
            if (_message.MsgBack)
                UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(_info);

            // Only a successful equip counts toward the Clothing_Change achievement and schedules
            // the reaction.
            if (_avayar != null)
            {
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Clothing_Change, 1);

                CurrentId = skin.currentId;
                //添加反应
                SetRefreshTime(2);
            }
        });
    }

    /// <summary>
    /// 兑换服装请求
    /// </summary>
    /// <param name="_message"></param>
    public void ConvertClothing(AndroidMessage _message)
    {
        Player player = PlayerDict.player;

        AndroidMessage msg = new AndroidMessage();
        msg.MsgId = _message.MsgId;

        SkinPOJO skin = JsonUtils.DeserializeObject<SkinPOJO>(_message.MsgBody);
        ConvertResult result = new ConvertResult();

        ClothingData mData = GetData(skin.currentId);

        // Buying needs a vigor-type item not owned yet and enough vigor; an unknown id or any
        // other condition answers Success false without changing anything.
        if (mData != null && mData.mAcquireCondition==AcquireCondition.FormByVigor && !mData.IsHas && player.Property.AccompanyVigor >= mData.AcquireValue)
        {
            result.Success = true;
            mData.IsHas = true;
            player.SetParamValue(ParamType.GetClothing, mData.ClothingId);
            // The cost is passed negated, so an item with AcquireValue 50 sends -50 for
            // AccompanyVigorType.
            player.SetParamValue(ParamType.AccompanyVigorType, -mData.AcquireValue);
        }
        msg.MsgBody = JsonUtils.SerializeObject(result);
        // This reply is sent whether or not the request set MsgBack.
        UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
    }

    /// <summary>
    /// 查询皮肤
    /// </summary>
    /// <param name="_message"></param>
    public void QueryClothingDataCallBack(AndroidMessage _message)
    {
        // The catalogue is rebuilt from the table on every query before it is sent.
        ReadLocalData();
        AndroidMessage msg = new AndroidMessage();

        msg.MsgId = _message.MsgId;
        PushClothings result = new PushClothings();

        Player player = PlayerDict.player;

        // Without a player no reply is sent at all, even if one was requested.
        if (player != null)
        {
            result.currentId = player.Param.DataID;
            result.currentList = currentList;
            msg.MsgBody = JsonUtils.SerializeObject<PushClothings>(result);

            if (_message.MsgBack)
            {
                UnityCallAndroid.GetInstance().SendMsg2Android<AndroidMessage>(msg);
            }
        }
    }

    /// <summary>
    /// 获取服装对应数据
    /// </summary>
    /// <param name="_Id"></param>
    /// <returns></returns>
    private ClothingData GetData(int _Id)
    {
        // Linear search returning the first entry with a matching ClothingId, or null when none
        // matches or the list is still empty.
        foreach (ClothingData data in currentList)
        {
            if (data.ClothingId == _Id)
                return data;
        }
        return null;
    }


    /// <summary>
    /// Explicit interface member; the unqualified call binds to the class's non-interface Reset, so
    /// it does not recurse.
    /// </summary>
    void IManager.Reset()
    {
        Reset();
    }

    void IManager.Clear()
    {
        Clear();
    }
}
