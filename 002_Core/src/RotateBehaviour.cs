/*
 * Spins this object each frame by RotationAmount, scaled by frame time.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
    
    public Vector3 RotationAmount;
    
    private void Update()
    {
        this.transform.Rotate(this.RotationAmount * Time.deltaTime);
    }
}
