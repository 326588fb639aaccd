/*
 * Wraps Unity's NavMesh queries for snapping points onto the navigation mesh and for planning
 * paths between them. Each overload that takes x and z first finds the ground height with
 * RayCheck.RaycastPosition, raises it by kNavOffsetY, and hands the point to its Vector3 overload.
 * Sampling searches up to kMaxDistance for the nearest navmesh point. The path methods use
 * NavMesh.CalculatePath over all areas. On failure the plain methods return a fallback: the input
 * point, null or float.MaxValue. The Try methods also return whether the query succeeded and write
 * the fallback into their out or ref argument.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;


/// <summary>
/// 导航检测
/// </summary>
public class NavCheck
{
    /// <summary>位置检测Y轴偏移</summary>
    public const float kNavOffsetY = 0.5f;
    /// <summary>位置检测Y轴高度</summary>
    public const float kMaxDistance = 500;

    /// <summary>求最靠近的位置（总是返回合法的position）</summary>
    public static Vector3 SamplePosition(float x, float z)
    {
        var position = RayCheck.RaycastPosition(x, z);
        position.y += kNavOffsetY;
        return NavCheck.SamplePosition(position);
    }
    /// <summary>求最靠近的位置（总是返回合法的position）</summary>
    public static Vector3 SamplePosition(Vector3 position)
    {
        NavMeshHit hit = new NavMeshHit();
        // If no navmesh point lies within kMaxDistance, the input point comes back unchanged, so
        // the result is not always on the mesh.
        if (NavMesh.SamplePosition(position, out hit, kMaxDistance, NavMesh.AllAreas))
        {
            return hit.position;
        }
        else
        {
            return position;
        }
    }
    /// <summary>求最靠近的位置（总是返回合法的position）</summary>
    public static bool TrySamplePosition(float x, float z, out Vector3 outPosition)
    {
        var position = RayCheck.RaycastPosition(x, z);
        position.y += kNavOffsetY;
        return NavCheck.TrySamplePosition(position, out outPosition);
    }
    /// <summary>求最靠近的位置（总是返回合法的position）</summary>
    public static bool TrySamplePosition(Vector3 position, out Vector3 outPosition)
    {
        NavMeshHit hit = new NavMeshHit();
        if (NavMesh.SamplePosition(position, out hit, kMaxDistance, NavMesh.AllAreas))
        {
            outPosition = hit.position;
            return true;
        }
        else
        {
            outPosition = position;
            return false;
        }
    }

    /// <summary>求可抵达的目标位置（未必合法）（以防target在physics不足以射中）</summary>
    public static Vector3 RetargetPosition(Vector3 sourcePosition, float targetPositionX, float targetPositionZ)
    {
        var position = RayCheck.RaycastPosition(targetPositionX, targetPositionZ);
        position.y += kNavOffsetY;
        return NavCheck.RetargetPosition(sourcePosition, position);
    }
    /// <summary>求可抵达的目标位置（未必合法）（以防target在physics不足以射中）</summary>
    public static Vector3 RetargetPosition(Vector3 sourcePosition, Vector3 targetPosition)
    {
        var path = new NavMeshPath();
        // CalculatePath also succeeds for a partial path. In that case the last corner is the
        // closest reachable point, and that point becomes the new target.
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, path))
        {
            var corners = path.corners;
            return corners[corners.Length - 1];
        }
        else
        {
            // If no path exists at all, the requested target is returned as it is.
            return targetPosition;
        }
    }

    /// <summary>求可抵达的目标位置（未必合法）（以防target在physics不足以射中）</summary>
    public static bool TryRetargetPosition(Vector3 sourcePosition, float targetPositionX, float targetPositionZ, out Vector3 outPosition)
    {
        var position = RayCheck.RaycastPosition(targetPositionX, targetPositionZ);
        position.y += kNavOffsetY;
        return NavCheck.TryRetargetPosition(sourcePosition, position, out outPosition);
    }
    /// <summary>求可抵达的目标位置（未必合法）（以防target在physics不足以射中）</summary>
    public static bool TryRetargetPosition(Vector3 sourcePosition, Vector3 targetPosition, out Vector3 outPosition)
    {
        var path = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, path))
        {
            var corners = path.corners;
            outPosition = corners[corners.Length - 1];
            return true;
        }
        else
        {
            outPosition = targetPosition;
            return false;
        }
    }

    /// <summary>计算路径点序列</summary>
    public static Vector3[] CalcPath(Vector3 sourcePosition, Vector3 targetPosition)
    {
        var path = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, path))
        {
            return path.corners;
        }
        else
        {
            // Callers get null, not an empty array, when no path is found.
            return null;
        }
    }

    /// <summary>计算路径点序列 执行错误与否（请优先处理这个）</summary>
    public static bool TryCalcPath(Vector3 sourcePosition, Vector3 targetPosition, ref List<Vector3> path)
    {
        var navPath = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, navPath))
        {
            // Corners are appended, so points already in the list stay in front of them. The list
            // must not be null. On failure the list is left untouched.
            path.AddRange(navPath.corners);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>计算路径点序列 执行错误与否</summary>
    public static bool TryCalcPath(Vector3 sourcePosition, Vector3 targetPosition, ref Vector3[] path)
    {
        var navPath = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, navPath))
        {
            // The array reference is replaced, not filled in. On failure, path keeps its previous
            // value.
            path = navPath.corners;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>计算 sourcePosition位置 到 targetPosition位置 通过NavMesh所需要的路径长度</summary>
    public static float CalcPathLength(Vector3 sourcePosition, Vector3 targetPosition)
    {
        var path = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, path))
        {
            float result = 0;
            // Sums the straight segments between consecutive corners. Example: corners (0,0,0),
            // (3,0,0) and (3,0,4) give 3 + 4 = 7. A path with a single corner gives 0.
            for (int i = 0; i < path.corners.Length - 1; i++)
            {
                result += Vector3.Distance(path.corners[i], path.corners[i + 1]);
            }
            return result;
        }
        else
        {
            // float.MaxValue stands for no path, since it is larger than any real length.
            return float.MaxValue;
        }
    }

    /// <summary>计算 sourcePosition位置 到 targetPosition位置 通过NavMesh所需要的路径长度 执行错误与否</summary>
    public static bool TryCalcPathLength(Vector3 sourcePosition, Vector3 targetPosition, out float pathLength)
    {
        var path = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, NavMesh.AllAreas, path))
        {
            pathLength = 0;
            for (int i = 0; i < path.corners.Length - 1; i++)
            {
                pathLength += Vector3.Distance(path.corners[i], path.corners[i + 1]);
            }
            return true;
        }
        else
        {
            // On failure, pathLength is set to float.MaxValue, just as CalcPathLength returns.
            pathLength = float.MaxValue;
            return false;
        }
    }
}
