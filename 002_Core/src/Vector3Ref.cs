/*
 * Planar distance and closeness checks that ignore the y axis, plus a closeness check on all three
 * axes.
 */
using UnityEngine;

public class Vector3Ref {
    public static Vector3 minScale = new Vector3(0.01f , 0.01f , 0.01f);

	/// <summary>
	/// Distance on the XZ plane only, so (0,5,0) to (3,-2,4) gives 5.
	/// </summary>
	public static float DistanceXZ(Vector3 position1 , Vector3 position2) {
		float dx = position1.x - position2.x;
		float dz = position1.z - position2.z;
		return Mathf.Sqrt(dx*dx + dz*dz);
	}

	/// <summary>
	/// Squared XZ distance, for comparisons that can skip the square root.
	/// </summary>
	public static float SqrMagnitudeXZ(Vector3 position1 , Vector3 position2) {
		float dx = position1.x - position2.x;
		float dz = position1.z - position2.z;
		return dx*dx + dz*dz;
	}
	
	public static bool ApproachToXZ(Vector3 position1 , Vector3 position2) {
		return ApproachToXZ(position1, position2 , 0.01f);
	}
	
	/// <summary>
	/// Each axis is checked on its own, so the accepted region is a square, not a circle. A
	/// difference of 0.01 on both x and z passes even though the distance is about 0.014.
	/// </summary>
	public static bool ApproachToXZ(Vector3 position1, Vector3 position2 , float range) {
		return Mathf.Abs(position1.x-position2.x) <= range && Mathf.Abs(position1.z-position2.z) <= range; 
	}
	
	public static bool ApproachTo(Vector3 position1 , Vector3 position2) {
		return ApproachTo(position1, position2 , 0.01f);
	}
	
	public static bool ApproachTo(Vector3 position1, Vector3 position2 , float range) {
		return Mathf.Abs(position1.x-position2.x) <= range && Mathf.Abs(position1.y-position2.y) <= range && Mathf.Abs(position1.z-position2.z) <= range; 
	}
}
