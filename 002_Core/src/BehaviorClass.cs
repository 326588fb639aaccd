/*
 * Holds one branch of one step of a scripted behavior: the position, motion, expression and voice
 * selection data, effect, audio and time limit that BehaviorUtil.InitData fills in from a table
 * row. The constructor first sets every field to an empty default.
 */
using UnityEngine;

public class BehaviorInfo
{
    //参数
    public int BehaviorId;
    public float WaitTime;

}

public class BehaviorClass
{
    //当前执行的步骤
    public byte CurrentStep;
    //当前在某一组的时候，用于计算下一组是哪一组。随机取值范围
    public byte CurrentIndex;
    //一共有几小组
    public byte StepLength;

    //点
    public Vector3 mPoint;

    //动作
    public int mMotionId;
    public float mMotionDurationTime;
    public float mMotionIntervalTime;

    //表情
    public float mMorphDurationTime;
    /// <summary>
    /// The genre, weight string and ID string together are the inputs that
    /// BehaviorUtil.GetBehaviorValue(s) takes to pick an ID.
    /// </summary>
    public BehaviorWeights mMorphProportionGenre;
    public string mMorphProportion;
    public string mMorphId;

    //语音
    public BehaviorWeights mVoiceProportionGenre;
    public string mVoiceProportion;
    public string mVoiceId;

    //特效
    public int mEffectId;
    public float mEffectDelayTime;
    public float mEffectDurationTime;

    //音效
    public int mAudioId;

    //每一小组是否有时间限制
    public float mStepTime;


    public BehaviorClass()
    {
        Reset();
    }

    private void Reset()
    {
        // 255, the byte maximum, marks an instance not yet assigned to a step; InitData numbers
        // steps from 0.
        CurrentStep = 255;

        mPoint = Vector3.zero;

        mMotionId = 0;
        mMotionDurationTime = 0;
        mMotionIntervalTime = 0;

        mMorphDurationTime = 0;
        mMorphProportionGenre = BehaviorWeights.None;
        mMorphProportion = string.Empty;
        mMorphId = string.Empty;

        mVoiceProportionGenre = BehaviorWeights.None;
        mVoiceProportion = string.Empty;
        mVoiceId = string.Empty;

        mEffectId = 0;
        mEffectDelayTime = 0;
        mEffectDurationTime = 0f;

        mAudioId = 0;

        mStepTime = 0;

    }
}
