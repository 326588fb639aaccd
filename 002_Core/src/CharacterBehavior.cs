/*
 * Plays a configured behaviour on the local Player as a queue of atomic actions that run one at a
 * time. SetBehaviorData loads the row from ExcelData, BehaviorUtil expands it into actions, and
 * DoNext starts the first. An action may first walk the player to a point, after which
 * MoveArrivedCallBack faces the player, plays motion, morph, voice and effect, and starts a
 * per-action timer whose end starts the next action. The first action of each new step also starts
 * a step timer. Depending on the total-time mode, either the last action timer or the step timer
 * calls Finish, which fires the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.SceneManagement;

public class CharacterBehavior
{
    /// <summary>
    /// Highest step index started in the current behaviour; -1 means none, so the first action of
    /// step 0 counts as a new step.
    /// </summary>
    private int mStep = -1;
    private BaseCharacter baseCharacter;
    private behaviorData mBehaviorData;               //总行为
    private BehaviorUtil mBehaviorUtil;               //工具帮助类
    private BehaviorClass mBehaviorClass;             //原子行为
    private Queue<BehaviorClass> mBehaviorQueue = new Queue<BehaviorClass>();         //队列
    private SecondUpdateTimer mBehaviorClassTimer;    //原子行为时间
    private SecondUpdateTimer mStepTimer;             //一个阶段节点的所有原子行为时间

    /// <summary>
    /// 完成回掉
    /// </summary>
    private UnityAction mFinishCallBack;
    public CharacterBehavior(BaseCharacter _baseCharacter)
    {
        baseCharacter = _baseCharacter;
    }

    protected BaseCharacter mCharacter
    {
        get { return baseCharacter; }
    }
    //设置行为组件
    public void SetBehaviorData(int _dataId, UnityAction _callback)
    {
        Print.Log("=================Start Behavior ===================ID:" + _dataId, Color.red);
        // The callback is stored before the id check, so an id of 0 or below still reports
        // completion at once through Finish.
        mFinishCallBack = _callback;
        if (_dataId <= 0)
        {
            Print.Log("BehaviorDataID :" + _dataId + "        No Has Data!!!", Color.red);
            Finish();
            return;
        }
        SetBehaviorData(_dataId);
    }
    /// <summary>
    /// Any earlier run is reset first, so its timers and move callback no longer reach this object;
    /// an empty action list finishes immediately instead of waiting.
    /// </summary>
    public void SetBehaviorData(int _id)
    {
        ResetData();

        mBehaviorData = ExcelData.Instance.GetbehaviorData(_id);

        mBehaviorUtil = new BehaviorUtil(mBehaviorData);

        mBehaviorQueue.Clear();
        if (mBehaviorUtil.mBehaviorList.Count > 0)
        {
            foreach (BehaviorClass _action in mBehaviorUtil.mBehaviorList)
            {
                mBehaviorQueue.Enqueue(_action);
            }
            DoNext();
        }
        else
        {
            Print.Log("BehaviorDataID :" + _id + "      No Has Data!!!", Color.red);
            Finish();
        }
    }
    //======================================================================
    //执行原子行为
    //======================================================================
    bool isNext = false;
    /// <summary>
    /// Set again for every action: true only for the first action (index 0) of a new step in
    /// TotalTime mode, meaning the step timer rather than the last action timer decides when the
    /// behaviour finishes.
    /// </summary>
    bool isStepTimeFinish = false; //该步骤完成

    TotalTimeType timeType;
    float mStepTime = 0;
    /// <summary>
    /// For a character that is not a Player, the method returns without starting the action or any
    /// timer.
    /// </summary>
    void DoAction(BehaviorClass _action)
    {
        Player mPlayer = mCharacter as Player;
        if (mPlayer == null) return;
        
        isNext = SetStep(_action.CurrentStep);
        timeType = mBehaviorUtil.mTotalTimeType();

        mStepTime = _action.mStepTime;
        if (isNext && _action.CurrentIndex == 0 && timeType == TotalTimeType.TotalTime)
        {
            isStepTimeFinish = true;
        }
        else
        {
            isStepTimeFinish = false;
        }
        // A zero point means no target and the action starts in place; otherwise x and y are the
        // move target, and MoveArrivedCallBack runs on arrival, or at once if the player is
        // already there.
        if (_action.mPoint != Vector3.zero)
        {
            if (!mPlayer.IsArrived(_action.mPoint.x, _action.mPoint.y))
            {
                mPlayer.mMoveArrived = MoveArrivedCallBack;
                mPlayer.Move(_action.mPoint.x, _action.mPoint.y);
            }
            else
            {
                MoveArrivedCallBack();
            }

        }
        else
        {
            MoveArrivedCallBack();
        }
    }
    /// <summary>
    /// Starts an action only when none is running; the action-timer end clears mBehaviorClass first
    /// so that this call can dequeue.
    /// </summary>
    void DoNext()
    {
        if (mBehaviorClass == null && mBehaviorQueue.Count > 0)
        {
            mBehaviorClass = mBehaviorQueue.Dequeue();
            DoAction(mBehaviorClass);
        }
    }
    void MoveArrivedCallBack()
    {
        Player mPlayer = mCharacter as Player;
        if (mPlayer == null) return;

        float classTime = 0;
        //点位
        if (mBehaviorClass.mPoint != Vector3.zero)
        {
            mPlayer.transform.eulerAngles = new Vector3(0, mBehaviorClass.mPoint.z, 0);
        }

        // The enum value is compared as its integer against the configured orientation id.
        if (mBehaviorData.orientation_decide == CharacterDirection.LookAtCamera.GetHashCode())
        {
            GameSceneController.Instance().cameraFollow.AutoLook = true;
        }

        int _voiceId = BehaviorUtil.GetBehaviorValue(mBehaviorClass.mVoiceProportionGenre,
            mBehaviorClass.mVoiceProportion, mBehaviorClass.mVoiceId);
        // Picks the action's duration by the behaviour's total-time mode; for example, in
        // ActionTime a 2.5 s animation with a 0.5 s interval gives a 3 s action timer.
        switch (timeType)
        {
            case TotalTimeType.ActionTime:
                float animationLength = mPlayer.GetLength(mBehaviorClass.mMotionId);
                classTime = animationLength + mBehaviorClass.mMotionIntervalTime;
                break;
            case TotalTimeType.MorphTime:
                classTime = mBehaviorClass.mMorphDurationTime;
                break;
            case TotalTimeType.VoiceTime:
                classTime = AudioManager.Instance().GetAudioLength(_voiceId);
                break;
            case TotalTimeType.TotalTime:
                classTime = mBehaviorClass.mStepTime;
                break;
        }
        // A zero duration is only logged, and the timer is still started with 0.
        if (classTime == 0)
        {
            Print.LogError("原子行为时间为 0 !!!  mBehaviorClass:" + JsonUtils.SerializeObject(mBehaviorClass));
        }

        //播放行为
        PlayAction(mPlayer);
        //播放表情
        PlayMorph(mPlayer);
        //播放Voice
        PlayVoice(mPlayer, _voiceId);
        //播放特效
        PlayEffect(mPlayer);


        SetBehaviorClassTime(classTime);
        // Only the first action of a new step starts the step timer, using that action's
        // mStepTime.
        if (isNext)
        {
            SetStepTime(mStepTime);
        }
    }

    void PlayAction(Player player)
    {
        if (mBehaviorClass.mMotionId > 0)
        {
            player.avatar.Play(mBehaviorClass.mMotionId);
        }
    }
    void PlayMorph(Player player)
    {
        player.MorSystem.PlayMorph(mBehaviorClass.mMorphId, mBehaviorClass.mMorphDurationTime);
    }
    void PlayVoice(Player player, int _voiceId)
    {
        // Voice id 0 means no voice, and a looked-up row with id 0 is treated as absent.
        if (player == null || _voiceId == 0) return;
        voice_dialogueData _data = ExcelData.Instance.Getvoice_dialogueData(_voiceId);
        if (_data.id == 0)
        {
            return;
        }

        if (!string.IsNullOrEmpty(_data.voice_name))
        {
            AudioManager.Instance().Play(_data.voice_name);
        }

        // Weighted pick among the row's describe ids; a result of 0 or below shows no bubble.
        int describeId = GetIdByWightUtils.GetIdByWight(_data.percent, _data.describe_id);

        if (describeId <= 0)
        {
            return;
        }

        MessageInfo info = new MessageInfo();
        info.Type = PushMessageType.Player;
        info.Content = ExcelData.Instance.Getpopup_describeData(describeId).describe_details;

        // bubble_duration is scaled by 0.001, so a value of 3000 is passed as 3.
        SingletonPanel<PromptPopPanel>.Instance().Show(info, _data.bubble_duration * 0.001f);
    }
    void PlayEffect(Player player)
    {
        if (mBehaviorClass.mEffectId < 1) return;

        effect_resourceData _data = ExcelData.Instance.Geteffect_resourceData(mBehaviorClass.mEffectId);

        if(_data.id != 0)
        {
            // Bind names containing Top or BottomRight put the effect under the main panel's
            // effect parent; all other effects attach to the avatar's transform.
            if (_data.bind_name.Contains("Top") || _data.bind_name.Contains("BottomRight"))
            {
                EffectFactory.Create(_data.name, SingletonPanel<MainPanel>.Instance().EffParent, _data.bind_name, mBehaviorClass.mEffectDurationTime, mBehaviorClass.mEffectDelayTime);
            }
            else
            {
                EffectFactory.Create(_data.name, player.avatar.gameObject.transform, _data.bind_name, mBehaviorClass.mEffectDurationTime, mBehaviorClass.mEffectDelayTime);
            }
        }
      
    }
    //===================================================
    /// <summary>
    /// 原子行为时间
    /// </summary>
    /// <param name="_time"></param>
    void SetBehaviorClassTime(float _time)
    {
        // Ignored while an action timer is already running, so one action never owns two timers.
        if (mBehaviorClassTimer != null) return;

        Print.Log("CurrentStep: " + (mBehaviorClass.CurrentStep + 1) + "  CurrentIndex: " + (mBehaviorClass.CurrentIndex + 1) + "  StepLength: " + mBehaviorClass.StepLength + "  time: " + _time, Color.green);

        mBehaviorClassTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, mBehaviorClassTimer) as SecondUpdateTimer;
        mBehaviorClassTimer.End = mBehaviorClassTimeEnd;
    }

    void mBehaviorClassTimeEnd(CountDownTimer _cdTimer)
    {
        // Both fields are cleared before DoNext so the next action can be dequeued. With the queue
        // empty, Finish is called here unless the step timer was chosen to finish the behaviour.
        mBehaviorClassTimer = null;
        mBehaviorClass = null;
        if (!IsFinish())
        {
            DoNext();
        }
        else if (!isStepTimeFinish)
        {
            Finish();
        }
    }
    //===================================================
    /// <summary>
    /// 一个阶段节点的所有原子行为时间
    /// </summary>
    /// <param name="_time"></param>
    void SetStepTime(float _time)
    {
        // Ignored while a step timer is running, so a new step reached before the old timer ends
        // does not start its own step timer.
        if (mStepTimer != null) return;
        mStepTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, mStepTimer) as SecondUpdateTimer;
        mStepTimer.End = StepTimeEnd;
    }
    void StepTimeEnd(CountDownTimer _cdTimer)
    {
        mStepTimer = null;

        Print.Log("原子节点  " + (mStep + 1) + "  阶段完成,时间：" + mStepTime);

        // Finishes only when the most recently started action opened a step in TotalTime mode;
        // otherwise the action timer finishes the behaviour.
        if (isStepTimeFinish)
        {
            Finish();
        }
    }
    //===================================================
    /// <summary>
    /// 行为完成
    /// </summary>
    void Finish()
    {
        Print.Log("原子行为播放完成  ID： " + mBehaviorData.id);
        Print.Log("=================End Behavior ===================", Color.red);
        if (mFinishCallBack != null)
        {
            mFinishCallBack();
        }
    }
    /// <summary>
    /// True as soon as the last action is dequeued, even though that action may still be playing.
    /// </summary>
    public bool IsFinish()
    {
        if (mBehaviorQueue.Count == 0)
        {
            return true;
        }
        return false;
    }

    public void Pause()
    {
    }

    /// <summary>
    /// Example: with mStep at -1, step 0 returns true and stores 0, a second step 0 returns false,
    /// and step 1 returns true.
    /// </summary>
    bool SetStep(int _step)
    {
        if (_step > mStep)
        {
            mStep = _step;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Old timers are unhooked and dropped rather than reused, so a late End from a previous
    /// behaviour finds no handler here.
    /// </summary>
    void ResetData()
    {
        mStep = -1;

        if (mStepTimer != null)
        {
            mStepTimer.End = null;
            mStepTimer = null;
        }
        if (mBehaviorClassTimer != null)
        {
            mBehaviorClassTimer.End = null;
            mBehaviorClassTimer = null;
        }
        mBehaviorClass = null;

        Player mPlayer = mCharacter as Player;
        if (mPlayer == null) return;
        mPlayer.mMoveArrived = null;
        
    }
}
