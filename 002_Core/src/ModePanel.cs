/*
 * Runs the sleep accompaniment screen. Show records the start time and loops a breathing sound.
 * While the screen is open, daily achievements are credited five units of accompaniment time every
 * five seconds. OnBack stops the music, returns to the previous map and reports how long the
 * session lasted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModePanel : BasePanel
{
	private Button BackButton;

    private MusicPanel mMusicPanel;
	private bool IsBack;

	void Start()
	{
		if (Uninitialized)
			Initialize();
	}

    float timer = 0;
    float StartTime;
    void Update()
    {
        timer += Time.deltaTime;
        // The timer resets to 0 instead of subtracting 5, so any time past 5 seconds in that frame
        // is dropped.
        if (timer > 5)
        {
            timer = 0;
            BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Scene_AccompanyTimes,DailyValueType.Vaule,5);
        }
    }

	protected override void Initialize()
	{
		base.Initialize();
		BackButton = transform.Find("TopLeft/BackButton").GetComponent<Button>();
		BackButton.onClick.AddListener(OnBack);
		BackButton.gameObject.SetActive(false);
		mMusicPanel = transform.Find("BottomLeft/MusicTools").gameObject.AddComponent<MusicPanel>();
		RectTransform trans=mMusicPanel.transform as RectTransform;
		Vector3 position=trans.localPosition;
		float tempBar = Unity3dHelper.GetVirtualBarHeight();
		// Lifts the music tools by the virtual bar height. Above 30 the height is reduced by 25
		// (80 gives 55); otherwise a fixed 5 is used.
		if(tempBar-30>0)
		{
			tempBar-=25;
		}
		else
		{
			tempBar=5;
		}
		trans.localPosition =new Vector3(position.x, position.y+tempBar,position.z);
    }

    public override void Show(BasePanel _panel)
    {
        base.Show(_panel);
        IsBack = false;
        StartTime = Time.realtimeSinceStartup;
		AudioManager.Instance().Play("AMLY_shuijiao_huxi",true);
    }
	
	
	public override void OnBack()
	{
		// Stops a second back press from running the exit steps twice.
		if(IsBack)
		{
			return;
		}
		IsBack = true;
		base.OnBack();
        mMusicPanel.StopMusic();
		UnitySceneManager.SetSceneData(MapInfo.LastMapID);

        // Whole seconds elapsed since Show, with the fraction truncated.
        int sleeptime = (int)(Time.realtimeSinceStartup - StartTime);
        Singleton<UnityCallAndroid>.GetInstance().PushDataBuriedToAndroid("scene_accompany", 0, new string[] { "mode", "sleep" ,"time",sleeptime.ToString()});
        AudioManager.Instance().RemoveEffectAll();
        
	}
}
