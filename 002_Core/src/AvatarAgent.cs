/*
 * An Animater subclass that advances its animation state on every physics step. It turns the
 * stand, talk, walk and run requests into _Play calls with the matching AnimaterState. Initiate,
 * Reset and PlayMove pass straight to the base class.
 */
using UnityEngine; 

public class AvatarAgent : Animater {

    /// <summary>
    /// FixedUpdate runs on Unity's fixed physics timestep, so UpdateState is called at that rate
    /// and not once per rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        UpdateState();
    }

    /// <summary> 
    /// 动画初始化 
    /// </summary> 
    public override void Initiate() 
    { 
        base.Initiate(); 
    } 

    /// <summary> 
    /// 动画状态重置 
    /// </summary> 
    public override void Reset() 
    { 
        base.Reset(); 
    } 

    /// <summary> 
    /// 动作待机动作 
    /// </summary> 
    /// <returns></returns> 
    public override bool PlayStand() 
    { 
        return _Play(AnimaterState.stand); 
    } 
    /// <summary> 
    /// 动作待机动作2 
    /// </summary> 
    /// <returns></returns> 
    public override bool PlayRelax() 
    { 
        // Unlike the other Play methods, this one calls Play with a string argument and not _Play
        // with a state.
        return Play(string.Empty); 
    } 

    /// <summary> 
    /// 动作闲聊动作 
    /// </summary> 
    /// <returns></returns> 
    public override bool PlayTalk() 
    { 
        return _Play(AnimaterState.talk); 
    } 

    public override bool PlayWalk()
    {
        return _Play(AnimaterState.walk);
    }

    public override bool PlayRun()
    {
        return _Play(AnimaterState.run);
    }

    public override bool PlayMove(float speed)
    {
        return base.PlayMove(speed);
    }
}
