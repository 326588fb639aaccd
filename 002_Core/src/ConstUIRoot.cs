/*
 * Keeps a persistent UI root that other code reaches through the static Instance set in Awake, and
 * that survives scene loads from Start onward. It switches a camera object, a mask panel and a
 * scene-transition mask on and off. It also plays a named clip on a given Animation component
 * through a coroutine that polls each frame until the clip stops, then passes the panel id,
 * destroy flag and camera callback to the supplied completion callback.
 */
using System.Collections;
using Window;
using UnityEngine;

public class ConstUIRoot : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Awake, so Instance returns null to any caller that runs before this
    /// component wakes, and a later instance replaces an earlier one.
    /// </summary>
    private static ConstUIRoot _instance = null;
    public static ConstUIRoot Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public GameObject cam;

    public GameObject[] ArrBackground;

    [SerializeField]
    private GameObject Panel_SceneAnimMask;
    
    public GameObject PanelMask;

    public Camera MainUICamera;

    private static bool CamerasCreated = false;
    public AnimationClip[] ArrAnim_Open;

    public AnimationClip[] ArrAnim_Close;
    
    public void ChangeCameraState(bool IsOpen)
    {
        cam.SetActive(IsOpen);
    }
    public void SetMaskAlpha(int alpha)
    {

        // Only zero hides the mask and any other value shows it, including negatives, so the
        // argument works as an on/off switch rather than an opacity.
        if (alpha == 0)
        {
            PanelMask.SetActive(false); 
        }
        else
        {
            PanelMask.SetActive(true);        
        }      
    }
    //状态机播放UI面板动画
    public void PlayAnimationClip(Animation ani, string name, CallbackDelegatePlayAnimation callback, EUIPanelID panelId, bool bDestroy, CallbackDelegateNull onLandCameraMoveNull)
    {
        //先开始播放动画，然后开始协程，判断是否播放完动画，播放完毕之后调用回调注入的方法
        StartCoroutine(PlayAni(ani, name, callback, panelId, bDestroy, onLandCameraMoveNull));
    }
    IEnumerator PlayAni(Animation ani, string name, CallbackDelegatePlayAnimation callback, EUIPanelID panelId, bool bDestroy, CallbackDelegateNull onLandCameraMoveNull)
    {
        ani.Play(name);
        // Checked once per frame; if the clip is not playing right after Play, the loop is skipped
        // and the callback runs in the same frame.
        while (ani.IsPlaying(name))
        {
            yield return null;
        }
        if (callback != null)
        {
            callback(panelId, bDestroy, onLandCameraMoveNull);
        }
    }
    public void ShowHideSceneAnimMask(bool show)
    {
        Panel_SceneAnimMask.SetActive(show);
    }
   
}
