/*
 * Physics raycasts against the terrain mask from GameLayer. HasObstacles casts from the source,
 * raised by an offset, toward the target. It reports a hit on any terrain other than the two
 * transforms themselves. RaycastPosition drops a ray straight down from height kRayOffsetY to find
 * the ground height at a point.
 */
using UnityEngine;


/// <summary>
/// 射线检测
/// </summary>
public class RayCheck
{
    /// <summary>位置检测Y轴高度</summary>
    public const float kRayOffsetY = 300f;
    /// <summary>位置检测Y轴高度</summary>
    public const float kMaxDistance = 500;

    public static void Clear()
    {
    }

    /// <summary>检测目标是否有障碍物</summary>
    public static bool HasObstacles(Transform source, Transform target)
    {
        return HasObstacles(source, target, new Vector3(0, 0.5f, 0));
    }

    /// <summary>检测目标是否有障碍物</summary>
    public static bool HasObstacles(Transform source, Transform target, Vector3 offset)
    {
        // A missing transform counts as no obstacle.
        if (source == null || target == null)
        {
            return false;
        }

        // The direction and length come from the unraised positions. The raised ray therefore runs
        // parallel to the line between the two transforms.
        Ray ray = new Ray(source.position + offset, Vector3.Normalize(target.position - source.position));
        float distance = Vector3.Distance(source.position, target.position);

        RaycastHit[] hitInfos = Physics.RaycastAll(ray.origin, ray.direction, distance, GameLayer.TerrainLayermask);
        foreach (RaycastHit hit in hitInfos)
        {
            if (hit.transform != source && hit.transform != target)
            {
                return true;
            }
        }

        return false;
    }

    public static Vector3 RaycastPosition(float x, float z)
    {
        Vector3 position = new Vector3(x, kRayOffsetY, z);
        return RaycastPosition(position);
    }

    public static Vector3 RaycastPosition(Vector3 position)
    {
        RaycastHit hit;
        if (Physics.Raycast(position, Vector3.down, out hit, kMaxDistance, GameLayer.TerrainLayermask))
        {
            // A hit places the point 0.2 units above the ground. A miss only logs a warning and
            // keeps the incoming height, which is 300 for the x, z overload.
            position.y = hit.point.y + 0.2f;
        }
        else
        {
            Print.LogWarning("the position beyound the map border! - " + position.ToString());
        }

        return position;
    }
}
