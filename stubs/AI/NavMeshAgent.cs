// Plain stand-in of the engine's NavMeshAgent: not the engine and no navigation mesh. Each frame
// it moves its object straight toward the destination at speed, until stoppingDistance from it.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination;
        bool m_HasPath;

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            m_HasPath = true;
            return true;
        }

        void Update()
        {
            float step = System.Math.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance);
            if (step > 0)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination, step);
            }
        }
    }
}
