/*
 * Orbits the camera around a target with the mouse. Start seeds yaw and pitch from the current
 * rotation. Each LateUpdate adds mouse movement to those angles, clamps the pitch, and places the
 * camera distance units behind the target along that rotation.
 */
using UnityEngine;


[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class OrbitCam : MonoBehaviour
{
    
    public Transform target;
    
    private float x;
    
    private float y;
    
    public float distance = 10f;
    
    public float xSpeed = 250f;
    
    public float ySpeed = 120f;
    
    public int yMinLimit = -20;
    
    public int yMaxLimit = 80;
    
    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps the angle by only one turn before clamping, so -380 becomes -20.
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }
    
    public void LateUpdate()
    {
        if(this.target != null)
        {
            // The fixed 0.02 factor scales each frame's mouse axis value together with the speed.
            this.x += Input.GetAxis("Mouse X") * this.xSpeed * 0.02f;
            this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
            this.y = OrbitCam.ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
            Quaternion rotation = Quaternion.Euler(this.y, this.x, 0f);
            // Rotating the offset (0, 0, -distance) puts the camera behind the target along its
            // view direction, so it faces the target.
            Vector3 position = rotation * new Vector3(0f, 0f, -this.distance) + this.target.position;
            base.transform.rotation = rotation;
            base.transform.position = position;
        }
    }
    
    public void Start()
    {
        Vector3 eulerAngles = base.transform.eulerAngles;
        this.x = eulerAngles.y;
        this.y = eulerAngles.x;
        // Freezing rotation stops physics from turning the camera against the orbit.
        if(base.GetComponent<Rigidbody>() != null)
        {
            base.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
