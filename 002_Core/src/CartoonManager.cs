/*
 * Plays the opening cartoon when Android sends Cartoon_EnterGame. The handler closes the scene
 * window, switches to Scene state, spawns an effect and blocks touch. After a 6-second timer, Tick
 * waits for the player and its avatar, then loads link_up record CurrentDataId and plays its
 * behaviours one after another, each finish starting the next. When the queue empties or the state
 * change is refused, GuideEnd sends Cartoon_Finish, re-enables AI and touch and reopens the scene
 * window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CartoonManager : BaseManager<CartoonManager>, IManager
{
    /// <summary>
    /// Static guard: while it is true, another Cartoon_EnterGame message is ignored.
    /// </summary>
    public static bool IsCartoon = false;

    private int CurrentDataId = 1;

    private bool startPlay;

    private Queue<BehaviorInfo> CartoonQueue = new Queue<BehaviorInfo>();

    private link_upData CurrentData;

    private BehaviorInfo CurrentInfo;

    private SecondUpdateTimer RefreshEffTimer;

    private float RefreshEffTime = 6f;

    public CartoonManager()
    {
    }

    public void Init()
    {
        MessageFactory.RegisterMessageCallback(MessageID.Cartoon_EnterGame, EnterGameCallBack);
    }

    private void EnterGameCallBack(AndroidMessage _message)
    {
        if (IsCartoon)
        {
            return;
        }
        SceneWindow.Instance().Close();
        IsCartoon = true;
        PlayEff();
    }

    public void PlayEff()
    {
        SingletonMono<GameController>.Instance().SetState(GameState.Scene);
        EffectFactory.Create("effect_shoujibaozha_01", null, string.Empty, 5.6f, 0f);
        SetRefreshEffTime();
        CharacterConfig.CanTouch = false;
    }

    /// <summary>
    /// Polls once the effect timer has set startPlay. startPlay is cleared before loading, so the
    /// cartoon data loads only once per start.
    /// </summary>
    public void Tick()
    {
        if (startPlay)
        {
            Player player = PlayerDict.player;
            if (player != null && player.avatar != null)
            {
                startPlay = false;
                InitCartoonData();
            }
        }
    }

    private void InitCartoonData()
    {
        CurrentData = ExcelData.Instance.Getlink_upData(CurrentDataId);
        if (CurrentData.id == 0)
        {
            Print.LogError("Cartoon Data is null!!!  CurrentSceneId:" + CurrentDataId);
        }
        else
        {
            ParseCartoonData();
        }
    }

    private void SetRefreshEffTime()
    {
        RefreshEffTimer = ((TimeFactory.Generate(RecordType.SecondUpdateTimer, RefreshEffTime, RefreshEffTimer) as SecondUpdateTimer));
        RefreshEffTimer.End = EffTimeEnd;
    }

    private void EffTimeEnd(CountDownTimer _cdTimer)
    {
        RefreshEffTimer = null;
        startPlay = true;
    }

    private void ParseCartoonData()
    {
        IsCartoon = true;
        CartoonQueue.Clear();
        if (CurrentData.id == 0)
        {
            Print.LogError("CurrentData.id == 0");
            return;
        }
        // If the state change is refused, the behaviours are skipped and the intro still ends.
        if (!PlayerManager.SetState(CurrentData.logical_relationship_id))
        {
            Print.Log("CurrentData is not play !!!!    CurrentData ID:" + CurrentData.id);
            GuideEnd();
            return;
        }
        // Each behaviour is queued with no wait, since PlayAction is itself the finish callback
        // and starts the next one at once.
        int[] behaviorValues = BehaviorUtil.GetBehaviorValues(CurrentData.behavior_proportion_genre, CurrentData.behavior_proportion, CurrentData.behavior_id);
        for (int i = 0; i < behaviorValues.Length; i++)
        {
            BehaviorInfo behaviorInfo = new BehaviorInfo();
            behaviorInfo.BehaviorId = behaviorValues[i];
            behaviorInfo.WaitTime = 0f;
            CartoonQueue.Enqueue(behaviorInfo);
        }
        PlayAction();
    }

    /// <summary>
    /// Takes the next behaviour and passes itself as the finish callback, so the queue drains one
    /// behaviour at a time until GuideEnd.
    /// </summary>
    private void PlayAction()
    {
        if (CartoonQueue.Count == 0)
        {
            GuideEnd();
            return;
        }
        CurrentInfo = CartoonQueue.Dequeue();
        Player player = PlayerDict.player;
        if (player == null)
        {
            return;
        }
        player.mCharacterBehavior.SetBehaviorData(CurrentInfo.BehaviorId, PlayAction);
    }

    /// <summary>
    /// Undoes what PlayEff and ParseCartoonData set: touch and AI are allowed again, the guard is
    /// cleared and the player's action state is reset.
    /// </summary>
    private void GuideEnd()
    {
        AndroidMessage androidMessage = new AndroidMessage();
        androidMessage.MsgId = MessageID.Cartoon_Finish;
        Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android<AndroidMessage>(androidMessage);
        CharacterConfig.CanAI = true;
        CharacterConfig.CanTouch = true;
        IsCartoon = false;
        SceneWindow.Instance().Open();
        PlayerManager.RestActionState();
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
