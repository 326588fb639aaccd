/*
 * Drives the main HUD panel. Initialize finds its child widgets by path, wires their click
 * handlers, and hooks PlayerManager so that companion time, acquaintance days and life are pushed
 * into the labels; OnDestroy removes those hooks. The mode list under the top-right panel is built
 * lazily from the accompany table the first time it opens. Picking an unlocked mode resets audio,
 * voice and action state and switches the scene. Public methods let other code queue reward
 * notices, show or hide the image button with a callback, and toggle the voice, voice-tips and
 * platform buttons, some of which hide themselves on Invoke timers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class MainPanel : SingletonPanel<MainPanel>
{
	private Button TimeButton;
	private Text mtime;
	private Button DayButton;
	private Text mday;

	private Button LifeButton;
	private Image[] LifeNums;
	private Image LifeImage;
	/// <summary>
	/// Prefix for the life background sprite; the state id is appended to it, so id 1 gives
	/// main_UI_Life_1.
	/// </summary>
	private string lifename = "main_UI_Life_";
	/// <summary>
	/// Id of the last life state whose sprite was loaded. Starting at -1 makes the first update
	/// load a sprite, unless that id is also -1.
	/// </summary>
	private int lastId = -1;

    private Button ChooseButton;
    private Transform mModeParent;
    private bool mView = false;
    /// <summary>
    /// Set once InitModeView has created the list items, so the items are built only on the first
    /// open.
    /// </summary>
    private bool initData = false;
    private ModeItem LastItem;

    private RewardPanel mRewardPanel;

	public Transform EffParent;

	private ImageButton mImageButton;
	/// <summary>
	/// Callback passed to ShowImage. mButtonClick forwards image clicks to it, and HideImage clears
	/// it.
	/// </summary>
	private UnityAction<ClearType> mButtonActon;

    #region voice
    private Button mVoiceButton;
    private Image mVoiceImage;
    private GameObject mVoiceEff;
    /// <summary>
    /// Mirrors the voice assistant state set through SetVoiceView; VoiceOnClick starts the
    /// assistant only while this is true.
    /// </summary>
    private bool isStop = true;

    private Button mPlatformButton;
    private GameObject VoiceTips;
    #endregion
	void Start()
	{
		if (Uninitialized)
			Initialize();
	}
	
	protected override void Initialize()
	{
		base.Initialize();
		TimeButton = transform.Find("TopLeft/Times").GetComponent<Button>();
		TimeButton.onClick.AddListener(TimeButtonOnClick);
		mtime = transform.Find("TopLeft/Times/text").GetComponent<Text>();

		DayButton =transform.Find("TopLeft/Days").GetComponent<Button>();
		DayButton.onClick.AddListener(DayButtonOnClick);
		mday = transform.Find("TopLeft/Days/text").GetComponent<Text>();

		LifeButton = transform.Find("TopRight/LifePanel/ButtonImage").GetComponent<Button>();
		LifeButton.onClick.AddListener(LifeButtonOnClick);
		LifeNums = new Image[3];
		for(int i =  0; i < LifeNums.Length; i++)
		{
			LifeNums[i] = transform.Find("TopRight/LifePanel/Num/num"+i).GetComponent<Image>();
		}
		LifeImage= transform.Find("TopRight/LifePanel/BackGround").GetComponent<Image>();
        
		ChooseButton = transform.Find("TopRight/ModePanel/ChooseMode").GetComponent<Button>();
		ChooseButton.onClick.AddListener(ChooseButtonOnClick);

        mRewardPanel = transform.Find("BottomLeft").gameObject.AddComponent<RewardPanel>();

        mModeParent = base.transform.Find("TopRight/ModePanel/ModeView");
        // The bindings write into mtime and mday, so this must run after those lookups.
        SetAllBindings();

		EffParent = this.transform.Find("EffPanel");
		mImageButton = transform.Find("ImagePanel/Image01").gameObject.AddComponent<ImageButton>();
		mImageButton.Init();
		// Clicks go through mButtonClick, so ShowImage can swap the callback later without
		// touching the button.
		mImageButton.mOnClick = mButtonClick;

        #region voice
        mVoiceButton = transform.Find("ImagePanel/Voice_button").gameObject.GetComponent<Button>();
        mVoiceButton.onClick.AddListener(VoiceOnClick);
        mVoiceImage = transform.Find("ImagePanel/Voice_button/Back").gameObject.GetComponent<Image>();
        mVoiceEff =transform.Find("ImagePanel/Voice_button/eff").gameObject;
        SetVoiceView(isStop);

        mPlatformButton = transform.Find("ImagePanel/Platform_button").gameObject.GetComponent<Button>();
        SetPlatformButton(false);
        mPlatformButton.onClick.AddListener(PlatformOnClick);

        VoiceTips = transform.Find("ImagePanel/Voice_Tips").gameObject;
        VoiceTips.SetActive(false);
        #endregion
        RectTransform rectTransform = transform.Find("ImagePanel") as RectTransform;
        Vector3 localPosition=rectTransform.localPosition;
        // Raises the image panel's bottom edge according to the device's virtual bar height. A bar
        // taller than 40 units is reduced by 30 (100 gives 70); any other height becomes a fixed
        // 10.
        float tempBar = Unity3dHelper.GetVirtualBarHeight();
        if (tempBar - 40 > 0) {
            tempBar -= 30;
        }
        else {
            tempBar = 10;
        }
        rectTransform.offsetMin = new Vector2(0, tempBar);
    }

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Clears the manager hooks so PlayerManager no longer writes to this destroyed panel's
		// labels or calls its life handler.
		RemoveAllBindings();
	}
	
	/// <summary>
	/// 设置数据绑定
	/// </summary>
	private void SetAllBindings()
	{
		// PlayerManager calls this delegate with each new life value, while the two property
		// bindings keep the time and day labels current.
		BaseManager<PlayerManager>.Instance().UpdataLife = UpdataLifeView;
        BaseManager<PlayerManager>.Instance().SetPropertyBinding(BindingPropertys.AccompanyTimes, mtime);
		BaseManager<PlayerManager>.Instance().SetPropertyBinding(BindingPropertys.AcquaintanceDay,mday);
	}
	
	private void RemoveAllBindings()
	{
		BaseManager<PlayerManager>.Instance().RemovePropertyBinding(BindingPropertys.AccompanyTimes,mtime);
		BaseManager<PlayerManager>.Instance().RemovePropertyBinding(BindingPropertys.AcquaintanceDay,mday);
		// Assigning null drops the whole life delegate, not just this panel's handler.
		BaseManager<PlayerManager>.Instance().UpdataLife=null;
	}
	
	private void UpdataLifeView(int _value)
	{
		// Shows the value with one image per digit. All three digit images are hidden first, then
		// one is shown per character with the matching sprite. For 57, num0 gets num_5, num1 gets
		// num_7 and num2 stays hidden.
		for(int i=0;i<LifeNums.Length;i++)
		{
			LifeNums[i].gameObject.SetActive(false);
		}
		char[] chs=_value.ToString().ToCharArray();
		for(int i=chs.Length-1;i>=0;i--)
		{
			LifeNums[i].gameObject.SetActive(true);
			ImageChanger.ChangeSprite(LifeNums[i],ResourcePath.kMainUINumPath,"num_"+chs[i].ToString());
		}

		// The life state's hash code minus one selects the background sprite, which is reloaded
		// only when that id changes.
		int id = BaseManager<LifeManager>.Instance().GetState().GetHashCode() - 1;
		if(lastId != id)
		{
			lastId = id; 
			ImageChanger.ChangeSprite(LifeImage,ResourcePath.kMainUIPath, lifename + id);
		}
	}

	public void ShowRewardPanel(string name,RewardData[] RewardDatas)
	{
		// The data is queued by RewardPanel, which shows one notice at a time.
		if(mRewardPanel != null)
		{
			mRewardPanel.SetData(name,RewardDatas);
		}
	}

    #region  ModeView && Function

    private void InitModeView()
    {
        if (mModeParent == null)
            return;
		// Creates one visible item for each row of the accompany table, in the dictionary's
		// enumeration order.
		foreach (KeyValuePair<int,accompanyData> item in ExcelData.Instance.GetaccompanyDic())  
		{
			CreateListItem(item.Value).SetVisible(true);
		}
        initData = true;
    }

    private ModeItem CreateListItem(accompanyData mData)
    {
        GameObject itemgob = RPrefab.Generate(ResourcePath.kPrefabUIPath, "ModeItem");
        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position.
        itemgob.transform.SetParent(mModeParent, false);
        itemgob.name = "ModeItem" + mData.id.ToString();
        ModeItem item=itemgob.AddComponent<ModeItem>();
        item.SetData(mData);
        item.mAction = OnClick;
        return item;
    }

    public void OnClick(ModeItem item)
    {
		// Without a line connection, the login screen is requested and nothing else happens.
		if(!CharacterConfig.IsLine())
		{
			Unity3dHelper.intentLogin("Unity_MainPanel");
			return;
		}
		// An unlocked item also needs the Sleep function to be opened in LevelOpenManger;
		// otherwise the function table's not-open description is shown.
		if(!item.IsLock&&!BaseManager<LevelOpenManger>.Instance().IsOpen(OpenType.Sleep))
		{
			function_dispark_typeData tdata=ExcelData.Instance.Getfunction_dispark_typeData(OpenType.Sleep.GetHashCode());
			SingletonPanel<PromptBoxPanel>.Instance().Show(new string[]{string.Empty,"\n\n"+tdata.not_open_description});
			return;
		}
        if (LastItem != null)
        {
            LastItem.SetSelect(false);
        }
        if (item != null)
        {
            item.SetSelect(true);
            LastItem = item;
            // The list is open when an item is clicked, so this call toggles it closed and cancels
            // the auto-close timer.
            ChooseButtonOnClick();
            if (!item.IsLock)
            {
                SingletonPanel<PromptPopPanel>.Instance().HidePops();
				AudioManager.Instance().RemoveEffectAll();
                BaseManager<VoiceAssistantManager>.Instance().ResetState();
                PlayerManager.RestActionState();
                Singleton<UnityCallAndroid>.GetInstance().PushAccompanyStateToAndroid(true);
				UnitySceneManager.SetSceneData(item.mData.scene_id);
				BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Use_AccompanyScene,DailyValueType.Vaule,1);
				if(item.mData.accompany_type == (int)ACCOMPANY_TYPE.Sleep)
				{
					BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromType(DailyType.Accompany_Sleep,1);
				}
            }
            else 
            {
				// A locked mode is only selected, and a fixed notice is shown.
				SingletonPanel<PromptBoxPanel>.Instance().Show(new string[]{string.Empty, "\n\n吾辈尚在努力开发ing……敬请期待!" });
            }
		}
    }

    private void ChooseButtonOnClick()
    {
        SetModeView();
        // Opening schedules AutoClose after 4 seconds; closing cancels any pending call so a later
        // open is not closed early.
        if (mView)
        {
            Invoke("AutoClose", 4f);
        }
        else
        {
            if (IsInvoking("AutoClose"))
            {
                CancelInvoke("AutoClose");
            }
        }
    }

    private void SetModeView()
    {
        if (mModeParent != null)
        {
            mView = !mView;
            if (mView&&!initData)
            {
                InitModeView();
            }
            mModeParent.gameObject.SetActive(mView);
        }
    }

    private void AutoClose()
    {
        // Closes only if the list is still open, because SetModeView toggles.
        if (mView)
        {
            SetModeView();
        }
    }
    #endregion


	
	private void DayButtonOnClick()
	{

		SingletonPanel<PromptBoxPanel>.Instance().Show(new string[]{ "main_UI_BiaoTi_03", "\n\n产生情感颗粒，增加陪伴元气，提升关系等级，同时提升艾米莉亚体能。"});
	}
	
	private void TimeButtonOnClick()
	{
		
		SingletonPanel<PromptBoxPanel>.Instance().Show(new string[]{ "main_UI_BiaoTi_01", "\n\n产生情感颗粒，增加陪伴元气，提升关系等级，同时提升艾米莉亚体能。"});
	}
	
	private void LifeButtonOnClick()
	{
		SingletonPanel<PromptBoxPanel>.Instance().Show(new string[]{ "main_UI_BiaoTi_02", "\n【饥饿】——生命值≤50%\n【正常】——50%<生命值≤100%\n【满足】——100%<生命值≤150%\n满足状态会产出更多的元气及情感颗粒哟~太饿的话可能京九…"});
	}

	private void mButtonClick(ClearType _level)
	{
		// With no callback set, the image click is ignored.
		if(mButtonActon!=null)
		{
			mButtonActon(_level);
		}
	}

    private void VoiceOnClick()
    {
        // Clicks while the assistant is running do nothing.
        if (isStop)
        {
            BaseManager<VoiceAssistantManager>.Instance().VoiceAssistantStart();
        }
    }

    private void PlatformOnClick()
    {
		Unity3dHelper.OpenActivityByUrl("forum");
		SetPlatformButton(false);
    }

    private void DelayHidePlatformButton()
    {
        SetPlatformButton(false);
    }

    public void SetPlatformButton(bool _view)
    {
        // During a cartoon the button cannot be shown, but it can still be hidden.
        if (CartoonManager.IsCartoon && _view)
            return;
        // Any pending auto-hide is cancelled, so each show restarts the 30 second timer.
        if(IsInvoking("DelayHidePlatformButton"))
        {
            CancelInvoke("DelayHidePlatformButton");
        }
        mPlatformButton.gameObject.SetActive(_view);
        if(_view)
        {
            Invoke("DelayHidePlatformButton",30f);
        }
    }

	public void ShowImage(ClearType _level, UnityAction<ClearType> ButtonCallback)
    {
        // The callback and level are set even during a cartoon; only making the image visible is
        // skipped.
        mButtonActon = ButtonCallback;
		if(	mImageButton!=null)
		{
            mImageButton.SetLevel(_level);
            if (CartoonManager.IsCartoon)
                return;
			mImageButton.SetActive(true);
		}
    }

	public void HideImage()
    {
        mButtonActon = null;
        mImageButton.SetActive(false);
        
    }

    public void SetVoiceButton(bool _view)
    {
         if(mVoiceButton!=null)
        {
             mVoiceButton.gameObject.SetActive(_view);
        }
    }

    public void SetVoiceView(bool stop)
    {
        // The running state shows the effect object and hides the back image; the stopped state
        // does the reverse.
        isStop = stop;
        if (mVoiceEff != null)
        {
            mVoiceEff.SetActive(!stop);
            mVoiceImage.gameObject.SetActive(stop);
        }
    }

    public void SetVoiceTips()
    {
        VoiceTips.SetActive(true);
        // Each call shows the tips and schedules a hide 10 seconds later.
        Invoke("HideVoiceTips", 10f);
    }
    void HideVoiceTips()
    {
        VoiceTips.SetActive(false);
    }
}
