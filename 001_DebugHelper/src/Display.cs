/*
 * Keeps a static, size-capped list of log lines fed by Push and draws a scrollable window of them
 * with Unity's immediate-mode GUI. OnGUI either pins the scroll offset to the newest line when
 * synchroToggle is on, or lets a mouse drag move it. Then, on Repaint, it clamps the window
 * through CheckRect and labels only the rows that fit. The list and the toggles are static, so
 * every instance shares them, as do callers such as Print.MergeDateTime.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 信息展示
/// </summary>
public class Display : MonoBehaviour
{
    public static bool logToggle = false;//日志开关
    public static int logCountLimit = 9999;//日志条数限制
    private static List<string> logInfos = new List<string>();//日志数组
    public static bool displayToggle = false;//显示开关
    public static bool synchroToggle = false;//同步显示最新日志
    public Vector2 position = new Vector2(0, Screen.height);//窗口位置
    public Vector2 size = new Vector2(Screen.width, Screen.height);//窗口大小
    public int offsetY = 0;//日志偏移
    public int labelHeight = 20;//每个日志标签高度
    public Vector3 lastPosition = Vector3.zero;//最后滑动点击位置

    /// <summary>
    /// 添加信息
    /// </summary>
    /// <param name="text"></param>
    public static void Push(string text)
    {
        logInfos.Add(text);
        CheckInfo();
    }

    private void Start()
    {
    }

    private void OnGUI()
    {
        //日志开关
        if (!logToggle)
            return;

        //同步显示最后一行信息
        if (synchroToggle)
        {
            // Puts the last line at the bottom of the window, e.g. 50 lines × 20 px − 200 px
            // height gives an offset of 800.
            offsetY = logInfos.Count * labelHeight - (int)size.y;
        }
        //手动查看日志
        else if (Input.GetMouseButton(0))
        {
            // The first frame of a press only records the anchor point; later frames add the
            // vertical mouse travel to offsetY and move the anchor.
            if (Input.GetMouseButtonDown(0))
            {
                //记录开始位置
                lastPosition = Input.mousePosition;
            }
            else
            {
                //移动了多少距离
                offsetY += (int)(Input.mousePosition.y - lastPosition.y);
                lastPosition = Input.mousePosition;
            }
        }

        //描绘
        if (Event.current.type == EventType.Repaint)
        {
            //显示日志
            if (displayToggle)
            {
                //校正区域
                CheckRect();
                // Index of the first visible line, e.g. offsetY 45 with 20 px labels gives 2.
                int firIndex = offsetY / labelHeight;
                if (firIndex < 0)
                    firIndex = 0;//临界

                //显示所有顶出的记录
                int labelCount = (int)size.y / labelHeight;
                int lstIndex = firIndex + labelCount;
                // Near the end of the list the visible count shrinks so the loop never indexes
                // past logInfos.
                if (lstIndex > logInfos.Count)
                {
                    lstIndex = logInfos.Count;
                    labelCount = lstIndex - firIndex;
                }

                // Remainder within one row, e.g. 45 % 20 = 5, used to shift rows by less than a
                // full label.
                int tmpoffsetY = offsetY % labelHeight;

                //每个label的位置大小
                Rect rect = new Rect();
                rect.x = position.x;
                // Rows are stacked from labelCount rows above position.y, shifted by the
                // remainder, and each following row moves down by labelHeight.
                rect.y = position.y - tmpoffsetY - labelCount * labelHeight;
                rect.width = size.x;
                rect.height = labelHeight;

                for (int i = firIndex; i < lstIndex; i++)
                {
                    GUI.Label(rect, logInfos[i]);
                    rect.y += labelHeight;
                }
            }
        }
    }

    private void OnDestroy()
    {
    }

    private static void CheckInfo()
    {
        // A negative limit is treated as zero, and zero turns trimming off.
        if (logCountLimit < 0)
            logCountLimit = 0;
        if (logCountLimit > 0)
        {
            // The oldest lines are removed from the front until the count fits the limit.
            while (logInfos.Count > logCountLimit)
            {
                logInfos.RemoveAt(0);
            }
        }
    }

    private void CheckRect()
    {
        if (size.x < 200)
            size.x = 200;
        if (size.y < 200)
            size.y = 200;
        if (offsetY < 0)
            offsetY = 0;
        // The upper clamp runs after the zero clamp, so a list shorter than the window leaves
        // offsetY negative; OnGUI then resets firIndex to 0.
        int maxOffsetY = logInfos.Count * labelHeight - (int)size.y;
        if (offsetY > maxOffsetY)
            offsetY = maxOffsetY;

        if (labelHeight < 20)
            labelHeight = 20;
    }
}
