/*
 * Counts frames and, once more than a second of real time has passed, writes the average frame
 * time and rate into a green GUIText child. The child is created lazily on the first report. The
 * frame counter and interval start reset after each report; fps is static, so all instances share
 * it.
 */
using UnityEngine;

public class FpsHelper : MonoBehaviour
{
    private GUIText gui;
    private static float fps = 0;
    private const float timeInterval = 1.0f;

    private float lastInterval;
    private int frames;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        // Layer 5 is Unity's built-in UI layer; the child created below copies it.
        gameObject.layer = 5;
    }

    void Update()
    {
        ++frames;
        if (Time.realtimeSinceStartup > lastInterval + timeInterval)
        {
            if (gui == null)
            {
                GameObject obj = new GameObject("FPS Display", new System.Type[] { typeof(GUIText) });
                obj.name = "FPS";
                obj.transform.SetParent(transform);
                obj.transform.position = new Vector3(50.0f / Screen.width, 10.0f / Screen.height, 0.0f);
                obj.layer = gameObject.layer;
                gui = obj.GetComponent<GUIText>();
                gui.pixelOffset = new Vector2(60.0f, 15.0f);
                gui.fontSize = 23;
                gui.color = Color.green;
            }
            // Example: 75 frames over 1.25 s give 60 FPS and 16.7 ms. Mathf.Max keeps the next
            // division finite if fps is 0.
            fps = (frames) / (Time.realtimeSinceStartup - lastInterval);
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";

            frames = 0;
            lastInterval = Time.realtimeSinceStartup;
        }
    }
}
