/*
 * A loading overlay: ShowTip activates it either with a message or as a nearly transparent mask,
 * HideTip deactivates it, and Update steps a frame index at a fixed interval once the child
 * references are resolved.
 */
using UnityEngine;

using UnityEngine.UI;

public class LoadingPerFrameTip : MonoBehaviour
{
    //loading静态
    private  bool  b_init ;
    private  Text  m_LoadingText ;
    private  GameObject  m_ImageWait3; 
   
    //icon
    private string[] iconNames = new string[]
    {
        "ui_loading01_20",
        "ui_loading01_21",
        "ui_loading01_22",
        "ui_loading01_23",
        "ui_loading01_24",
        "ui_loading01_25",
        "ui_loading01_26",
        "ui_loading01_27",
        "ui_loading01_28",
        "ui_loading01_29",
    };

    private string[] iconNames2 = new string[]
    {
        "eff_UI_221_0",
        "eff_UI_221_1",
        "eff_UI_221_2",
        "eff_UI_221_3",
        "eff_UI_221_4",
        "eff_UI_221_5",
        "eff_UI_221_6",
        "eff_UI_221_7",
        "eff_UI_221_8",
        "eff_UI_221_9",
        "eff_UI_221_10",
        "eff_UI_221_11",
        "eff_UI_221_12",
        "eff_UI_221_13",
        "eff_UI_221_14",
        "eff_UI_221_15"
    };



    
    private int iconIndex;
    private int iconIndex2;
    private float iconTimer;
    private const float iconInterval = 0.1f;
    
    
    private Image m_imgWait;

    private Image m_imgWait2;
    
    private Image m_imgMask;

    /// <summary>
    /// Resolves the child references once, and ShowTip calls it, so calling it yourself is
    /// optional; a missing child throws and leaves b_init false, so the next call tries again.
    /// </summary>
    public   void   Init()
    {
        if (b_init)
        {
            return;
        }
        m_LoadingText= base.transform.FindChild("LoadingText").GetComponent<Text>();
       
        m_imgWait = base.transform.FindChild("ImgWait2").GetComponent<Image>();
        m_imgWait2 = base.transform.FindChild("ImgWait3").GetComponent<Image>();

         m_ImageWait3 = base.transform.FindChild("eff_UI_221_3").gameObject;
       
        m_imgMask = base.transform.FindChild("Image").GetComponent<Image>();
        b_init = true;
    }

    public   void   ShowTip(string text, bool empty)
    {
        Init();

        base.gameObject.SetActive(true);
        /////开启
         m_LoadingText.gameObject.SetActive(!empty);
         // Empty mode hides the text and every wait image, leaving only the mask.
         m_imgWait.gameObject.SetActive(!empty);

         m_imgWait2.gameObject.SetActive(!empty);

         m_ImageWait3.gameObject.SetActive(!empty);

        if (!empty)
        {
            // The given text comes first, followed by a fixed loading suffix.
            m_LoadingText.text = text + "加载中.....";
        }
        else
        {
            m_LoadingText.text =string.Empty ;
        }
        Color c = m_imgMask.color;
        // Full alpha behind a message; 0.05 alpha in empty mode keeps the mask nearly invisible.
        c.a = !empty ? 1f : 0.05f;
        m_imgMask.color = c;
    }

    public   void   HideTip()
    {
        base.gameObject.SetActive(false);
    }

   
    void Update()
    {
        // Frames advance only after Init, which in practice means after the first ShowTip.
        if (b_init)
        {
            UpdateFram();
        }
    }

    void UpdateFram()
    {         
        iconTimer += Time.deltaTime;
        if (iconTimer >= iconInterval)
        {
            // Subtracting the interval instead of zeroing keeps the remainder: at 0.07 s per frame
            // the timer reads 0.07, then 0.14, which advances and leaves 0.04; only one step is
            // taken per frame even after a long hitch.
            iconTimer -= iconInterval;
            // Cycles from 0 to 9 over iconNames, wrapping after the last entry.
            if (iconIndex < iconNames.Length - 1)
            {
                iconIndex++;
            }
            else
            {
                iconIndex = 0;
            }         
        }
    }
 }
