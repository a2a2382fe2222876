// Plain stand-in for Unity's navigation (NavMesh, NavMeshAgent), written for this project. The
// code names these types without UnityEngine.AI, so they live in UnityEngine. The walkable area
// is one flat rectangle that a scene builder gives; agents walk straight to their destination.
namespace UnityEngine
{
    /// <summary>The walkable area as triangles.</summary>
    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    /// <summary>A point found on the walkable area.</summary>
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The way an agent goes: its start and its destination.</summary>
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Host-only: the corners of the walkable rectangle, at AreaMin.y.</summary>
        public static Vector3 AreaMin;
        public static Vector3 AreaMax;

        public static NavMeshTriangulation CalculateTriangulation()
        {
            NavMeshTriangulation area = new NavMeshTriangulation();
            area.vertices = new[] { AreaMin, new Vector3(AreaMax.x, AreaMin.y, AreaMin.z), new Vector3(AreaMax.x, AreaMin.y, AreaMax.z), new Vector3(AreaMin.x, AreaMin.y, AreaMax.z) };
            area.indices = new[] { 0, 1, 2, 0, 2, 3 };
            return area;
        }

        /// <summary>The nearest walkable point, if it is within maxDistance.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit.position = Nearest(sourcePosition);
            return Vector3.Distance(hit.position, sourcePosition) <= maxDistance;
        }

        internal static Vector3 Nearest(Vector3 position)
        {
            return new Vector3(Mathf.Clamp(position.x, AreaMin.x, AreaMax.x), AreaMin.y, Mathf.Clamp(position.z, AreaMin.z, AreaMax.z));
        }
    }

    /// <summary>Walks its object over the walkable area straight to the destination at speed, facing the way it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public NavMeshPath path = new NavMeshPath();
        private bool hasPath;
        private Vector3 destination;

        public float remainingDistance => hasPath ? Vector3.Distance(NavMesh.Nearest(transform.position), destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = NavMesh.Nearest(target);
            hasPath = true;
            path.corners = new[] { NavMesh.Nearest(transform.position), destination };
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            path.corners = new Vector3[0];
        }

        private void Update()
        {
            if (!hasPath)
            {
                return;
            }
            Vector3 position = NavMesh.Nearest(transform.position);
            Vector3 way = destination - position;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                position = destination;
            }
            else
            {
                position += way.normalized * step;
                transform.rotation = Quaternion.LookRotation(way);
            }
            transform.position = position;
            path.corners[0] = position;
        }
    }
}
