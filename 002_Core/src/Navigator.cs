/*
 * Replaces the interpolated movement of MoveAgent with Unity's NavMeshAgent, which steers the
 * object itself. Initiate finds or adds the agent, configures it and leaves it disabled. Move
 * computes a path, adjusts the stopping distance and enables the agent with the new destination.
 * UpdatePosition watches for arrival and calls Stop, which disables the agent again. Completed
 * simply reports whether the agent is disabled, so its enabled state serves as the busy flag.
 */
using UnityEngine;
using UnityEngine.AI;

public class Navigator : MoveAgent
{
    private NavMeshAgent nma;
    private NavMeshPath nmp;

    public NavMeshAgent NMA { get { return nma; } }

    /// <summary>
    /// Only updates the agent's speed; unlike the base class, it does not re-issue the current
    /// trip.
    /// </summary>
    public override void SetSpeed(float _speed)
    {
        if (speed != _speed)
        {
            speed = _speed;

            if (nma != null)
                nma.speed = speed;
        }
    }

    public override bool Completed
    {
        get { return nma != null ? nma.enabled == false : true; }
    }

    private void Start()
    {
        if (Uninitiated)
        {
            Initiate();
        }
    }

    public override void UpdatePosition()
    {
        if (nma != null)
        {
            if (nma.enabled)
            {
                // All three must hold: no path still being computed, within the stopping distance,
                // and no remaining steering velocity; the base class's interpolation is not run
                // here.
                if (nma.pathPending == false &&
                    nma.remainingDistance <= nma.stoppingDistance &&
                    nma.desiredVelocity == Vector3.zero)
                {
                    Stop();
                }
            }
        }
    }

    public override void Initiate()
    {
        initiate = true;

        if (nma == null)
        {
            // Whether found or added, the agent gets these settings and stays disabled until the
            // first Move.
            nma = GetComponent<NavMeshAgent>();
            if (nma == null) nma = gameObject.AddComponent<NavMeshAgent>();

            nma.radius = 0.25f;
            nma.height = 2.0f;
            nma.baseOffset = 0.0f;
            nma.speed = 3.5f;
            nma.angularSpeed = 720.0f;
            nma.acceleration = 360.0f;
            nma.stoppingDistance = 0.0f;
            nma.autoBraking = true;
            nma.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            nma.avoidancePriority = 50;
            nma.autoTraverseOffMeshLink = true;
            nma.autoRepath = true;
            nma.enabled = false;
        }

        if (nmp == null)
        {
            nmp = new NavMeshPath();
        }

    }

    public override void Move(Vector3 _destination, float _speed, float _stoppingDistance)
    {
        // Destination and speed are stored even when the agent or path object is missing, in which
        // case nothing moves.
        destination = _destination;
        speed = _speed;
        stoppingDistance = _stoppingDistance;

        if(nmp == null || nma == null)
            return;
        
        if (nma.speed != _speed)
            nma.speed = _speed;

        if (CalcPath(destination))
        {
            if (nmp.corners == null)
                return;
            
            // Compares the XZ gap between the requested destination and the last corner of the
            // computed path.
            int n = nmp.corners.Length - 1;

            if(n < 0)
                return;

            Vector2 pa0 = new Vector2(destination.x, destination.z);
            Vector2 pa1 = new Vector2(nmp.corners[n].x, nmp.corners[n].z);
            
            float distance = Vector2.Distance(pa0, pa1);
            // The gap is subtracted from the stopping distance: a stopping distance of 2 with a
            // gap of 0.5 leaves 1.5, while a gap of 3 leaves 0.
            if(distance > stoppingDistance)
                stoppingDistance = 0.0f;
            else
                stoppingDistance -= distance;

        }
        else
        {
            if (nma.enabled)
                nma.enabled = false;
            
            Print.Log("[" + transform.name + "] coord:(" + destination + ") invalid! ");
        }

        if (nma.enabled == false)
        {
            nma.enabled = true;
        }

        // The agent plans its own route from here; nmp serves only the stopping-distance
        // adjustment above.
        nma.SetDestination(destination);

        if (nma.stoppingDistance != stoppingDistance)
            nma.stoppingDistance = stoppingDistance;
    }

    public bool NextPosition(ref Vector3 position)
    {
        if (nma == null || nma.enabled == false)
            return false;

        // Corner 0 is the agent's start, so corner 1 is the next point it heads for; a path with
        // one corner returns false and leaves position unchanged.
        if (nma.path != null && nma.path.corners.Length > 0)
        {
            if (nma.path.corners.Length > 1)
            {
                position = nma.path.corners[1];

                return true;
            }
        }

        return false;
    }

    public override void Stop()
    {
        if (nma != null)
        {
            if (nma.enabled)
            {
                // Disabling the agent both halts it and makes Completed true.
                nma.enabled = false;
            }
        }
    }

    private bool CalcPath(Vector3 position)
    {
        if (nma == null)
            return false;

        // The agent is switched on before the path is computed into the shared nmp, so any call
        // that finds an agent leaves it enabled.
        if (!nma.enabled)
            nma.enabled = true;

        if (NavMesh.CalculatePath(transform.position, position, NavMesh.AllAreas, nmp))
        {
            return true;
        }
            
        return false;
    }
}
