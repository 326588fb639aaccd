/*
 * Sets up the camera on the same GameObject once, in Awake. It takes the screen's width-to-height
 * ratio and, when m_bUse is set, uses that ratio as the orthographic size and picks a draw depth
 * from the object's layer name. It then applies the ratio as the camera aspect. If no Camera is
 * found, it only logs an error.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AutoAdjustCamerSize : MonoBehaviour
{
    private Camera m_cameraModel;
    
    public bool m_bUse = true;
    
    private void Awake()
    {
        this.m_cameraModel = this.gameObject.transform.GetComponent<Camera>();
        if(null == this.m_cameraModel)
        {
            Print.LogError("Camera component can't find in this node!");
        }
        else
        {
            int width = Screen.width;
            int height = Screen.height;
            // The float casts are needed because integer division of 1920 by 1080 would give 1;
            // with the casts it gives about 1.778.
            float aspect = (float)width / (float)height;
            string layerName = LayerMask.LayerToName(this.gameObject.layer);
            // When this is off, the orthographic size and the depth stay as they were, and only
            // the aspect is applied.
            if(this.m_bUse)
            {
                this.m_cameraModel.orthographicSize = aspect;
                // The resulting draw order runs from Default at -1, through any other layer at 0
                // and UI at 1, to SceneProjecting at 30 and Tips at 50. Cameras with a higher
                // depth render later, on top.
                if(string.Equals(layerName, "Default"))
                {
                    this.m_cameraModel.depth = -1f;
                }
                else if(string.Equals(layerName, "UI"))
                {
                    this.m_cameraModel.depth = 1f;
                }
                else if(string.Equals(layerName, "SceneProjecting"))
                {
                    this.m_cameraModel.depth = 30f;
                }
                else if(string.Equals(layerName, "Tips"))
                {
                    this.m_cameraModel.depth = 50f;
                }
                else
                {
                    this.m_cameraModel.depth = 0f;
                }
            }
            this.m_cameraModel.aspect = aspect;
            this.m_cameraModel.ResetAspect();
        }
    }
}
