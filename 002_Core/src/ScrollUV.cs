/*
 * Scrolls the renderer's main texture offset at a constant speed on each axis, computed from total
 * game time.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    public float scrollSpeed_X = 0.5f;
    public float scrollSpeed_Y = 0.5f;
    

    public void Main()
    {
        
    }

	// Update is called once per frame
	public void Update ()
    {
        // At 4 seconds with speed 0.5 the offset is 2 on that axis.
        float x = Time.time * scrollSpeed_X;
        float y= Time.time * scrollSpeed_Y;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(x, y);
    }
}
