/*
 * Plays the character's response to a touch: it reports the touched body area to Android, plays a
 * behavior chosen from the touch row, and applies the row's mood reward. The behavior's end
 * callback releases the action state.
 */
using UnityEngine.Events;

public class TouchController
{
    public static void PlayAnimater(BaseCharacter _character, touchData _data)
    {
        SendBuriedData(_data);
        int index = BehaviorUtil.GetBehaviorValue(_data.behavior_proportion_genre, _data.behavior_proportion, _data.behavior_id);
        // Expects a Player; any other BaseCharacter would leave _player null here.
        Player _player = _character as Player;
        _player.mCharacterBehavior.SetBehaviorData(index, BehaViorFinishCallBack);

        award_mood_valueData positive = ExcelData.Instance.Getaward_mood_valueData(_data.impact_emotion_id);
        // An id of 0 means no award row matched, so mood is left unchanged.
        if (positive.id != 0)
        {
            _player.SetParamValue(ParamType.Mood, positive.correlation_value);
        }
    }

    private static void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }

    private static void SendBuriedData(touchData _data)
    {
        string position = string.Empty;
        string area = _data.area;
        // Checks run in order and the first match wins; an area matching none sends no event.
        if (area.Contains("toubu"))
        {
            position = "head";
        }
        else if (area.Contains("xiongbu"))
        {
            position = "chest";
        }
        else if (area.Contains("shangbi") || area.Contains("xiabi"))
        {
            position = "arm";
        }
        else if (area.Contains("datui") || area.Contains("xiaotui"))
        {
            position = "leg";
        }

        if (!string.IsNullOrEmpty(position))
        {
            Singleton<UnityCallAndroid>.GetInstance().PushDataBuriedToAndroid("touch", 0, "position", position);
        }
    }
}
