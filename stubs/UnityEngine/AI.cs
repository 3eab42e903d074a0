// Stand-in for the Unity engine, not Unity's own code: a NavMeshAgent that walks straight to its
// destination at its speed, turning to face the way it goes; there is no navigation mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 _destination;
        bool hasPath;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool pathPending => false;

        public Vector3 destination
        {
            get => _destination;
            set { _destination = value; hasPath = true; }
        }

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, _destination) : 0f;

        /// <summary>Moves at once and drops the path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasPath = false;
            return true;
        }

        internal void Move(float seconds)
        {
            if (!hasPath || isStopped) return;
            Vector3 way = _destination - transform.position;
            float step = speed * seconds;
            if (way.magnitude <= step)
            {
                transform.position = _destination;
                return;
            }
            transform.position += way.normalized * step;
            var flat = new Vector3(way.x, 0, way.z);
            if (flat.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
