/*
 * Plays a character behaviour sequence in response to the platform's volume up and down messages,
 * but only in normal accompany mode and only after the previous sequence has ended. Repeated
 * presses of the same key count up against the row's limit; passing it starts a refresh timer.
 * While that timer runs, a press plays the row's extreme behaviour at most once per cooldown.
 * Queued behaviours play one by one with PlayAction as the callback, and an empty queue marks the
 * sequence ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VolumePlusOrMinus : BaseManager<VolumePlusOrMinus>, IManager
{
	/// <summary>
	/// 现在执行的信息
	/// </summary>
	private BehaviorInfo CurrentInfo;
	private int lastDataId;
	private int CurrentIndex;
	/// <summary>
	/// 播放队列
	/// </summary>
	private Queue<BehaviorInfo> BehaviorQueue = new Queue<BehaviorInfo>();
	private SecondUpdateTimer RefreshTimer;
	private SecondUpdateTimer RefreshCDTimer;
	/// <summary>
	/// 动作结束
	/// </summary>
	private bool IsEnd = true;
	/// <summary>
	/// 设置次数刷新时间
	/// </summary>
	/// <param name="_time"></param>
	private void SetRefreshTime(float _time)
	{
		if (RefreshTimer != null)
		{
			return;
		}
		RefreshTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time,RefreshTimer) as SecondUpdateTimer;
		RefreshTimer.End = TimeEnd;
	}

	/// <summary>
	/// When the refresh timer ends, the press count starts over and normal tiered behaviours
	/// return.
	/// </summary>
	private void TimeEnd(CountDownTimer _cdTimer)
	{
		RefreshTimer = null;
		CurrentIndex = 0;
	}

	private void SetRefreshCDTime(float _time)
	{
		if (RefreshCDTimer != null)
		{
			return;
		}
		RefreshCDTimer = TimeFactory.Generate(RecordType.SecondUpdateTimer, _time, RefreshCDTimer) as SecondUpdateTimer;
		RefreshCDTimer.End = CDTimeEnd;
	}

	private void CDTimeEnd(CountDownTimer _cdTimer)
	{
		RefreshCDTimer = null;
	}

	public void Init()
	{
		MessageFactory.RegisterMessageCallback(MessageID.VolumePlus, VolumePlus);
		MessageFactory.RegisterMessageCallback(MessageID.VolumeMinus, VolumMinus);
	}

	private void SetDataId(volumeData data)
	{
		// Every accepted press counts toward the manual-volume daily achievement, even when
		// ParseBehaviorData then plays nothing.
		BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Manual_Volume, 1);
		// A different row (the other key) restarts the count, while the same row increments it.
		// E.g. with hierarchy_extreme_value 3, the fifth press in a row takes it to 4, resets it
		// to 0 and starts the refresh timer.
		if (lastDataId != data.id)
		{
			CurrentIndex = 0;
			lastDataId = data.id;
		}
		else
		{
			CurrentIndex++;
			if (CurrentIndex > data.hierarchy_extreme_value)
			{
				CurrentIndex = 0;
				SetRefreshTime(TimeUtils.GetSecondTime(data.extreme_behavior_time));
			}
		}

		
	}

	public void VolumePlus(AndroidMessage msg)
	{
		//伴随态声音不产生行为
		if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
			return;

		//当前动作未执行完成不响应动作
		if (!IsEnd)
			return;

		volumeData data = ExcelData.Instance.GetvolumeData(1);

		SetDataId(data);
		
		ParseBehaviorData(data);
	}
	public void VolumMinus(AndroidMessage msg)
	{
		//伴随态声音不产生行为
		if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
			return;

		//当前动作未执行完成不响应动作
		if (!IsEnd)
			return;
		
		volumeData data = ExcelData.Instance.GetvolumeData(2);
		SetDataId(data);

		ParseBehaviorData(data);
	}

	private void ParseBehaviorData(volumeData data)
	{
		BehaviorQueue.Clear();

		//数据为空
		if (data.id == 0)
		{
			Print.LogError("CurrentData.id == 0");
			return;
		}

		//随机概率 没有随机到播放该类型
		bool isPlay = PlayerManager.SetState(data.logical_relationship_id);
		if (!isPlay)
		{
			Print.Log("BehaviorData is not play !!!!    BehaviorData ID:" + data.id);
			return;
		}

		int index = 0;
		if (data.event_hierarchy == (int)EventHierarchy.Progressive)
		{
			int[] _bp = StringUtils.SpliteInt(data.behavior_proportion_genre, StringUtils.Tag0);
			// The tier wraps over the number of genre entries; e.g. 3 entries and a count of 4
			// give tier 1.
			if (CurrentIndex > 0)
			{
				index = CurrentIndex % _bp.Length;
			}
			Print.LogError("index: ========================   " + index);
		}

		// While the refresh timer runs, normal behaviours are off. The extreme behaviour plays
		// only when no cooldown is running; otherwise the queue stays empty and the press ends at
		// once.
		if (RefreshTimer != null)
		{
			if (RefreshCDTimer == null)
			{
				BehaviorInfo info = new BehaviorInfo();
				info.BehaviorId = data.extreme_behavior_id;
				info.WaitTime = 0f;
				BehaviorQueue.Enqueue(info);
				SetRefreshCDTime(TimeUtils.GetSecondTime(data.extreme_behavior_cd));
			}
		}
		else
		{
			int[] values = BehaviorUtil.GetBehaviorValues(data.behavior_proportion_genre, data.behavior_proportion, data.behavior_id, index);
			for (int i = 0; i < values.Length; i++)
			{
				BehaviorInfo info = new BehaviorInfo();
				info.BehaviorId = values[i];
				info.WaitTime = 0f;
				BehaviorQueue.Enqueue(info);
			}
		}
		IsEnd = false;
		PlayAction();
	}

	private void PlayAction()
	{
		//播放完毕 设置结束状态 重置状态 
		if (BehaviorQueue.Count == 0)
		{
			IsEnd = true;
			PlayerManager.RestActionState();
			return;
		}
		CurrentInfo = BehaviorQueue.Dequeue();
		var player = PlayerDict.player;
		if (null == player)
			return;
		player.mCharacterBehavior.SetBehaviorData(CurrentInfo.BehaviorId, PlayAction);
	}

	/// <summary>
	/// Only marks the sequence as ended so that presses are accepted again.
	/// </summary>
	public void Reset()
	{
		IsEnd = true;
	}

	#region IManager implementation

	void IManager.Clear()
	{
		Clear();
	}

	#endregion
}
