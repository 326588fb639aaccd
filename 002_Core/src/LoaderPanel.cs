/*
 * Drives the loading screen for a scene change. While loadFlag is set it waits for a second frame,
 * records the start time and invokes the inherited LoadLevelAsync delegate. After that, each frame
 * mirrors the async operation's progress and lets the scene activate once progress has reached 0.9
 * and more than two seconds have passed. A loading icon cycles through numbered sprites every
 * tenth of a second throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoaderPanel : UnitySceneLoader
{

    private float firstTime = 0f;
    private const float limitTime = 5f;//场景切换上限为5秒

    //--显示进度的slider组件相关
    private float sliderProgress = 0f; //进度条计数

    //加载图标
    private Image loadIcon = null;
    private string iconName = "loading_";
    private int iconIndex = 0;
    private int iconCount = 10;
    private float iconTimer = 0f;
    private const float iconInterval = 0.1f;//间隔时间
 
    private float Timer = 0.0f; 
    private float DefaultLoadTime = 2.0f; //最低保证2秒的等待时间

    // Use this for initialization
    void Start()
    {
        if (Uninitialized)
        {
            Initialize();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (loadFlag)
        {
            // The counter must reach 2 before the load starts, so the panel gets at least one
            // Update before LoadLevelAsync is called.
            if (++loadIndex >= 2) //跳过第一帧
            {
                loadFlag = false;
                if (firstTime == 0)
                {
                    firstTime = Time.realtimeSinceStartup;
                }
                
                if (LoadLevelAsync != null)
                {
                    LoadLevelAsync();
                }
            }
        }
        else
        {
            UpdateSlider();
        }

        UpdateSprite();
    }

    void UpdateSlider()
    {
        if(this.operation != null && this.sliderProgress < this.operation.progress)
        {
            sliderProgress = this.operation.progress;
            Print.Log("operation.progress:" + operation.progress);
        }
        // Unity's async load halts at 0.9 progress while allowSceneActivation is false, so this
        // waits for 0.9 and for Timer, which counts from this panel's first Update, to pass
        // DefaultLoadTime of 2 seconds.
        if (Timer > DefaultLoadTime && operation != null && operation.isDone == false && operation.allowSceneActivation == false && sliderProgress >= 0.9f)
        {
            Print.Log("operation.allowSceneActivation:" + operation.allowSceneActivation);
            operation.allowSceneActivation = true;
        }
    }

    void UpdateSprite()
    {
        //加载动画处理
        iconTimer += Time.deltaTime;
        Timer += Time.deltaTime;
        if (iconTimer >= iconInterval)
        {
            iconTimer -= iconInterval;
            // The index runs 1, 2, … 10 and then wraps to 0, so sprites loading_0 through
            // loading_10, eleven names, are requested in turn.
            if (iconIndex < iconCount)
                iconIndex++;
            else
                iconIndex = 0;

            ImageChanger.ChangeSprite(loadIcon, ResourcePath.kLoadingPath + "/" + iconName + iconIndex);
        }
    }


    protected override void Initialize()
    {
        base.Initialize();
        if(loadIcon == null)
        {
            loadIcon = transform.FindChild("BackGround/Image").GetComponent<Image>();
        }
    }
}
