/*
 * Tests whether two 2D points differ by no more than a range on each axis, 0.01 by default.
 */
using UnityEngine;

public class Vector2Ref {
	public static bool ApproachTo(Vector2 point1 , Vector2 point2) {
		return ApproachTo(point1, point2 , 0.01f);
	}

	public static bool ApproachTo(Vector2 point1, Vector2 point2 , float range) {
		return Mathf.Abs(point1.x-point2.x) <= range && Mathf.Abs(point1.y-point2.y) <= range; 
	}
}
