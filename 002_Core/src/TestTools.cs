/*
 * Moves the player from held WASD keys, at most once every 0.1 seconds, by a fixed 0.6-unit step
 * rotated by the scene camera. The destination is passed through NavCheck.RetargetPosition before
 * Player.Move is called. BehaViorFinishCallBack resets the shared player action state.
 */
using UnityEngine;

/// <summary>
/// 角色行为测试用工具
/// </summary>
public class TestTools : MonoBehaviour
{
    private float fLastTime;//上次移动的时间(用于移动中间延迟)
    private float MovementRange = 0.6f;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void BehaViorFinishCallBack()
    {
        PlayerManager.RestActionState();
    }

    private void UpdateTest()
    {
        float intervalTime = 0.1f;
        bool Use_A = Input.GetKey(KeyCode.A);
        bool Use_S = Input.GetKey(KeyCode.S);
        bool Use_D = Input.GetKey(KeyCode.D);
        bool Use_W = Input.GetKey(KeyCode.W);

        if (Use_A || Use_S || Use_D || Use_W)
        {
            // Uses Time.time, so the interval is in scaled game time; held keys do nothing until
            // 0.1 seconds have passed since the last accepted step.
            if (Time.time - fLastTime < intervalTime)
            {
                //处于时间间隔内直接返回
                return;
            }
            else
            {
                fLastTime = Time.time;
            }

            Player HomeControl = PlayerDict.player;
            if (HomeControl == null)
            {
                return;
            }

            float MovementX = 0;
            float MovementZ = 0;

            // D is checked after A and S after W, so with both keys of an axis held the later one
            // wins; A and D together give +0.6 on x.
            if (Use_A)
            {
                MovementX = -MovementRange;
            }

            if (Use_D)
            {
                MovementX = MovementRange;
            }

            if (Use_W)
            {
                MovementZ = MovementRange;
            }

            if (Use_S)
            {
                MovementZ = -MovementRange;
            }

            Vector3 VecMove = new Vector3(MovementX, 0, MovementZ);
            Transform camTransform = GameSceneController.Instance().mSceneCamera.transform;
            // The full camera rotation is applied, so any tilt moves part of the step onto y, and
            // only x and z are used below, which can make the ground step shorter.
            VecMove = camTransform.rotation * VecMove;
            //起始位置
            Vector3 spositon = HomeControl.transform.position;
            //结束位置
            Vector3 epositon = spositon;
            epositon.x += VecMove.x;
            epositon.z += VecMove.z;
            Vector3 VecPosition = NavCheck.RetargetPosition(HomeControl.transform.position, epositon);
            HomeControl.Move(VecPosition);
        }
    }
}
