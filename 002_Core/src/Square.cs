/*
 * Small vector helpers. SquareXZ gives the squared distance on the ground plane and ignores
 * height. DeltaV3 and DeltaV2 blend two vectors linearly by delta without clamping it, so a delta
 * of 0.5 gives the midpoint.
 */
using UnityEngine;


/// <summary>
/// 平方函数
/// </summary>
public class Square
{
    /// <summary>求XZ平面距离的平方</summary>
    public static float SquareXZ(Vector3 position0, Vector3 position1)
    {
        float x = position0.x - position1.x;
        float z = position0.z - position1.z;
        return x * x + z * z;
    }

    public static Vector3 DeltaV3(float delta, Vector3 current, Vector3 next)
    {
        return (1f - delta) * current + delta * next;
    }

    public static Vector2 DeltaV2(float delta, Vector2 current, Vector2 next)
    {
        return (1f - delta) * current + delta * next;
    }

}
