/*
 * Static input helpers that decide whether a screen point counts as a UI hit or falls in the skill
 * area. The mouse check raycasts through the current EventSystem, and the canvas check uses one
 * canvas's GraphicRaycaster. The skill check compares the point against a bottom-right corner
 * cached in sVec2Skill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class EventHelper
{
    private static Vector2 sVec2Skill;
    /// <summary>
    /// 检查鼠标是否点击在UI对象上
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        if (EventSystem.current == null)
        {
            return false;
        }

        PointerEventData eventData = new PointerEventData(EventSystem.current);        // Current event source
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // Any currently selected UI object counts as a hit, even when the raycast found nothing
        // under the mouse.
        if(EventSystem.current.currentSelectedGameObject != null)
        {//click handle other ui elements
            return true;
        }
        return results.Count > 0;
    }
    public static bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);        // Current event source
        eventData.position = screenPosition;

        GraphicRaycaster gr = canvas.gameObject.GetComponent<GraphicRaycaster>();
        List<RaycastResult> results = new List<RaycastResult>();
        gr.Raycast(eventData, results);

        return results.Count > 0;
    }
    public static bool IsInSkillRange(Vector2 posIn)
    {
        // The corner is computed once, scaled from a 1280x720 layout. On a 1920x1080 screen it is
        // (1545, 360), so points with x >= 1545 and y <= 360 count as inside.
        if (sVec2Skill.x == 0)
        {
            //right down area
            sVec2Skill = new Vector2(((Screen.width * 1f) * 1030 / 1280), ((Screen.height * 1f) * 240 / 720));
        }

        if (posIn.x >= sVec2Skill.x && posIn.y <= sVec2Skill.y)
        {
            return true;
        }
        return false;
    }
}
