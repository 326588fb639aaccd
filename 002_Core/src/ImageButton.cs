/*
 * A button that passes its current clear level to mOnClick and shows a sprite for that level; Init
 * must run first, wiring the click and starting the button hidden.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class ImageButton : MonoBehaviour
{
    private string[] ImageNames = new string[] {
        string.Empty,
        "Clear_01",
        "Clear_02",
        "Clear_03",
    };

    private Color[] Colors = new Color[] { 
         new Color(144/255f,246/255f,170/255f,1),
         new Color(255/255f,221/255f,110/255f,1),
         new Color(255/255f,108/255f,91/255f,1),
    };

    private Image mImage;

    private Button mButton;

    /// <summary>
    /// This is the level until SetLevel is called, and no sprite is applied before then.
    /// </summary>
    private ClearType CurrentLevel = ClearType.Value50;

    public Action<ClearType> mOnClick;

	public void Init() {
        mImage = transform.FindChild("Image").gameObject.GetComponent<Image>();
        mButton = this.gameObject.GetComponent<Button>();
        mButton.onClick.AddListener(onClick);
        SetActive(false);
	}

    public void SetActive(bool _active)
    {
        gameObject.SetActive(_active);
    }

    public void SetLevel(ClearType _level)
    {
        CurrentLevel = _level;
        ChangeImage();
    }

    private void ChangeImage()
    {
        // Indexes ImageNames with the level's GetHashCode value, so each level needs an entry
        // there; a value outside 0 to 3 throws IndexOutOfRangeException.
        ImageChanger.ChangeSprite(mImage, ResourcePath.kTextureCommonPath, ImageNames[CurrentLevel.GetHashCode()]);
    }
    
    private void onClick()
    {
        if (mOnClick != null)
        {
            mOnClick(CurrentLevel);
        }
    }
	  
}
