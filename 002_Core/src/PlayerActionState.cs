/*
 * Decides which function owns the character's actions, using priorities from the function-logic
 * table. A request wins if its priority is higher than the current one, or equal with the Cover
 * exclusion mode; on a win, AutoReset stops the outgoing function's side effects before the new
 * data becomes current. ResetActionState zeroes the current entry so that the next request with a
 * positive priority wins.
 */
using UnityEngine;
using DebugHelper;
using UnityEngine.UI;

/// <summary>
/// 角色动作状态机
/// </summary>
public class PlayerActionState
{

    public PlayerActionState(Player _player)
    {
        player = _player;
        InitData();
    }

    private Player player;
    

    private SecondUpdateTimer cdTimer;
    private function_logic_relationData CurrentData;

    private void InitData()
    {
        // Starts with a zero-priority entry, so the first request with a positive priority is
        // accepted.
        CurrentData = new function_logic_relationData();

    }

    public bool SetState(int _functionId)
    {
        return CanAction(_functionId);
    }

    private bool CanAction(int _functionId)
    {
        function_logic_relationData _Data = GetFunctionData(_functionId);
        // Example: with current priority 2, a request of 3 wins, a request of 2 wins only in Cover
        // mode, and a request of 1 is refused while the current function stays.
        if (_Data.priority_parameter > CurrentData.priority_parameter)
        {
            AutoReset(CurrentData);
            CurrentData = _Data;
            Print.Log("CurrentFunctin Id: " + CurrentData.id + "  Name :" + CurrentData.function_name);
            return true;
        }

        if (_Data.priority_parameter == CurrentData.priority_parameter)
        {

            if (_Data.mutual_exclusion_decide == MutualExclusion.Cover.GetHashCode())
            {
                AutoReset(CurrentData);
                CurrentData = _Data;
                Print.Log("CurrentFunctin Id: " + CurrentData.id + "  Name :" + CurrentData.function_name);
                return true;
            }
        }

        Print.Log("CurrentFunctin Id: " + CurrentData.id + "  Name :" + CurrentData.function_name);
        return false;
    }

    private function_logic_relationData GetFunctionData(int _id)
    {

        return ExcelData.Instance.Getfunction_logic_relationData(_id);
    }

    public void ResetActionState()
    {
        ResetFunctionData();
    }

    private void ResetFunctionData()
    {
        CurrentData.id = 0;
        CurrentData.function_name = string.Empty;
        CurrentData.priority_parameter = 0;
        CurrentData.mutual_exclusion_decide = 0;
    }
    /// <summary>
    /// 自动重置
    /// </summary>
    /// <param name="_data"></param>
    private void AutoReset(function_logic_relationData _data)
    {
        //关闭AI
        if (_data.id == 4)
        {
            if (player != null)
            {
                player.scenePathAI.StopAI();
            }
        }

        //语音助手
        if (_data.id == 1 || _data.id == 13)
        {
            // Only the outgoing function's id is checked here; ids 1 and 13 both reset the voice
            // assistant.
            BaseManager<VoiceAssistantManager>.Instance().ResetState();
        }

        if (_data.id == 6)
        {
            BaseManager<VolumePlusOrMinus>.Instance().Reset();
        }
    }
}
