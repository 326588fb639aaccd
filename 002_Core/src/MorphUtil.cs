/*
 * Static helpers for morph clips. They build clip names from a base name plus a phase or speech
 * suffix, convert frame counts to seconds at a fixed 30 frames per second, and check whether a
 * clip name is one of the speech-capable names.
 */
using UnityEngine;

public class MorphUtil {

    /// <summary>
    /// This is the frame rate used by both time conversions below.
    /// </summary>
    public static readonly float clipFrame = 30f;

    /// <summary>
    /// CanSpeak matches only these exact, case-sensitive names.
    /// </summary>
    private static readonly string[] speakClips = new string[] { "gaoxing",
                                                                "fennu",
                                                                "jingya"};

    // 動畫後綴
    private static readonly string StartSuffix = "_start";
    private static readonly string LoopSuffix = "_loop";
    private static readonly string EndSuffix = "_end";
    private static readonly string SpeakSuffix = "_speak";
    // 根据行为类型 组合动画名

    public static string GetfullName(string _clipName, MorClipType _type) {
        // Any other clip type returns the name unchanged, with no suffix.
        switch (_type) {
            case MorClipType.Start:
                _clipName += StartSuffix;
                break;
            case MorClipType.Loop:
                _clipName += LoopSuffix;
                break;
            case MorClipType.End:
                _clipName += EndSuffix;
                break;
        }
        return _clipName;
    }

    public static string GetSpeakName(string _name) {
        return _name + SpeakSuffix;
    }

    public static float GetMorTime(int _startFrame, int _endFrame) {
        // For example, frames 10 to 40 give 30 / 30 = 1 s; an end at or before the start gives 0.
        return (_endFrame - _startFrame > 0) ? (_endFrame - _startFrame) / clipFrame : 0f;
    }

    public static float GetCurrentTime(int _clipFrame) {
        // For example, frame 45 gives 1.5 s, and zero or negative frames give 0.
        return (_clipFrame > 0) ? (_clipFrame / clipFrame) : 0f;
    }

    /// <summary>
    /// 是否可以用来播放说话动画。
    /// </summary>
    /// <param name="_clipName"></param>
    /// <returns></returns>
    public static bool CanSpeak(string _clipName) {
        for (int i = 0; i < speakClips.Length; i++) {
            if (string.Equals(_clipName, speakClips[i])) {
                return true;
            }
        }
        return false;
    }
}
