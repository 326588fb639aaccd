/*
 * Turns this object every frame to face Target, whenever one is set.
 */
using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
	public Transform Target;

	void Update ()
	{
		if (Target != null)
		{
			transform.LookAt(Target);
		}
	}
}
