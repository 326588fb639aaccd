/*
 * A third-person follow camera. Each LateUpdate places it distance behind the target along an
 * eased yaw, at an eased height, looking at a point RoleSceneHight above the target. The wanted
 * yaw comes from a press-rotation offset added to the yaw captured at start. CameraRotate drags
 * and AutoLook add one-shot rotationY offsets on top of it. Field of view changes from the mouse
 * wheel in Update and from pinch Delta in LateUpdate, and is clamped between 40 and 70 degrees.
 * Start runs _Init before Init, so CameraRotate is bound and the defaults are stored before the
 * pinch handler is subscribed.
 */
using UnityEngine;
using System;
//摄像机跟随脚本
public class CameraFollow : MonoBehaviour {
    public static CameraFollow Instance;
    public float distance = 1.1f;  //摄像机相对角色距离
    public float height = 1.3f;    //摄像机距离角色的高度
    public float heightDamping = 20;  //摄像机距离多少的阻尼
    public float RoleSceneHight = 1.05f;//镜头对准角色高度
    public Transform target;
    public bool rotation = false;
    private float rotationDamping;
    public float rotationY = 0;

    [HideInInspector]
    public Vector3 position;
    float DefaultDistance;
    float DefaultHeight;
    float DefaultCamera_Y;
    private float cacheheight = 0;
    //是否自动转向背面  
    public bool AutoLook = false;
    private CameraRotate mCameraRotate;
    public System.Action TouchCallBack = null;

    float wantedRotationAngle = 0;
    float currentRotationAngle = 0;
    bool ButtonDownIsUI = false;
    bool RotateCamera = false;
    float Delta = 0;
    float Gap = 0;
    private float mCurRoteValue;
    private float mRotateStartValue = 0;
    private float mFovStartValue = 0;
    public bool mbPressRotate;
    private Camera mcacheCamera;
    private float mPressRotateSpeed = 8f;
    public float mfDir = 1;
    private float mFovMax = 70;
    private float mFovMin = 40;
    public float mFovSpeed = 30;
    private float mfFovChangeTime = 0;
    private bool mbFovChangeState = false;
    private Vector2 moldPosition1 = Vector2.zero;
    private Vector2 moldPosition2 = Vector2.zero;
    public bool mIsEnlarge = false;
    private float mEnlargeDistance;
    private float mMinDistance = 260;
    void OnEnable() {
        // Only the first enabled instance becomes Instance. A later one leaves it in place.
        if (Instance == null) {
            Instance = this;
        }
    }


    void Start() {
        _Init();
        Init();
       
    }

    void LateUpdate() {

        //判断是否存在目标点 
        if (!target)
            return;

        // The pinch delta is applied once per frame at double strength; only its sign matters,
        // because UpdateFov moves the field of view at a fixed rate.
        UpdateFov(Delta * 2);

        //获取目标的朝向角度 
        wantedRotationAngle = target.eulerAngles.y;
        // This overwrites the target's yaw from the line above, so the wanted yaw comes only from
        // GetRotate. The target's facing is used only by AutoLook.
        wantedRotationAngle = GetRotate();
        //目标高度
        float wantedHeight = target.position.y + height;

        //当前角度 
        currentRotationAngle = transform.eulerAngles.y;
        // cacheheight is re-read from the actual camera height each frame, so the height lerp
        // below always starts from where the camera really is.
        cacheheight = transform.position.y;

        if (rotation) {
            // With rotationDamping at 0, the LerpAngle factor is 0 and the yaw never chases the
            // wanted angle. Setting it to 10 gives about 10/60 ≈ 0.17 of the remaining gap per
            // frame at 60 fps.
            if (Mathf.Approximately(rotationDamping, 0)) {
                rotationDamping = 10;
            }
        }

        //用阻尼效果来插值的计算一个角度 
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        //如果当前角度和目前角度相差0.01度的话，重置当前角度
        if (rotation && Mathf.Abs(Mathf.DeltaAngle(currentRotationAngle, wantedRotationAngle)) < 0.01f) {
            // Once within 0.01 degrees, the damping is cleared again, so the yaw stops following
            // GetRotate until something sets rotation.
            rotation = false;
            rotationDamping = 0;
        }
        //如果可以通过滑动旋转摄像机
        if (rotationY != 0) {
            currentRotationAngle = currentRotationAngle + rotationY;
            // rotationY is consumed once. Each value written by CameraRotate or AutoLook turns the
            // camera for exactly one frame.
            rotationY = 0;
        }

        // With heightDamping 20 at 60 fps, the factor is about 0.33 per frame. Lerp clamps factors
        // above 1, so a slow frame snaps the camera to the wanted height.
        cacheheight = Mathf.Lerp(cacheheight, wantedHeight, heightDamping * Time.deltaTime);
        //通过这个插值角度创建一个方向向量 
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        //沿着方向向量后退距离个位置 
        transform.position -= currentRotation * Vector3.forward * distance;
        //使摄像机在需要的高度 
        transform.position = new Vector3(transform.position.x, cacheheight, transform.position.z);
        position = target.transform.position + Vector3.up * RoleSceneHight; 
        //看向目标点 
        transform.LookAt(position);

        if (AutoLook) {
            float imwantedAngle = target.eulerAngles.y;
            float imDeltaAngle = Mathf.DeltaAngle(currentRotationAngle, imwantedAngle);
            float imAbsDeltaAngle = Mathf.Abs(imDeltaAngle);
            // AutoLook turns the camera 2 degrees per frame, in the direction that reduces the
            // signed gap. It stops when the camera yaw is within 1.5 degrees of being opposite the
            // target's yaw.
            if (Mathf.Abs(imAbsDeltaAngle - 180f) < 1.5f) {
                AutoLook = false;
                rotationY = 0;
            }
            else if (imDeltaAngle > 0) {
                rotationY = -2;
            }
            else {
                rotationY = 2;
            }
        }
    }

    void Update() {
        UpdateMouse();
        UpdateFovState();
        // LateUpdate writes cacheheight into the camera's y, so diff is zero unless something
        // moved the camera in between. Any gap then closes at a tenth of it per second.
        float diff = cacheheight - transform.position.y;
        Vector3 pos = transform.position;
        pos.y += diff * Time.deltaTime *0.1f;

        transform.position = pos;
    }

    void ResetCamera()
    {
        if (RotateCamera)
        {
            RotateCamera = false;
        }
    }

    /// <summary>
    /// Unity only calls a method named OnGUI, so this overlay runs only when it is called
    /// explicitly.
    /// </summary>
    void OnGUI1() {
        if (GUI.Button(new Rect(100, 50, 100, 50), "Auto true")) {
            AutoLook = true;
        }
        if (GUI.Button(new Rect(300, 50, 100, 50), "Auto false")) {
            AutoLook = false;
        }
        string s = "mIsRotate: " + mCameraRotate.mIsRotate + "  Delta: " + Delta + "  Gap:" + Gap;
        GUI.Label(new Rect(50, 20, 700, 50), s);
    }

    protected void OnPinch(PinchGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            // Delta is zeroed when the gesture starts and ends, so LateUpdate stops changing the
            // field of view once the fingers lift.
            Delta = 0;
            Gap = 0;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            Delta = 0;
            Gap = 0;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            Delta = gesture.Delta.Centimeters();
            Gap = gesture.Gap.Centimeters();
            // The achievement counter is refreshed at most once per 5-second window. Any number of
            // pinch updates within 5 s give one RefreshCurrentDataFromType call, and ResetCamera
            // reopens the window.
            if (!RotateCamera)
            {
                RotateCamera = true;
                BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Camera, 1);
                Invoke("ResetCamera", 5f);
            }
        }
    }

    /// <summary>
    /// 触摸操作 
    /// </summary>
    private void Init() {
        // GetRotate and ResetChange use these start values as the base yaw and the restore field
        // of view.
        mRotateStartValue = transform.eulerAngles.y;
        mFovStartValue = cacheCamera.fieldOfView;
        InputController.Instance().OnPinchEvent += OnPinch;
    }

    private void _Init() {
        Print.Log("the scene was loaded! ", Color.green);
        mCameraRotate = BehaviourRef.GetComponent<CameraRotate>(transform);
        // CameraRotate derives its height and distance limits from the values passed here, before
        // the defaults below are stored.
        mCameraRotate.Init(this,height, distance);
        DefaultDistance = distance;
        DefaultHeight = height;
        DefaultCamera_Y = transform.localEulerAngles.y;
        cacheheight = transform.position.y;
    }


    public Camera cacheCamera {
        get {
            if (mcacheCamera == null) {
                // The Camera lookup happens on first use and is cached afterwards.
                mcacheCamera = GetComponent<Camera>();
            }
            return mcacheCamera;
        }
    }

    public bool FovChangeState {
        get {
            return mbFovChangeState;
        }
        set {
            mbFovChangeState = value;
        }
    }

    private void UpdateFovState() {
        if (mbFovChangeState) {
            // FovChangeState stays true for 0.5 s after the last field-of-view change, then
            // clears.
            if (Time.time - mfFovChangeTime > 0.5f) {
                mbFovChangeState = false;
            }
        }
    }

    private float GetRotate() {
        return mCurRoteValue + mRotateStartValue;
    }

    public void UpdatePressRotate() {
        if (mbPressRotate) {
            // At mPressRotateSpeed 8 and mfDir 1, the offset grows 8 degrees per second. Setting
            // rotation makes LateUpdate enable its damping so the yaw follows.
            mCurRoteValue += Time.deltaTime * mPressRotateSpeed * mfDir;
            rotation = true;
        }
    }

    public void Reset() {
        ResetChange();
        mCurRoteValue = 0;
        distance = DefaultDistance;
        height = DefaultHeight;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, DefaultCamera_Y, transform.localEulerAngles.z);

    }

    public void ResetChange() {
        // When the offset is cleared, rotation is set so LateUpdate eases back to the start yaw
        // instead of snapping. The field of view, by contrast, is restored at once.
        if (mCurRoteValue != 0) {
            mCurRoteValue = 0;
            mbPressRotate = false;
            rotation = true;
        }
        cacheCamera.fieldOfView = mFovStartValue;
    }

    private void UpdateMouse() {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0) {
            UpdateFov(scroll);
        }
    }

    /// <summary>
    /// A positive value zooms in toward 40 degrees and a negative one zooms out toward 70, at
    /// mFovSpeed degrees per second whatever the magnitude.
    /// </summary>
    private void UpdateFov(float fValue) {
        if (fValue == 0) {
            return;
        }

        float curValue = cacheCamera.fieldOfView;
        if (fValue < 0) {
            // At 60 fps, each call moves the field of view 30/60 = 0.5 degrees before clamping.
            curValue += mFovSpeed * Time.deltaTime;
            if (curValue >= mFovMax) {
                curValue = mFovMax;
            }
        }
        else {
            curValue -= mFovSpeed * Time.deltaTime;
            if (curValue <= mFovMin) {
                curValue = mFovMin;
            }
        }
        cacheCamera.fieldOfView = curValue;
        mbFovChangeState = true;
        // The change time feeds UpdateFovState's 0.5-second window.
        mfFovChangeTime = Time.time;
    }

    void UpdateTouch() {
        if (Input.GetMouseButtonDown(0)) {
            // ButtonDownIsUI stays set once any press lands on UI or in the skill range. It is
            // cleared only on a mouse release with at most one touch, and until then all pinch
            // handling is skipped.
            ButtonDownIsUI = ButtonDownIsUI || EventHelper.IsPointerOverUIObject() || EventHelper.IsInSkillRange(Input.mousePosition);
        }
        if (Input.touchCount > 0) {
            for (int i = 0; i < Input.touchCount; i++) {
                if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    ButtonDownIsUI = ButtonDownIsUI || EventHelper.IsInSkillRange(Input.GetTouch(i).position);
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && Input.touchCount <= 1) {
            ButtonDownIsUI = false;
        }
        //如果点击了UI 
        if (ButtonDownIsUI) {
            return;
        }
        if (Input.touchCount == 2) {
            // A zero moldPosition1 marks that no pinch has been recorded yet. The first two-finger
            // frame only records the positions and decides whether zooming is allowed.
            if (moldPosition1 == Vector2.zero) {
                moldPosition1 = Input.GetTouch(0).position;
                moldPosition2 = Input.GetTouch(1).position;
                mEnlargeDistance = Vector2.Distance(moldPosition1, moldPosition2);
                // Fingers closer than 260 pixels at the start never zoom. A start during a
                // CameraRotate drag also leaves zooming off.
                if (mEnlargeDistance < mMinDistance)
                {
                    mIsEnlarge = false;
                    return;
                }
                if (!mCameraRotate.mIsRotate) {
                    mIsEnlarge = true;
                }
                return;
            }
            if (mIsEnlarge) {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
                    Vector2 newPosition1 = Input.GetTouch(0).position;
                    Vector2 newPosition2 = Input.GetTouch(1).position;
                    // Fingers moving apart zoom in through a positive value, and fingers moving
                    // together zoom out.
                    if (IsEnlarge(moldPosition1, moldPosition2, newPosition1, newPosition2)) {
                        UpdateFov(1);
                    }
                    else {
                        UpdateFov(-1);
                    }
                    moldPosition1 = newPosition1;
                    moldPosition2 = newPosition2;
                }
            }
        }
        else {
            // Lifting to any touch count other than two clears the recorded pinch, so the next
            // two-finger touch starts a fresh check.
            if (moldPosition1 != Vector2.zero) {
                moldPosition1 = Vector2.zero;
                moldPosition2 = Vector2.zero;
                mIsEnlarge = false;
            }
        }
    }

    private bool IsEnlarge(Vector2 v2OPos1, Vector2 v2oPos2, Vector2 v2NPos1, Vector2 v2NPos2) {
        float oldDistance = Vector2.Distance(v2OPos1, v2oPos2);
        float newDistance = Vector2.Distance(v2NPos1, v2NPos2);
        // The comparison is strict, so an unchanged spread returns false and zooms out.
        if (oldDistance < newDistance) {
            return true;
        }
        return false;
    }
}
