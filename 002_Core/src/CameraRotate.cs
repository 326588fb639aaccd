/*
 * Turns two-finger drag deltas from InputController into camera changes on the CameraFollow passed
 * to Init. Horizontal movement becomes one-frame yaw offsets, and vertical movement trades height
 * against distance. OnDrag only stores the latest deltas in centimeters. LateUpdate applies them
 * only while two touches are down and a drag is active. Init must run first, because it sets the
 * limits and subscribes to drags.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {
    private CameraFollow mCameraFollow;
    private float MaxHight;
    private float MinHight = 0.5f;
    public float XSpeed = 30.0f;
    public float HSpeed = 0.15f;
    private float MaxDistance;
    private float MinDistance;
    public bool mIsRotate = false;
    private bool RotateCamera = false;

    float DeltaMoveY = 0;
    float DeltaMoveX = 0;

    float Y = 0;
    float H = 0;

    public void Init(CameraFollow _mCameraFollow, float _height, float _distance) {
        this.mCameraFollow = _mCameraFollow;
        // For example, height 1.3 and distance 1.1 give MaxHight 1.95, MaxDistance 1.1 and
        // MinDistance 0.66.
        this.MaxHight = _height * 1.5f;
        this.MaxDistance = _distance;
        this.MinDistance = MaxDistance * 0.6f;
        InputController.Instance().OnDragEvent += OnDrag;
    }

    protected void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            mIsRotate = true;
            DeltaMoveX = 0;
            DeltaMoveY = 0;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            mIsRotate = false;
            DeltaMoveX = 0;
            DeltaMoveY = 0;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            if (!mIsRotate)
            {
                mIsRotate = true;
            }
            DeltaMoveX = gesture.DeltaMove.x.Centimeters();
            DeltaMoveY = gesture.DeltaMove.y.Centimeters();
            // This uses the same 5-second throttle on the achievement counter as
            // CameraFollow.OnPinch, with its own flag.
            if (!RotateCamera)
            {
                RotateCamera = true;
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Camera, 1);
                Invoke("ResetCamera", 5f);
            }             
        }
    }


    private void ResetCamera()
    {
        if (RotateCamera)
        {
            RotateCamera = false;
        }
    }

    void LateUpdate() {
        if (Input.touchCount == 2) {
            UpdataRotateTest();
        }
    }

    void OnGUI1() {
        string s = "mIsRotate: " + mIsRotate + "  Y: " + Y + "  H:" + H;
        GUI.Label(new Rect(50, 200, 700, 50), s);
    }


    private void UpdataRotateTest() {

        if (!mIsRotate) {
            return;
        }

        // One centimeter of horizontal drag gives 30 degrees of yaw.
        Y = DeltaMoveX * XSpeed;

        H = DeltaMoveY * HSpeed;

        // Jumps beyond 50 degrees are discarded for that frame. A 2 cm delta gives 60 and is
        // dropped.
        if (Y > 50 || Y < -50) {
            Y = 0;
            return;
        }

        // H beyond 3 corresponds to more than 20 cm of vertical movement in one update and is
        // discarded.
        if (H > 3 || H < -3) {
            H = 0;
            return;
        }

        if (mCameraFollow != null) {
            if (Y != 0) {
                // Once set, mbPressRotate also lets CameraFollow.UpdatePressRotate advance its
                // offset whenever that is called.
                mCameraFollow.mbPressRotate = true;
            }

            mCameraFollow.rotationY = Y;

            if (H > 0) {
                // H > 0 lowers the height first, down to 0.5. Distance shrinks only once height is
                // at that floor. For example, height 0.6 and H 0.2 clamp the height to 0.5, then
                // cut distance by 0.2, but not below MinDistance.
                mCameraFollow.height = (mCameraFollow.height - H) < MinHight ? MinHight : (mCameraFollow.height - H);
                if (mCameraFollow.height <= MinHight) {
                    mCameraFollow.distance = (mCameraFollow.distance - H < MinDistance) ? MinDistance : (mCameraFollow.distance - H);
                }
            }

            if (H < 0) {
                // H < 0 lengthens the distance first, up to MaxDistance, and only then raises the
                // height toward MaxHight.
                if (mCameraFollow.distance < MaxDistance) {
                    mCameraFollow.distance = (mCameraFollow.distance - H >= MaxDistance) ? MaxDistance : (mCameraFollow.distance - H);
                }
                else {
                    mCameraFollow.height = (mCameraFollow.height - H > MaxHight) ? MaxHight : (mCameraFollow.height - H);
                }
            }
        }
    }

}
