/*
 * Turns one behaviorData table row into a flat list of BehaviorClass entries, one per branch of
 * each step, as soon as the object is constructed. Each column is a delimited string that
 * StringUtils splits, with Tag0 between steps and Tag1 between branches. The motion ID column sets
 * the shape, and every other column is read at the same step and branch indexes through getters
 * that log and return 0 or empty when an index is missing. The static GetBehaviorValue(s) helpers
 * later choose expression or voice IDs from an entry's genre, weights and ID strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BehaviorUtil
{
    /// <summary>
    /// InitData, mDirection and mTotalTimeType treat a row id of 0 as no data.
    /// </summary>
    private behaviorData mData;

    /// <summary>
    /// Number of steps, equal to the motion ID column's outer length; it stays 0 when the row id is
    /// 0.
    /// </summary>
    private int _stepCount;

    private List<BehaviorClass> _behaviorList = new List<BehaviorClass>();

    /// <summary>
    /// Builds the list immediately, so mBehaviorList and StepCout are ready once the constructor
    /// returns.
    /// </summary>
    public BehaviorUtil(behaviorData _data)
    {
        this.mData = _data;

        InitData();

        Print.Log("BehaviorListCount:" + _behaviorList.Count + "   StepCout:" + StepCout, Color.green);
    }

    public List<BehaviorClass> mBehaviorList
    {
        get
        {
            return _behaviorList;
        }
    }

    public int StepCout
    {
        get { return _stepCount; }
    }
    private void InitData()
    {
        // Empties the list so a second call rebuilds it rather than appending.
        if (_behaviorList.Count > 0)
        {
            _behaviorList.Clear();
        }

        if (mData.id == 0)
        {
            return;
        }

        // Every column is parsed before the try, so an exception from parsing here propagates out
        // of the constructor instead of being logged.
        Vector3[] pointsList = this.mPoints();

        int[][] motionIds = mMotionIds();

        int[][] motionDurationTime = mMotionDurationTime();

        int[][] motionIntervalTime = mMotionIntervalTime();

        int[][] phizDurationTime = mMorphDurationTime();

        int[][] phizProportionGenre = mMorphProportionGenre();

        string[][] phizProportion = mMorphProportion();

        string[][] phizId = mMorphId();

        int[][] voiceProportionGenre = mVoiceProportionGenre();

        string[][] voiceProportion = mVoiceProportion();

        string[][] voiceId = mVoiceId();

        int[][] effectId = mEffectId();

        int[][] effectDelayTime = mEffectDelayTime();

        int[][] effectDurationTime = mEffectDurationTime();

        int[] StepTotalTimes = mTotalTimes();

        // For example, a motion column split into [[1,2],[3]] gives 2 steps and 3 entries, with
        // StepLength 2, 2 and 1.
        _stepCount = motionIds.Length;   //i  ==> 大步骤

        // An exception inside the loop stops the build and is logged; entries added before it stay
        // in the list.
        try
        {
            for (byte i = 0; i < motionIds.Length; i++)//步骤数
            {
                for (byte j = 0; j < motionIds[i].Length; j++)//每一步小分支
                {
                    BehaviorClass tempBehavior = new BehaviorClass();
                    tempBehavior.CurrentStep = i;
                    tempBehavior.CurrentIndex = j;
                    tempBehavior.StepLength = (byte)motionIds[i].Length;

                    // Same as i < pointsList.Length. Step i takes the i-th entry of mPoints'
                    // flattened list, so a coordinate row with both a start and a destination
                    // fills two step slots. Steps beyond the list keep Vector3.zero.
                    if ((pointsList.Length - i) >= 1)
                    {
                        tempBehavior.mPoint = pointsList[i];
                    }

                    // Missing cells in any column come back as 0 or empty and are only logged, so
                    // a shorter column yields defaults for its later branches.
                    tempBehavior.mMotionId = GetIntFromArray(motionIds, i, j);
                    tempBehavior.mMotionDurationTime = TimeUtils.GetSecondTime(GetIntFromArray(motionDurationTime, i, j));
                    tempBehavior.mMotionIntervalTime = TimeUtils.GetSecondTime(GetIntFromArray(motionIntervalTime, i, j));

                    tempBehavior.mMorphDurationTime = TimeUtils.GetSecondTime((GetIntFromArray(phizDurationTime, i, j)));
                    tempBehavior.mMorphProportionGenre = (BehaviorWeights)(GetIntFromArray(phizProportionGenre, i, j));
                    tempBehavior.mMorphProportion = GetStringFromArray(phizProportion, i, j);
                    tempBehavior.mMorphId = GetStringFromArray(phizId, i, j);

                    tempBehavior.mVoiceProportionGenre = (BehaviorWeights)(GetIntFromArray(voiceProportionGenre, i, j));
                    tempBehavior.mVoiceProportion = GetStringFromArray(voiceProportion, i, j);
                    tempBehavior.mVoiceId = GetStringFromArray(voiceId, i, j);

                    tempBehavior.mEffectId = GetIntFromArray(effectId, i, j);
                    tempBehavior.mEffectDelayTime = TimeUtils.GetSecondTime(GetIntFromArray(effectDelayTime, i, j));
                    tempBehavior.mEffectDurationTime = TimeUtils.GetSecondTime(GetIntFromArray(effectDurationTime, i, j));

                    // The audio ID belongs to the row, so every entry gets the same one.
                    tempBehavior.mAudioId = this.AudioId;

                    // The time limit is per step and is read from a one-level split, so all
                    // branches of a step share it.
                    tempBehavior.mStepTime = TimeUtils.GetSecondTime(GetIntFromArray(StepTotalTimes, i));

                    if (!_behaviorList.Contains(tempBehavior))
                    {
                        _behaviorList.Add(tempBehavior);
                    }
                }
            }

        }
        catch (Exception e)
        {
            Print.LogError("Data Error!!! mDataID:" + mData.id + "   Exception:" + e);
        }
    }

    private int GetIntFromArray(int[] array, int Index)
    {
        if (array != null)
        {
            // Same as Index < array.Length; with a length of 3, Index 3 logs and falls through to
            // return 0.
            if ((array.Length - Index) >= 1)
            {
                return array[Index];
            }
            else
            {
                Print.LogError("Array index out of range : " + array + "  Index:" + Index);
            }
        }
        else
        {
            Print.LogError("array is null !!!!");
        }

        return 0;
    }

    /// <summary>
    /// Checks the outer length and then the inner length. For [[1,2],[3]], (1,1) fails the inner
    /// check, logs and returns 0.
    /// </summary>
    private int GetIntFromArray(int[][] array, byte i, byte j)
    {
        if (array != null)
        {
            if ((array.Length - i) >= 1)
            {
                if ((array[i].Length - j) >= 1)
                {
                    return array[i][j];
                }
                else
                {
                    Print.LogError("Array index out of range :   i:" + i + "   j:" + j);
                }

            }
            else
            {
                Print.LogError("Array index out of range :   i:" + i);
            }
        }
        else
        {
            Print.LogError("array is null !!!!");
        }

        return 0;
    }

    /// <summary>
    /// Mirrors the int getter but returns string.Empty on a miss.
    /// </summary>
    private string GetStringFromArray(string[] array, byte Index)
    {
        if (array != null)
        {
            if ((array.Length - Index) >= 1)
            {
                return array[Index];
            }
            else
            {
                Print.LogError("Array index out of range : " + array + "  Index:" + Index);
            }
        }
        else
        {
            Print.LogError("array is null !!!!");
        }

        return string.Empty;
    }
    private string GetStringFromArray(string[][] array, byte i, byte j)
    {
        if (array != null)
        {
            if ((array.Length - i) >= 1)
            {
                if ((array[i].Length - j) >= 1)
                {
                    return array[i][j];
                }
                else
                {
                    Print.LogError("Array index out of range :   i:" + i + "   j:" + j);
                }

            }
            else
            {
                Print.LogError("Array index out of range :   i:" + i);
            }
        }
        else
        {
            Print.LogError("array is null !!!!");
        }

        return string.Empty;
    }


    //获取方向
    public CharacterDirection mDirection()
    {
        // A row with id 0 gives None instead of casting its orientation value.
        if (mData.id == 0)
        {
            return CharacterDirection.None;
        }

        return (CharacterDirection)mData.orientation_decide;
    }

    //获取坐标点
    public int[] mPointIds()
    {
        return StringUtils.SpliteInt(mData.coordinate_id, StringUtils.Tag1);
    }
    /// <summary>
    /// Builds a flat list from each referenced coordinate row, appending the start point and then
    /// the destination point, each only when its coordinate string is non-empty. Rows with id 0 add
    /// nothing.
    /// </summary>
    public Vector3[] mPoints()
    {
        List<Vector3> pointsList = new List<Vector3>();
        int[] pointsId = mPointIds();

        for (int i = 0; i < pointsId.Length; i++)
        {
            coordinateData data = ExcelData.Instance.GetcoordinateData(pointsId[i]);

            Vector3 tempStartPos = Vector3.zero;
            Vector3 tempEndPos = Vector3.zero;

            if (data.id != 0)
            {
                //起点
                if (!string.IsNullOrEmpty(data.starting_coords))
                {
                    tempStartPos = Vector3.zero;

                    // The first two numbers go to x and y, and the direction text is parsed into
                    // z, so z carries a direction rather than a height. float.Parse throws on text
                    // it cannot read.
                    float[] v3 = StringUtils.SpliteFloat(data.starting_coords, StringUtils.Tag1);
                    tempStartPos.x = v3[0];
                    tempStartPos.y = v3[1];

                    tempStartPos.z = float.Parse(data.starting_direction);

                    pointsList.Add(tempStartPos);
                }

                // 终点
                if (!string.IsNullOrEmpty(data.destination_coords))
                {
                    tempEndPos = Vector3.zero;

                    float[] v3 = StringUtils.SpliteFloat(data.destination_coords, StringUtils.Tag1);
                    tempEndPos.x = v3[0];
                    tempEndPos.y = v3[1];

                    tempEndPos.z = float.Parse(data.destination_direction);

                    pointsList.Add(tempEndPos);
                }
            }
        }

        return pointsList.ToArray();
    }

    //获取动作ID
    public int[][] mMotionIds()
    {
        // The shape of this column decides how many steps and branches InitData creates.
        return StringUtils.SpliteInt(mData.motion_id, StringUtils.Tag0, StringUtils.Tag1);
    }

    //获取动作持续时间
    public int[][] mMotionDurationTime()
    {
        return StringUtils.SpliteInt(mData.motion_duration_time, StringUtils.Tag0, StringUtils.Tag1);
    }

    //获取动作间隔时间
    public int[][] mMotionIntervalTime()
    {
        return StringUtils.SpliteInt(mData.motion_interval_time, StringUtils.Tag0, StringUtils.Tag1);
    }

    //获取表情动作的持续时间
    public int[][] mMorphDurationTime()
    {
        return StringUtils.SpliteInt(mData.phiz_duration_time, StringUtils.Tag0, StringUtils.Tag1);
    }

    //表情动作ID 权重分配方式 
    public int[][] mMorphProportionGenre()
    {
        return StringUtils.SpliteInt(mData.phiz_proportion_genre, StringUtils.Tag0, StringUtils.Tag1);
    }
    //表情动作ID 权重
    public string[][] mMorphProportion()
    {
        return StringUtils.SpliteString(mData.phiz_proportion, StringUtils.Tag0, StringUtils.Tag1);
    }

    //表情动作ID
    public string[][] mMorphId()
    {
        return StringUtils.SpliteString(mData.phiz_id, StringUtils.Tag0, StringUtils.Tag1);
    }


    //语音ID 权重分配方式
    public int[][] mVoiceProportionGenre()
    {
        return StringUtils.SpliteInt(mData.voice_proportion_genre, StringUtils.Tag0, StringUtils.Tag1);
    }

    //语音ID 权重 
    public string[][] mVoiceProportion()
    {
        return StringUtils.SpliteString(mData.voice_proportion, StringUtils.Tag0, StringUtils.Tag1);
    }

    //语音ID  
    public string[][] mVoiceId()
    {
        return StringUtils.SpliteString(mData.voice_id, StringUtils.Tag0, StringUtils.Tag1);
    }

    //动作的特效ID
    public int[][] mEffectId()
    {
        return StringUtils.SpliteInt(mData.special_effects_id, StringUtils.Tag0, StringUtils.Tag1);
    }

    public int[][] mEffectDelayTime()
    {
        return StringUtils.SpliteInt(mData.special_effects_delay_time, StringUtils.Tag0, StringUtils.Tag1);
    }

    public int[][] mEffectDurationTime()
    {
        return StringUtils.SpliteInt(mData.special_effects_duration_time, StringUtils.Tag0, StringUtils.Tag1);
    }


    //音效ID
    public int AudioId
    {
        get { return this.mData.audio_id; }
    }

    public TotalTimeType mTotalTimeType()
    {
        // Applies the same id 0 rule as mDirection.
        if (mData.id == 0)
        {
            return TotalTimeType.None;
        }
        else
        {
            return (TotalTimeType)mData.total_time_genre;
        }
    }

    //每一小组总的持续时间
    public int[] mTotalTimes()
    {
        // Split with Tag0 only, giving one value per step.
        return StringUtils.SpliteInt(mData.total_time, StringUtils.Tag0);
    }

    /// <summary>
    /// 给动作分配一个id 
    /// </summary>
    /// <param name="_proportionGenre">权重计算方式</param>
    /// <param name="_proportion">权重分配</param>
    /// <param name="_ids">动作id</param>
    /// <returns></returns>
    public static int[] GetBehaviorValues(int _proportionGenre, string _proportion, string _ids)
    {
        // Casts the raw table genre; a value that matches no case yields an empty array below.
        BehaviorWeights weights = (BehaviorWeights)_proportionGenre;

        return GetBehaviorValues(weights, _proportion, _ids);

    }

    /// <summary>
    /// 给动作分配一个id 
    /// </summary>
    /// <param name="_behaviorWeight">权重计算方式</param>
    /// <param name="_proportion">权重分配</param>
    /// <param name="_ids">动作id</param>
    /// <returns></returns>
    public static int[] GetBehaviorValues(BehaviorWeights _behaviorWeight, string _proportion, string _ids)
    {
        List<int> valuesList = new List<int>();

        // None and any unmatched value return an empty array, Random returns one weighted pick,
        // and Queue returns every listed ID.
        switch (_behaviorWeight)
        {
            case BehaviorWeights.None:
                break;
            case BehaviorWeights.Random:
                //随机计算权重
                int id = GetIdByWightUtils.GetIdByWight(_proportion, _ids);
                valuesList.Add(id);

                break;
            case BehaviorWeights.Queue:
                //队列执行
                int[] ids = StringUtils.SpliteInt(_ids, StringUtils.Tag1);
                for (int i = 0; i < ids.Length; i++)
                {
                    valuesList.Add(ids[i]);
                }
                break;
        }

        return valuesList.ToArray();
    }

    /// <summary>
    ///  给动作分配单个id 
    /// </summary>
    /// <param name="_proportionGenre">权重计算方式</param>
    /// <param name="_proportion">权重分配</param>
    /// <param name="_ids">动作id</param>
    /// <returns></returns>
    public static int GetBehaviorValue(int _proportionGenre, string _proportion, string _ids)
    {
        BehaviorWeights weights = (BehaviorWeights)_proportionGenre;

        return GetBehaviorValue(weights, _proportion, _ids);

    }

    /// <summary>
    /// Single-value form: None or an unmatched genre gives 0, Random gives one weighted pick, and
    /// Queue parses the whole _ids text as one integer.
    /// </summary>
    public static int GetBehaviorValue(BehaviorWeights _behaviorWeight, string _proportion, string _ids)
    {
        int id = 0;

        switch (_behaviorWeight)
        {
            case BehaviorWeights.None:
                break;
            case BehaviorWeights.Random:
                //随机计算权重
                id = GetIdByWightUtils.GetIdByWight(_proportion, _ids);
                break;
            case BehaviorWeights.Queue:
                //队列执行
                try
                {
                    // Text that is not a single integer, such as several IDs joined by a
                    // separator, fails to parse, logs and yields 0.
                    id = int.Parse(_ids);
                }
                catch (Exception e)
                {
                    id = 0;

                    Print.LogError("int.Parse Error:" + _ids + "  e:" + e);
                }
                break;
        }

        return id;
    }

    /// <summary>
    /// Splits each argument on Tag0 and applies the weighting to the _index-th group. _index must
    /// be within all three splits, or the array access throws.
    /// </summary>
    public static int[] GetBehaviorValues(string _proportionGenres, string _proportions, string _ids, int _index)
    {
        int[] genres = StringUtils.SpliteInt(_proportionGenres, StringUtils.Tag0);
        string[] proptions = StringUtils.SpliteString(_proportions, StringUtils.Tag0);
        string[] ids = StringUtils.SpliteString(_ids, StringUtils.Tag0);

        return GetBehaviorValues(genres[_index], proptions[_index], ids[_index]);
    }


}
