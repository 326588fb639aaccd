// Stand-in for the Unity engine's navigation (UnityEngine.AI): a flat floor where every point is on
// the mesh and agents walk straight to their destination at their speed. Not Unity: just enough to
// run the project.
namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
    }

    public class NavMeshPath
    {
        internal Vector3[] points = new Vector3[0];

        public Vector3[] corners
        {
            get { return points; }
        }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always reports a hit, with y set to 0, ignoring maxDistance and areaMask; Unity
            // returns false when no mesh point lies within maxDistance.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), hit = true };
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.points = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float radius;
        public float height;
        public float baseOffset;
        public float angularSpeed;
        public float acceleration;
        public bool autoBraking;
        public ObstacleAvoidanceType obstacleAvoidanceType;
        public int avoidancePriority;
        public bool autoTraverseOffMeshLink;
        public bool autoRepath;
        private NavMeshPath current;
        private Vector3 target;
        private bool moving;

        public NavMeshPath path
        {
            get { return current; }
        }

        public bool pathPending
        {
            get { return false; }
        }

        public float remainingDistance
        {
            get { return moving ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public Vector3 desiredVelocity
        {
            get { return moving ? (target - transform.position).normalized * speed : Vector3.zero; }
        }

        public bool SetDestination(Vector3 destination)
        {
            target = destination;
            current = new NavMeshPath();
            NavMesh.CalculatePath(transform.position, destination, NavMesh.AllAreas, current);
            moving = true;
            return true;
        }

        internal override void EngineUpdate()
        {
            if (!moving)
                return;
            Vector3 to = target - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= Mathf.Max(step, stoppingDistance))
            {
                if (to.magnitude <= step)
                    transform.position = target;
                moving = false;
                return;
            }
            // Moves at full speed at once and turns instantly, where Unity's agent uses
            // acceleration and angularSpeed.
            transform.position += to.normalized * step;
            transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
        }
    }
}
