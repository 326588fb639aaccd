/*
 * Shows reward notices one at a time from a queue. SetData queues a title with its rewards, and
 * Update dequeues the next entry when no notice is showing. OpenPanel slides the panel in with
 * DOTween and fills the experience and vigor fields, and HidePanel slides it back out three
 * seconds later. Clearing CurrentData in HidePanel is what lets Update take the next queued
 * notice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Pairs a notice title with its reward entries for the queue.
/// </summary>
public class RewardPanelData
{
    public string RewardName;
    public RewardData[] RewardDatas;

    public RewardPanelData(string _name, RewardData[] _datas)
    {
        this.RewardName = _name;
        this.RewardDatas = _datas;
    }
}

public class RewardPanel : BaseObject {

    private Queue<RewardPanelData> mRewardQueue = new Queue<RewardPanelData>();
    private RewardPanelData CurrentData;
    
    /// <summary>
    /// Local x positions of the hidden and shown panel; each slide takes MoveTime seconds.
    /// </summary>
    private float StartX = -700f;
    private float EndX = -225f;
    private float MoveTime = 0.5f;

    private Text Info;
    private GameObject ExpIcon;
    private Text ExpValue;
    private GameObject VigorIcon;
    private Text VigorValue;


    void Start()
    {
        if (Uninitialized)
            Initialize();
    }

    protected override void Initialize()
    {
        base.Initialize();
        Info = transform.Find("Info").GetComponent<Text>();
        ExpIcon = transform.Find("Exp").gameObject;
        if (ExpIcon != null)
        {
            ExpValue = ExpIcon.transform.Find("text").GetComponent<Text>();
        }
        VigorIcon = transform.Find("Vigor").gameObject;
        if(VigorIcon!=null)
        {
            VigorValue = VigorIcon.transform.Find("text").GetComponent<Text>();
        }
    }

    void Update()
    {
        if(CurrentData==null&&mRewardQueue.Count>0)
        {
            CurrentData = mRewardQueue.Dequeue();
            OpenPanel();
        }
    }
    public void OpenPanel()
    {
        this.transform.DOLocalMoveX(EndX, MoveTime);
        ExpIcon.gameObject.SetActive(false);
        VigorIcon.gameObject.SetActive(false);
        if (Info != null)
        {
            Info.text = CurrentData.RewardName+"完成!";
        }
        // Only the icons for reward types that are present get shown. If several entries share a
        // type, the last entry's value is the one left in the text.
        for (int i = 0; i < CurrentData.RewardDatas.Length; i++)
        {
            if (CurrentData.RewardDatas[i].Type == RewardType.RewardExp)
            {
                UpdataExp(CurrentData.RewardDatas[i].RewardValue);
                ExpIcon.gameObject.SetActive(true);
            }
            else if (CurrentData.RewardDatas[i].Type == RewardType.RewardVigor)
            {
                UpdataVigor(CurrentData.RewardDatas[i].RewardValue);
                VigorIcon.gameObject.SetActive(true);
            }
        }
        Invoke("HidePanel", 3);
    }

    public void SetData(string name, RewardData[] RewardDatas)
    {
        // A null reward array is dropped and nothing is queued.
        if(RewardDatas==null)
        {
            return;
        }
        RewardPanelData rpData = new RewardPanelData(name, RewardDatas);
        mRewardQueue.Enqueue(rpData);
    }
    void HidePanel()
    {
        this.transform.DOLocalMoveX(StartX, MoveTime);
        CurrentData = null;
    }

    void UpdataExp(int _value)
    {
        if (ExpValue != null)
        {
            // Positive values get a leading plus sign; zero and negative values are shown
            // unchanged.
            if (_value > 0)
            {
                ExpValue.text = "+"+_value.ToString();
            }
            else
            {
                ExpValue.text = _value.ToString();
            }
        }
    }
    void UpdataVigor(int _value)
    {
        if (VigorValue != null)
        {
            if (_value > 0)
            {
                VigorValue.text = "+"+_value.ToString();
            }
            else
            {
                VigorValue.text = _value.ToString();
            }
        }
    }

    /// <summary>
    /// Counts the text one step at a time from the old value to the new one, waiting 0.08 seconds
    /// per step and appending _explain. Going from 3 to 6 shows 4, 5 and 6 over 0.24 seconds.
    /// </summary>
    IEnumerator SetTextValue(Text _text, int _oldValue, int _newValue, string _explain)
    {
        if (_newValue > _oldValue)
        {
            int current = _oldValue;
            while (current < _newValue)
            {
                current++;
                _text.text = current + _explain;
                yield return new WaitForSeconds(0.08f);
            }
        }
        else
        {
            int current = _oldValue;
            while (current > _newValue)
            {
                current--;
                _text.text = current + _explain;
                yield return new WaitForSeconds(0.08f);
            }
        }
    }
}
