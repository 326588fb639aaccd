/*
 * Runs the voice-dialogue flow. VoiceAssistantStart checks the network and microphone permission,
 * then picks a voice_unfold row; the platform's TalkResult message comes back into
 * VoiceAssistantEnd, which maps status, domain and intent to another row. ParseVoiceData turns the
 * current row into a queue of behaviour ids, and PlayAction plays them one at a time as each
 * behaviour's callback. SetLastResult counts repeats of the same result to step through
 * progressive tiers, and a 30-second timer clears that count. Init must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Timers;

public class VoiceAssistantManager : BaseManager<VoiceAssistantManager>, IManager
{
	/// <summary>
	/// 语音识别无果后弹出提示次数计数
	/// </summary>
	private int UnunderstandCount = 0;
	/// <summary>
	/// 语音识别无果后弹出提示最大次数
	/// </summary>
	private int MaxCount = 3;
	/// <summary>
	/// 是否需要播放提示，鼓励用户选择语音对话
	/// true:需要播放
	/// </summary>
	private bool NeedTips = true;
	/// <summary>
	/// 现在执行的信息
	/// </summary>
	private BehaviorInfo CurrentInfo;
	/// <summary>
	/// 语音数据
	/// </summary>
	private voice_unfoldData CurrentVoiceData = new voice_unfoldData();
	/// <summary>
	/// true:对话开始时播放语音 false :对话后播放语音
	/// </summary>
	private bool StartVoice = false;

	/// <summary>
	/// 播放队列
	/// </summary>
	private Queue<BehaviorInfo> VoiceQueue = new Queue<BehaviorInfo>();

	/// <summary>
	/// End means idle. ParseVoiceData sets Start once a row actually plays, and only PlayAction or
	/// ResetState set End again.
	/// </summary>
	public VoiceState m_state = VoiceState.End;
	private VoiceResult m_lastResult = VoiceResult.Count;
	/// <summary>
	/// The progressive tier index, kept within 0..4 by SetLastResult and zeroed by the timer.
	/// </summary>
	private int m_repeatTime = 0;
	/// <summary>
	/// A one-shot timer (AutoReset is set false in Init); its Elapsed event is raised on a
	/// thread-pool thread, not on Unity's main thread.
	/// </summary>
	private System.Timers.Timer m_timer = new System.Timers.Timer(30000);

	string resultValue = string.Empty;

	/// <summary>
	/// Counts consecutive Ununderstand results, and any other result resets the count. At MaxCount
	/// (3) the tip is shown once, and NeedTips stays off afterwards.
	/// </summary>
	private void CheckTip(VoiceResult result)
	{
		if (NeedTips)
		{
			if (result == VoiceResult.Ununderstand)
			{
				UnunderstandCount++;
			}
			else
			{
				UnunderstandCount = 0;
			}

			if (UnunderstandCount >= MaxCount)
			{
				NeedTips = false;
				SingletonPanel<MainPanel>.Instance().SetVoiceTips();
			}
		}
	}


	public void Test(VoiceResult _result,bool _start)
	{
		StartVoice = _start;

		ParseVoiceData();
		SetLastResult(_result);
	}

	/// <summary>
	/// Only clears the repeat counter, which drops progressive rows back to their first tier.
	/// </summary>
	public void TimerCallback(object source, ElapsedEventArgs e)
	{
		m_repeatTime = 0;
		Print.Log("VoiceAssistant:timer");
	}

	private void TimerStart()
	{
		m_timer.Enabled = true;
		m_timer.Start();
	}
	private void TimerStop()
	{
		m_timer.Enabled = false;
		m_timer.Stop();
	}

	public void Init()
	{
		m_timer.Elapsed += new ElapsedEventHandler(TimerCallback);
		m_timer.AutoReset = false;
		m_timer.Enabled = false;

		MessageFactory.RegisterMessageCallback(MessageID.TalkResult, VoiceAssistantEnd);
	}

	bool IsNetwork()
	{
		return Unity3dHelper.isNotNetworkStatus() == false;
	}
	int recordAudioPermissionState()
	{
		return Unity3dHelper.recordAudioPermissionState();
	}
	/// <summary>
	/// 唤醒语音对话
	/// </summary>
	public void VoiceAssistantStart()
	{
		Print.Log("VoiceAssistantStart _ m_state:" + m_state.ToString());

		//正在对话
		if (m_state != VoiceState.End)
		{
			Print.Log("VoiceAssistant-Start-error-语音对话进行中");
			return;
		}

		var player = PlayerDict.player;
		if (player != null && player.IsMoving)
			player.Stand();

		// Each branch looks up an 'all' row keyed by a result name and plays it. Only the granted
		// branch sets StartVoice, which opens the microphone in ParseVoiceData and keeps the
		// dialogue open after the row's behaviours finish.
		if (IsNetwork() == false)
		{
			CurrentVoiceData = GetData("all", "none", "NetworkError", "none");
			StartVoice = false;
			ParseVoiceData();
			SetLastResult(VoiceResult.NetworkError);
		}
		else
		{
			RecordState recordState = (RecordState)recordAudioPermissionState();
			if (recordState == RecordState.STATE_PERMISSION_GRANTED)
			{
				CurrentVoiceData = GetData("all", "none", "start", "none");
				StartVoice = true;
				ParseVoiceData();
				SetLastResult(VoiceResult.Start);
			}
			else
			{
				if (recordState == RecordState.STATE_NO_PERMISSION_M)
				{
					// In this permission state the platform is asked to open its permission
					// request, while the no-permission row still plays.
					Unity3dHelper.openRecordAudioPermission();
				}
				CurrentVoiceData = GetData("all", "none", "NoRecordingPermission", "none");
				StartVoice = false;
				ParseVoiceData();
				SetLastResult(VoiceResult.NoRecordingPermission);
			}
		}
	}

	/// <summary>
	/// 解析语音对话动作
	/// </summary>
	private void ParseVoiceData()
	{
		// The queue is cleared first so that an empty row or a failed probability roll leaves
		// nothing queued from the previous round. In those two cases a reply round still ends the
		// dialogue; otherwise m_state is left unchanged.
		VoiceQueue.Clear();

		//语音数据为空
		if (CurrentVoiceData.id == 0)
		{
			Print.LogError("CurrentVoiceData.id == 0");
			if (m_state == VoiceState.Start)
				PlayAction();
			return;
		}

		//随机语音播放概率 没有随机到播放该类型
		bool isPlay = PlayerManager.SetState(CurrentVoiceData.logical_relationship_id);
		if (!isPlay)
		{
			Print.Log("CurrentVoiceData is not play !!!!    ID:" + CurrentVoiceData.id);
			if (m_state == VoiceState.Start)
				ResetState();
			return;
		}

		if (StartVoice)
		{
			AndroidVoiceAssistantStart();
			SingletonPanel<MainPanel>.Instance().SetVoiceView(false);
			
		}
		else
		{
			SingletonPanel<MainPanel>.Instance().SetVoiceButton(false);
		}
		// From here on the dialogue counts as running, and VoiceAssistantStart refuses new wakes
		// until PlayAction or ResetState ends it.
		m_state = VoiceState.Start;
		int index = 0;
		// ParseVoiceData runs before SetLastResult, so the tier reflects the count before this
		// result. E.g. on a third Ununderstand in a row the count is 1 from the second one, so
		// tier 1 plays and the count then becomes 2.
		if (CurrentVoiceData.event_hierarchy == (int)EventHierarchy.Progressive)
		{
			index = m_repeatTime;
			Print.LogError("index: ========================   " + index);
		}
		int[] values = BehaviorUtil.GetBehaviorValues(CurrentVoiceData.behavior_proportion_genre, CurrentVoiceData.behavior_proportion, CurrentVoiceData.behavior_id, index);
		for (int i = 0; i < values.Length; i++)
		{
			BehaviorInfo info = new BehaviorInfo();
			info.BehaviorId = values[i];
			info.WaitTime = 0f;
			VoiceQueue.Enqueue(info);
		}

		PlayAction();
	}

	/// <summary>
	/// 播放语音动作
	/// </summary>
	private void PlayAction()
	{
		// Runs first from ParseVoiceData and afterwards as the completion callback handed to each
		// behaviour. Once the dialogue has ended, it only restores the voice UI and resets the
		// player's action state.
		if (m_state == VoiceState.End)
		{
			SingletonPanel<MainPanel>.Instance().SetVoiceView(true);
			SingletonPanel<MainPanel>.Instance().SetVoiceButton(true);
			PlayerManager.RestActionState();
			return;
		}
		//播放完毕 不唤醒话筒 设置结束状态 重置状态 
		if (VoiceQueue.Count == 0)
		{
			if (!StartVoice)
			{
				m_state = VoiceState.End;
				SingletonPanel<MainPanel>.Instance().SetVoiceView(true);
				SingletonPanel<MainPanel>.Instance().SetVoiceButton(true);
				PlayerManager.RestActionState();
			}
			return;
		}
		CurrentInfo = VoiceQueue.Dequeue();
		PlayerDict.player.mCharacterBehavior.SetBehaviorData(CurrentInfo.BehaviorId, PlayAction);
	}

	/// <summary>
	/// 唤醒话筒动作
	/// </summary>
	void AndroidVoiceAssistantStart()
	{
		Print.Log("VoiceAssistant-Start-AndroidVoiceAssistantStart");
		AndroidMessage start = new AndroidMessage();
		start.MsgId = MessageID.TAlk;
		Singleton<UnityCallAndroid>.GetInstance().SendMsg2Android(start);
	}

	/// <summary>
	/// 语音对话结束回调
	/// </summary>
	/// <param name="msg"></param>
	public void VoiceAssistantEnd(AndroidMessage msg)
	{
		// Results that arrive while idle are dropped. The status picks the VoiceResult, and a
		// non-empty intent overrides the row by domain. The round then replays through
		// ParseVoiceData with StartVoice off, so the microphone is not reopened.
		if (m_state == VoiceState.End)
		{
			return;
		}
		resultValue = string.Empty;
		Print.Log("VoiceAssistant-End-e" + msg.MsgBody);
		TalkResult talk = JsonUtils.DeserializeObject<TalkResult>(msg.MsgBody);
		VoiceResult result = VoiceResult.Unknown;

		if (string.IsNullOrEmpty(talk.resultInfo))
			talk.resultInfo = "none";

		// For any other status the result stays Unknown, and CurrentVoiceData keeps the previous
		// row unless an intent replaces it.
		if (talk.status.Equals("noinput"))
		{
			result = VoiceResult.Nothing;
			if (string.IsNullOrEmpty(talk.intent))
			{
				CurrentVoiceData = GetData("all", "none", "Nothing", talk.resultInfo);
			}
		}
		else if (talk.status.Equals("fail"))
		{
			result = VoiceResult.Ununderstand;
			if (string.IsNullOrEmpty(talk.intent))
			{
				CurrentVoiceData = GetData("all", "none", "Ununderstand", talk.resultInfo);
			}
		}
		else if (talk.status.Equals("success"))
		{
			result = VoiceResult.Understand;
		}
		else
		{
			Print.Log("VoiceAssistant-End-error-返回参数错误");
		}

		//语音有意图 解析意图
		if (!string.IsNullOrEmpty(talk.intent))
		{
			//应用模块或一键呼叫/调节功能
			if (talk.domain.Equals("app") || talk.domain.Equals("function"))
			{
				TalkOpenResult openResult = JsonUtils.DeserializeObject<TalkOpenResult>(msg.MsgBody);
				CurrentVoiceData = GetData(openResult.intent, "none", openResult.status, talk.resultInfo);
				if (openResult.domain.Equals("app") && talk.resultInfo.Equals("uninstalled"))
				{
					SingletonPanel<PromptBarPanel>.Instance().Show("试试说 安装" + openResult.appname, PromptBarAlign.BottomLeft);
				}
			}
			//一键导航/一键呼叫通话模块
			else if (talk.domain.Equals("telephone"))
			{
				TalkCallResult callResult = JsonUtils.DeserializeObject<TalkCallResult>(msg.MsgBody);
				CurrentVoiceData = GetData(callResult.intent, "none", callResult.status, talk.resultInfo);
			}
			//系统设置模块
			else if (talk.domain.Equals("setting"))
			{
				TalkSetResult settingResult = JsonUtils.DeserializeObject<TalkSetResult>(msg.MsgBody);
				CurrentVoiceData = GetData(settingResult.intent, settingResult.settingtype, settingResult.status, talk.resultInfo);
			}
			//指令集模块  curTempture curLife location
			else if (talk.domain.Equals("instruction"))
			{
				TalkCommonResult commonResult = JsonUtils.DeserializeObject<TalkCommonResult>(msg.MsgBody);
				CurrentVoiceData = GetData(commonResult.intent, "none", commonResult.status, talk.resultInfo);
			}
			else
			{
				result = VoiceResult.Ununderstand;
				CurrentVoiceData = GetData("all", "none", "Ununderstand", "none");
				Print.LogError("domain:" + talk.domain);
			}
		}

		// Unknown acts as an ordinary non-Understand result here: it resets the tip count and
		// takes part in the repeat count.
		CheckTip(result);
		switch (result)
		{
			case VoiceResult.Understand:
				{
					BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromIntent(talk.intent, resultValue);
				}
				break;
			case VoiceResult.Ununderstand:
				{

				}
				break;
			case VoiceResult.Nothing:
				{

				}
				break;
			default:
				{
					Print.Log("VoiceAssistant-End-error-类型无法识别");
				}
				break;
		}
		StartVoice = false;
		ParseVoiceData();
		SetLastResult(result);
	}

	/// <summary>
	/// Start changes neither the counter nor m_lastResult, and Understand resets the counter. Any
	/// other result restarts the timer and either resets the counter (a new result) or adds one
	/// (the same result), wrapping 4 to 0.
	/// </summary>
	private void SetLastResult(VoiceResult result)
	{
		if (result == VoiceResult.Start)
		{
		}
		else
		{
			if (result == VoiceResult.Understand)
			{
				m_repeatTime = 0;
			}
			else
			{
				if (m_lastResult != result)
				{
					m_repeatTime = 0;
					TimerStart();
				}
				else if (m_lastResult == result)
				{
					m_repeatTime = (m_repeatTime + 1 > 4) ? 0 : (m_repeatTime + 1);
					TimerStart();
				}

			}
		}
		if (result != VoiceResult.Start)
		{
			m_lastResult = result;
		}
	}

	///<summary>通过语音意图数据查询播放动作</summary>
	private voice_unfoldData GetData(string _intention, string _value, string _result, string _resultinfo)
	{
		resultValue = _value;
		foreach (KeyValuePair<int, voice_unfoldData> item in ExcelData.Instance.Getvoice_unfoldDic())
		{
			if (string.Equals(_intention, item.Value.intention))
			{
				if (string.Equals(_value, item.Value.value))
				{
					if (string.Equals(_result, item.Value.result))
					{
						if (string.Equals(_resultinfo, item.Value.result_value))
						{
							return item.Value;
						}
					}
				}
			}
		}

		return new voice_unfoldData();
	}

	///<summary>对话状态重置</summary>
	public void ResetState()
	{
		m_state = VoiceState.End;
		SingletonPanel<MainPanel>.Instance().SetVoiceView(true);
	}

	#region IManager implementation

	void IManager.Reset()
	{
		Reset();
	}

	void IManager.Clear()
	{
		Clear();
	}

	#endregion
}
