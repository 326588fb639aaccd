/*
 * Plays queued skill effects at a throttled rate. AddSkillEffectPlayQueue records each request
 * with its enqueue time and keeps only the 20 newest. Each Tick call advances a counter, and once
 * it reaches EffectConfig.PlayIntervalTime, Tick plays at most one effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillEffectParam
{
    public float _time;
    public string _effectName;
    public int _objId;
    public Transform _effectParent;
    public string _positionName;
    public float _effectDuration;
}

public class SkillEffectPlayController
{
    static Queue<SkillEffectParam> SkillEffectPlayQueue = new Queue<SkillEffectParam>();
	static int i_RunFrame = 0;

    public SkillEffectPlayController()
    {
    }

    public static void Clear()
    {
		i_RunFrame = 0;
        SkillEffectPlayQueue.Clear();
    }

    public static void Tick()
    {
		i_RunFrame++;
		if (i_RunFrame >= EffectConfig.PlayIntervalTime)
		{
			if (SkillEffectPlayQueue.Count > 0)
			{				
				while (SkillEffectPlayQueue.Count > 0)
				{
					SkillEffectParam param = SkillEffectPlayQueue.Dequeue();
					// Requests older than one second are discarded. For example, one enqueued at
					// 10.0s and reached at 11.2s is skipped, and the loop tries the next.
					if (Time.realtimeSinceStartup - param._time > 1.0f)
						continue;

	                BaseCharacter parent = CharacterPool.Find(param._objId);
	                if (parent == null)
	                    continue;
					
					// The parent transform is looked up at play time, so a character that has
					// since disappeared drops its request.
					param._effectParent = parent.transform;
					PlaySkillEffect(param);
					// Stopping after one play limits playback to one effect per interval.
					break;
				}	
				// The counter resets only when the queue held entries, so after an idle stretch a
				// new request plays on the next Tick.
				i_RunFrame = 0;
			}
		}
    }

    public static void AddSkillEffectPlayQueue(string _effectName, int _objId, string _positionName, float _effectDuration)
    {
        SkillEffectParam param = new SkillEffectParam();
        param._time = Time.realtimeSinceStartup;
        param._effectName = _effectName;
        param._objId = _objId;
        param._positionName = _positionName;
        param._effectDuration = _effectDuration;

        // When the queue is full, the oldest request is dropped to make room.
        if (SkillEffectPlayQueue.Count >= 20)
        {
            SkillEffectPlayQueue.Dequeue();
        }
        SkillEffectPlayQueue.Enqueue(param);		
    }

    public static void PlaySkillEffect(SkillEffectParam _param)
    {
        SingletonMono<EffectLoader>.Instance().PlaySkillAsync(_param._effectName, _param._effectParent.transform, _param._positionName, _param._effectDuration, null);
    }
}
