/*
 * Tracks which features the player's level has unlocked and which side cards are shown, and
 * reports both to the Android side. InitData reads the grow-up table into a map from level key to
 * feature list, then ReadLocalData fills the card list from the saved CardView string or from
 * three default cards. IsOpen and PushOpenDataToAndroid both walk level keys 1 through the
 * player's level over that map. Card changes go through AddLeftCard and RemoveLeftCard, which keep
 * the list free of duplicates and mirror each change to the player through SetParamValue.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelOpenManger : BaseManager<LevelOpenManger>, IManager
{
    private Player _player;
    /// <summary>
    /// Maps a level key to the features it unlocks; InitData fills it and the other members only
    /// read it.
    /// </summary>
    private Dictionary<int, List<OpenType>> mOpenDict = new Dictionary<int, List<OpenType>>();
    /// <summary>
    /// Cards in the order they were added; AddLeftCard keeps each card at most once.
    /// </summary>
    private List<OpenPanel> mLeftCardList = new List<OpenPanel>();

    /// <summary>
    /// Resolved lazily from PlayerDict and cached once non-null, so calls made before a player
    /// exists get null and look it up again next time.
    /// </summary>
    private Player mPlayer
    {
        get
        {
            if (_player == null)
            {
                _player = PlayerDict.player;
            }
            return _player;
        }
    }

    public void Init()
    {
        InitData();
    }

    private void InitData()
    {
        //grow_up_functionData
        Dictionary<int, grow_up_functionData>.Enumerator enumerator = ExcelData.Instance.Getgrow_up_functionDic().GetEnumerator();
        while (enumerator.MoveNext())
        {
            string corr = enumerator.Current.Value.function_correlation_id;
            if (string.IsNullOrEmpty(corr))
            {
                continue;
            }

            // A row under level 3 listing two ids yields two OpenType entries under key 3; rows
            // with an empty id string create no key at all.
            int[] intCorr = StringUtils.SpliteInt(corr, StringUtils.Tag1);

            // Both branches append the ids the same way; the else branch only creates the list
            // first.
            if (mOpenDict.ContainsKey(enumerator.Current.Key))
            {
                for (int j = 0; j < intCorr.Length; j++)
                {
                    mOpenDict[enumerator.Current.Key].Add((OpenType)intCorr[j]);
                }
            }
            else
            {
                mOpenDict.Add(enumerator.Current.Key, new List<OpenType>());
                for (int j = 0; j < intCorr.Length; j++)
                {
                    mOpenDict[enumerator.Current.Key].Add((OpenType)intCorr[j]);
                }
            }
        }

        // Runs after the map is built, so every InitData call also reloads the card list.
        ReadLocalData();
    }

    /// <summary>
    /// 读取本地保存的卡片数据
    /// </summary>
    public void ReadLocalData()
    {
        mLeftCardList.Clear();
        if (RolePrefs.CurrentProperty!=null)
        {
            string value = RolePrefs.CurrentProperty.CardView;
            if (string.IsNullOrEmpty(value))
            {
                // No saved layout: the three default cards are added, and AddLeftCard also reports
                // each one to the player.
                AddLeftCard(OpenPanel.Guide.GetHashCode());
                AddLeftCard(OpenPanel.Achievement.GetHashCode());
                AddLeftCard(OpenPanel.Clothing.GetHashCode());
            }
            else
            {
                // CardView ends with Tag0 (Player's AddCard); its empty last piece is no card 0.
                int[] cardCodes = StringUtils.SpliteInt(value.TrimEnd(StringUtils.Tag0), StringUtils.Tag0);
                // Codes go through AddLeftCard, so a code repeated in the string is kept only
                // once.
                for (int i = 0; i < cardCodes.Length; i++)
                {
                    AddLeftCard(cardCodes[i]);
                }
            }
        }
        else
        {
            AddLeftCard(OpenPanel.Guide.GetHashCode());
            AddLeftCard(OpenPanel.Achievement.GetHashCode());
            AddLeftCard(OpenPanel.Clothing.GetHashCode());
        }
    }

    /// <summary>
    /// Returns false with no player.
    /// </summary>
    public bool IsOpen(OpenType _openType)
    {
        if (mPlayer == null)
        {
            return false;
        }

        int level = mPlayer.Property.Level;
        // A feature counts as open if it appears under any level key from 1 up to the current
        // level; keys of 0 or below are never checked. Example: at level 5, a feature listed under
        // key 2 returns true when i reaches 2.
        for (int i = 1; i <= level; i++) //上辈子遗留下来的balabala 现在修改成必须从1级开始一直检测到当前等级 不然不行
        {
            if (!mOpenDict.ContainsKey(i))
            {
                continue;
            }
            foreach (OpenType mOpen in mOpenDict[i])
            {
                if (mOpen == _openType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 推送卡片数据到Andriod
    /// </summary>
    public void PushLeftCardDataToAndroid()
    {
        AndroidMessage _msg = new AndroidMessage();
        _msg.MsgId = MessageID.PushLeftCardView;

        PushOpenPanel _data = new PushOpenPanel();
        _data.mList = mLeftCardList;
        _msg.MsgBody = JsonUtils.SerializeObject<PushOpenPanel>(_data);
        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(_msg);
    }

    /// <summary>
    /// 推送当前已开启的功能到Andriod
    /// </summary>
    public void PushOpenDataToAndroid()
    {
        AndroidMessage _msg = new AndroidMessage();
        _msg.MsgId = MessageID.PushLevelOpenToAndroid;

        PushLevelOpen _data = new PushLevelOpen();
        int level = mPlayer.Property.Level;
        // Collects features from every reached level in ascending order; a feature listed under
        // two reached levels is sent twice.
        for (int i = 1; i <= level; i++)
        {
            if (mOpenDict.ContainsKey(i))
            {
                foreach (OpenType item in mOpenDict[i])
                {
                    _data.mList.Add(item);
                }
            }
        }

        _msg.MsgBody = JsonUtils.SerializeObject<PushLevelOpen>(_data);
        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(_msg);
    }

    /// <summary>
    /// 增加左卡片显示
    /// </summary>
    public void AddLeftCard(OpenPanel _card)
    {
        // An enum's GetHashCode gives its underlying integer, so this passes the card's numeric
        // code.
        AddLeftCard(_card.GetHashCode());
    }

    /// <summary>
    /// 添加左侧卡片
    /// </summary>
    private void AddLeftCard(int _code)
    {
        OpenPanel _card = (OpenPanel)_code;
        // The player is told only when the card is new, so re-adding an existing card does
        // nothing. Unlike removal, adding does not push the card list to Android.
        if (!mLeftCardList.Contains(_card))
        {
            mLeftCardList.Add(_card);
            if (mPlayer != null)
            {
                mPlayer.SetParamValue(ParamType.AddCard, _code);
            }
        }
    }

    /// <summary>
    /// 移除左卡片
    /// </summary>
    public void RemoveLeftCard(OpenPanel _card)
    {
        if (mLeftCardList.Contains(_card))
        {
            mLeftCardList.Remove(_card);
            if (mPlayer != null)
            {
                mPlayer.SetParamValue(ParamType.RemoveCard, _card.GetHashCode());
            }

            // Android is updated only when a card was actually removed.
            PushLeftCardDataToAndroid();
        }
    }

    /// <summary>
    /// 保存当前左侧卡片界面状态
    /// </summary>
    public void SaveLefeCardViewData()
    {
        // Acts only while no CardView is stored, replaying an AddCard for each current card so the
        // player receives the whole in-memory list.
        if (RolePrefs.CurrentProperty!=null && string.IsNullOrEmpty(RolePrefs.CurrentProperty.CardView))
        {
            foreach (OpenPanel item in mLeftCardList)
            {
                if (mPlayer != null)
                {
                    mPlayer.SetParamValue(ParamType.AddCard, item.GetHashCode());
                }
            }
        }
    }

    void IManager.Reset()
    {
        Reset();
    }

    void IManager.Clear()
    {
        Clear();
    }
}
