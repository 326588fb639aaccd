/*
 * Parses one table row of frame markers for a morph clip and turns each frame span into a time. It
 * then builds MorClip segments from them: a start, a looping middle and an end part, or a single
 * full clip when the requested duration is not longer than the clip's own length.
 */
using UnityEngine;

public class MorClipData
{

	public int Id;
	public string name;
	public int firstFrame;
	public int loopFrame;
	public int loopEndFrame;
	public int lastFrame;

	public float startTime;
	public float loopTime;
	public float endTime;
	public float Time;


	public MorClipData(string[] fields)
	{
		Parse(fields);
	}

	private void Parse(string[] fields)
	{
		int i = 0;
		// The field order is fixed: id, name, then first, loop-start, loop-end and last frame;
		// int.Parse throws on a non-numeric field.
		Id = int.Parse (fields [i++]);
		name = fields [i++];
		firstFrame = int.Parse (fields [i++]);
		loopFrame = int.Parse (fields [i++]);
		loopEndFrame = int.Parse (fields [i++]);
		lastFrame = int.Parse (fields [i++]);
		startTime = MorphUtil.GetMorTime (firstFrame, loopFrame);
		loopTime = MorphUtil.GetMorTime (loopFrame, loopEndFrame);
		endTime = MorphUtil.GetMorTime (loopEndFrame, lastFrame);
		Time = MorphUtil.GetMorTime(firstFrame,lastFrame);
	}

	public MorClip[] GetMorClips(float _duration, float _delay)
	{
		MorClip[] clips = null;
		// Only a longer duration gets a loop segment, sized so the three parts add up to it; e.g.
		// startTime 1, endTime 1 and a duration of 5 give a loop of 3.
		if (_duration > Time) {
			clips = new MorClip[3];
			clips[0] = StartClip();
			clips[1] = new MorClip(GetClip(MorClipType.Loop, loopFrame, loopEndFrame), _duration - startTime - endTime);
			clips[2] = EndClip();
		}else{
			clips = new MorClip[1];
			clips[0] = new MorClip(GetClip(MorClipType.Full, firstFrame, lastFrame), Time);
		}
		// The delay is put on the first clip only.
		if (_delay > 0f) {
			clips [0].Delay = _delay;
		}

		return clips;
	}

	public MorClip StartClip()
	{
		return new MorClip(GetClip(MorClipType.Start, firstFrame, loopFrame), startTime);
	}

	public MorClip LoopClip()
	{
		return new MorClip(GetClip(MorClipType.Loop, loopFrame, loopEndFrame), loopTime);
	}

	public MorClip EndClip()
	{
		return new MorClip(GetClip(MorClipType.End, loopEndFrame, lastFrame), endTime);
	}

	public MorClip FullClip()
	{
		return new MorClip(GetClip(MorClipType.Full, firstFrame, lastFrame),Time);
	}

	private MegaMorphAnimClip GetClip(MorClipType _type, int _startFrame, int _endFrame)
	{
		string _name = MorphUtil.GetfullName (name, _type);
		float _start = MorphUtil.GetCurrentTime (_startFrame);
		float _end = MorphUtil.GetCurrentTime (_endFrame);
		// Every part except the loop uses Clamp mode.
		MegaRepeatMode _loop = MegaRepeatMode.Clamp;
		if (_type == MorClipType.Loop) {
			_loop = MegaRepeatMode.Loop;
		}
		return new MegaMorphAnimClip (_name, _start, _end, _loop);
	}
}
