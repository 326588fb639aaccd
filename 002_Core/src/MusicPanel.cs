/*
 * Plays the sleep-type music tracks in a loop, with a play toggle and a next button, and scrolls
 * the current track's name as a marquee. The toggle's callback starts, resumes or pauses
 * background audio. While playing, Update counts down the clip length and moves to the next track
 * half a second after the clip ends, wrapping to the first. SetMusicName resets the marquee
 * geometry whenever the track changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class MusicPanel : BasePanel
{
    private Toggle PlayToggle;
    private Button NextButton;
    private Text NameInfo;
    /// <summary>
    /// Extra distance past the start point from which a wrapped name re-enters on the right.
    /// </summary>
    private float TextWidth = 170;
    private float FontTotleSize;
    private float StartLeftX;
    private float EndLeftX;
    private float PointX;
    /// <summary>
    /// Marquee speed in units per second.
    /// </summary>
    private float MoveSpeed = 23;
    private bool IsPlay = false;
    /// <summary>
    /// Seconds left in the current clip. A positive value makes the toggle resume the paused clip
    /// instead of restarting it.
    /// </summary>
    private float MusicTime;
    List<musicData> MusicList;
    int CurrentMusicId;

    void Start()
    {
        if (Uninitialized)
            Initialize();
    }
    void Update()
    {
        if (NameInfo != null)
        {
            // While playing, the name scrolls left; once it is more than 3 units past EndLeftX it
            // jumps to StartLeftX + TextWidth. With StartLeftX 55, it wraps below -58 back to 225.
            if (IsPlay)
            {
                PointX -= MoveSpeed * Time.deltaTime;
                if (PointX < EndLeftX - 3)
                {
                    PointX = StartLeftX + TextWidth;
                }
                NameInfo.rectTransform.anchoredPosition = new Vector2(PointX, 0);
            }
            else
            {
                // When paused, the name keeps moving until it settles at StartLeftX. From the
                // right it moves left until it reaches that point. From more than 3 units to the
                // left it scrolls on, wraps and comes back. Within those 3 units it stays where it
                // is.
                if (PointX > StartLeftX)
                {
                    PointX -= MoveSpeed * Time.deltaTime;
                    NameInfo.rectTransform.anchoredPosition = new Vector2(PointX, 0);
                }
                else if (PointX < StartLeftX - 3)
                {
                    PointX -= MoveSpeed * Time.deltaTime;
                    if (PointX < EndLeftX - 3)
                    {
                        PointX = StartLeftX + TextWidth;
                    }
                    NameInfo.rectTransform.anchoredPosition = new Vector2(PointX, 0);
                }
            }
        }
        if (IsPlay)
        {
            MusicTime -= Time.deltaTime;
            // Allows half a second after the clip ends before the next track starts.
            if(MusicTime<-0.5f)
            {
                PlayNext();
            }
        }
    }

    #region //Initialize And Register
    protected override void Initialize()
    {
        base.Initialize();
        PlayToggle = transform.Find("Play").GetComponent<Toggle>();
        NextButton = transform.Find("Next").GetComponent<Button>();
        NameInfo = transform.Find("Name/Info/Text").GetComponent<Text>();

        PlayToggle.onValueChanged.AddListener(onValueChangedCallBack);
        PlayToggle.isOn = IsPlay;
        NextButton.onClick.AddListener(NextButtonOnClick);

        InitMusicData();
        // CurrentMusicId starts at 0, so the first sleep track's name is shown before anything
        // plays.
        musicData md = MusicList[CurrentMusicId];
        SetMusicName(md.name);
    }

    public void StopMusic()
    {
        if (PlayToggle != null)
        {
            PlayToggle.isOn = false;
        }
    }
    #endregion


    private void InitMusicData()
    {
        // Built only once; only tracks whose accompany type is Sleep are kept, in the dictionary's
        // order.
        if (MusicList == null)
        {
            MusicList = new List<musicData>();
            Dictionary<int,musicData> musicDic=ExcelData.Instance.GetmusicDic();
			foreach (KeyValuePair<int,musicData> item in musicDic)  
			{
				if (item.Value.accompany_type == ACCOMPANY_TYPE.Sleep.GetHashCode())
				MusicList.Add(item.Value);
			} 
        }
    }

    #region//UIACTION

    private void onValueChangedCallBack(bool _value)
    {
        if (IsPlay != _value)
        {
            // Turning on resumes the paused clip if time remains; otherwise it starts the current
            // track from the beginning.
            if (_value)
            {
                if (MusicTime > 0)
                {
                    AudioManager.Instance().PlayBackground();
                }
                else
                {
                    PlayMusic();
                }
            }
            else
            {
                PauseMusic();
            }
            IsPlay = _value;
            // The toggle graphic is transparent while playing and opaque while paused.
            if (IsPlay)
            {
                PlayToggle.targetGraphic.color = new Color(1, 1, 1, 0);
            }
            else
            {
                PlayToggle.targetGraphic.color = new Color(1, 1, 1, 1);
            }
        }
        Print.Log("onValueChangedCallBack:" + _value);
    }

    private void NextButtonOnClick()
    {
        // Turning the toggle on runs onValueChangedCallBack first; PlayNext then moves to the
        // following track.
        if (!IsPlay && PlayToggle != null)
        {
            PlayToggle.isOn = true;
        }
        PlayNext();
    }
    #endregion

    private void PlayNext()
    {
        // Wraps after the last track; with 3 tracks, index 2 goes to 0.
        CurrentMusicId = (CurrentMusicId + 1) > (MusicList.Count - 1) ? 0 : (CurrentMusicId + 1);
        PlayMusic();
    }

    private void PlayMusic()
    {
        musicData md = MusicList[CurrentMusicId];
        AudioSource audioSource = AudioManager.Instance().PlayBackground(md.resource_id, false);
        SetMusicName(md.name);
        if (audioSource != null && audioSource.clip != null)
        {
            MusicTime = audioSource.clip.length;
        }
        else
        {
            // No clip counts as an empty track, so the next one follows after the grace time.
            MusicTime = 0;
        }
    }

    private void PauseMusic()
    {
        AudioManager.Instance().PauseBackground();
    }

    private void SetMusicName(string _name)
    {
        if (NameInfo != null)
        {
            NameInfo.text = _name;
            // The width is the text's preferred width plus 8, and the start point is half that
            // width plus 5 from the anchor. A preferred width of 92 gives width 100, StartLeftX 55
            // and EndLeftX -55.
            FontTotleSize = NameInfo.preferredWidth + 8;
            StartLeftX = FontTotleSize * 0.5f + 5;
            NameInfo.rectTransform.anchoredPosition = new Vector2(StartLeftX, 0);
            NameInfo.rectTransform.sizeDelta = new Vector2(FontTotleSize, 50);
            PointX = StartLeftX;
            EndLeftX = -PointX;
        }
    }
}
