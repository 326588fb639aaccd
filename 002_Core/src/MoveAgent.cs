/*
 * Moves a Unity object toward a target, either in a straight line or along a list of waypoints,
 * and Update drives position and rotation through two interpolators each frame. Move starts a
 * direct trip. Path asks NavCheck for a waypoint list and walks it, restarting both interpolators
 * at each waypoint. Both interpolators are built in Initiate, which Start calls unless it has
 * already run; before that, Move, Path and Stop only record state and Completed reports true. A
 * separate local bounds box, sized by InitCollider, is exposed together with an on/off flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveAgent : MonoBehaviour
{
    /// <summary>
    /// Created in Initiate; every movement method checks both for null, so calls made before Start
    /// leave the transform untouched.
    /// </summary>
    private LerpPosition lerpPosition;
    private LerpRotation lerpRotation;

    protected float speed;
    protected float stoppingDistance;
    /// <summary>
    /// Kept in step with stoppingDistance so that arrival on a direct move compares squared XZ
    /// distances; a stopping distance of 0.5 gives 0.25.
    /// </summary>
    protected float stoppingDistanceSquare;
    /// <summary>
    /// Index of the waypoint being approached: 0 whenever path is empty, and 1 right after a
    /// successful Path.
    /// </summary>
    private int pathIndex;

    protected bool initiate;
    /// <summary>
    /// Local to the object: boundsCenter offsets its center by transform.position, and InitCollider
    /// sets its size.
    /// </summary>
    protected Bounds _bounds = new Bounds();
    protected bool _boundsEnable = true;
    public bool boundsEnable { get { return _boundsEnable; } }
    public Vector3 boundsCenter { get { return _bounds.center + transform.position; } }
    public Vector3 boundsSize { get { return _bounds.size; } }

    protected Vector3 destination = Vector3.zero;
    public Vector3 Destination { get { return destination; } }

    private List<Vector3> path = new List<Vector3>();

    public virtual void SetSpeed(float _speed)
    {
        // Only a real change restarts travel: the current trip is re-issued to the same
        // destination, recomputing the waypoint list when one is active, so interpolation restarts
        // from the current position.
        if(speed != _speed)
        {
            speed = _speed;

            if (path.Count > 0)
                Path(destination, speed, stoppingDistance);
            else
                Move(destination, speed, stoppingDistance);

        }
    }

    public virtual bool Completed
    {
        get
        {
            // Done means no waypoints are left and both interpolators have finished; without
            // interpolators nothing can run, so it counts as done.
            if (lerpPosition != null && lerpRotation != null)
                return path.Count == 0 && lerpPosition.IsCompleted() && lerpRotation.IsCompleted();

            return true;
        }
    }

    protected bool Initiated { get { return initiate; } }
    protected bool Uninitiated { get { return initiate == false; } }

    private void Start()
    {
        if (Uninitiated)
        {
            Initiate();
        }
    }

    private void Update()
    {
        UpdatePosition();
    }

    public virtual void UpdatePosition()
    {
        if(lerpPosition != null && lerpRotation != null)
        {
            if (lerpPosition.UnCompleted())
            {
                // With RaycastY the interpolated height is discarded and replaced by the point
                // RayCheck returns for the same x and z.
                if (lerpPosition.RaycastY)
                {
                    Vector3 position = lerpPosition.Update();
                    position = RayCheck.RaycastPosition(position.x, position.z);
                    transform.position = position;
                }
                else
                    transform.position = lerpPosition.Update();

                if (path.Count > 0)
                {
                    // Arrival on a path uses the whole remaining XZ length along the route, so the
                    // agent stops stoppingDistance short measured along the waypoints.
                    float distance = CalcRemainDistanceXZ();

                    if (distance <= stoppingDistance)
                    {
                        // Re-initialising at the current position ends the interpolation, and the
                        // path is dropped so Completed can become true.
                        lerpPosition.Init(transform.position);
                        path.Clear();
                        pathIndex = 0;
                    }

                    else if (Vector3Ref.ApproachToXZ(transform.position, path[pathIndex]))
                    {
                        // Waypoint reached: advance and restart both interpolators toward the next
                        // one; past the last entry the path is simply cleared.
                        pathIndex++;
                        if (pathIndex < path.Count)
                        {
                            lerpPosition.Start(transform, path[pathIndex], speed);
                            lerpRotation.Start(transform, path[pathIndex], 720.0f);
                        }
                        else
                        {
                            path.Clear();
                            pathIndex = 0;
                        }
                    }
                }
                else
                {
                    // On a direct move, squared XZ distance against stoppingDistanceSquare avoids
                    // a square root, and it can end the interpolation before it reaches the
                    // destination itself.
                    float destinationSquare = Vector3Ref.SqrMagnitudeXZ(transform.position, destination);
                    
                    // 목표 위치에 도착
                    if (destinationSquare <= stoppingDistanceSquare)
                    {
                        lerpPosition.Init(transform.position);
                    }
                }

            }

            // Rotation advances on its own and keeps running after position has stopped.
            if (lerpRotation.UnCompleted())
            {
                transform.eulerAngles = lerpRotation.Update();
            }
        }
    }

    public virtual void Initiate()
    {
        initiate = true;
        if (lerpPosition == null)
        {
            lerpPosition = new LerpPosition(transform.position);
        }

        if (lerpRotation == null)
        {
            lerpRotation = new LerpRotation(transform.eulerAngles);
        }
    }

    public void InitCollider()
    {
        InitCollider(0.5f, 1.75f, 0.5f);
    }

    public void InitCollider(float _x, float _y, float _z)
    {
        // Sizes are scaled per axis and the box rests on the object's origin; the defaults 0.5,
        // 1.75, 0.5 give a size of 1.25 × 2.625 × 1.25 with a center height of 1.3125.
        float sizeX = _x * 2.5f;
        float sizeY = _y * 1.5f;
        float sizeZ = _z * 2.5f;
        _bounds.center = new Vector3(0, sizeY / 2, 0);
        _bounds.size = new Vector3(sizeX, sizeY, sizeZ);
    }

    public void EnableCollider(bool _enable)
    {
        _boundsEnable = _enable;
    }

    public virtual void Path(Vector3 _destination, float _speed, float _stoppingDistance)
    {
        // The old waypoints and index are copied first so that a failed lookup can restore them.
        List<Vector3> oldPath = new List<Vector3>(path);
        int oldIndex = pathIndex;
        if (path.Count > 0)
        {
            path.Clear();
            pathIndex = 0;
        }

        // Fewer than two points means no usable path (index 0 is the start), and the previous
        // path, destination and speed stay in place.
        NavCheck.TryCalcPath(transform.position, _destination, ref path);
        if(path.Count < 2)
        {
            path = oldPath;
            pathIndex = oldIndex;
            return;
        }

        destination = _destination;
        speed = _speed;
        stoppingDistance = _stoppingDistance;
        stoppingDistanceSquare = _stoppingDistance * _stoppingDistance;
        // Travel begins at entry 1, and rotation turns toward each waypoint rather than toward the
        // final destination.
        pathIndex++;

        if (lerpPosition != null && lerpRotation != null)
        {
            lerpPosition.Start(transform, path[pathIndex], speed);
            lerpRotation.Start(transform, path[pathIndex], 720.0f);
        }
    }

    public virtual void Move(Vector3 _destination, float _speed, float _stoppingDistance)
    {
        // A direct move discards any active waypoint list, so UpdatePosition takes the
        // straight-line branch.
        if (path.Count > 0)
        {
            path.Clear();
            pathIndex = 0;
        }

        destination = _destination;
        speed = _speed;
        stoppingDistance = _stoppingDistance;
        stoppingDistanceSquare = _stoppingDistance * _stoppingDistance;

        if (lerpPosition != null && lerpRotation != null)
        {
            lerpPosition.Start(transform, _destination, speed);
            lerpRotation.Start(transform, _destination, 720.0f);
        }
    }

    public virtual void Stop()
    {
        if (path.Count > 0)
        {
            path.Clear();
            pathIndex = 0;
        }

        if (lerpPosition != null && lerpRotation != null)
        {
            // Stop leaves destination and speed untouched, so a later SetSpeed with a new value
            // restarts the last trip.
            lerpPosition.Stop();
            lerpRotation.Stop();
        }
    }

    public float CalcRemainDistanceXZ()
    {
        if (path.Count > 0)
        {
            // Adds the leg to the current waypoint to every later segment: standing at (0,0,0),
            // heading to (3,0,0) with a final point of (3,0,4), it returns 3 + 4 = 7.
            float distance = Vector3Ref.DistanceXZ(transform.position, path[pathIndex]);
            for (int n = pathIndex; n < path.Count - 1; n++)
            {
                distance += Vector3Ref.DistanceXZ(path[n], path[n + 1]);
            }
            return distance;
        }
        else
            return Vector3Ref.DistanceXZ(transform.position, destination);
    }
}
