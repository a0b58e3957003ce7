using UnityEngine;
using UnityEngine.AI;

namespace Virtual.AI
{
    /// <summary>
    /// Walks an AI character with its NavMeshAgent: follows a target, re-aimed each frame, or
    /// patrols its points in turn while isPetrolling.
    /// </summary>
    public class HumanAIMovement : MonoBehaviour
    {
        public Transform[] m_PatrolPoints;
        public float m_RunSpeed = 5f;
        [HideInInspector]
        public bool isPetrolling = false;

        Transform m_Target;
        Vector3 m_Offset;
        int m_PatrolPoint;

        public void setDestination(Transform target)
        {
            setDestination(target, Vector3.zero, 0f);
        }

        public void setDestination(Transform target, float stop)
        {
            setDestination(target, Vector3.zero, stop);
        }

        /// <summary>
        /// Follows target plus offset and stops stop units from it; a patrol ends here.
        /// </summary>
        public void setDestination(Transform target, Vector3 offset, float stop)
        {
            m_Target = target;
            m_Offset = offset;
            // Giving a target ends any patrol.
            isPetrolling = false;
            GetComponent<NavMeshAgent>().stoppingDistance = stop;
        }

        public void Run()
        {
            GetComponent<NavMeshAgent>().speed = m_RunSpeed;
            GetComponent<Animator>().SetBool("run", true);
        }

        /// <summary>
        /// This does not turn patrolling on; the caller sets isPetrolling. The target is cleared so
        /// the agent stops following it, and the patrol restarts at the first point.
        /// </summary>
        public void PetrollingSetUp()
        {
            m_Target = null;
            m_PatrolPoint = 0;
            GetComponent<NavMeshAgent>().stoppingDistance = 0f;
        }

        public void ActivateAI()
        {
            GetComponent<NavMeshAgent>().enabled = true;
            enabled = true;
        }

        public void DeactivateAI()
        {
            GetComponent<NavMeshAgent>().enabled = false;
            enabled = false;
        }

        void Update()
        {
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            // SetDestination needs an enabled agent, so a deactivated character stops here.
            if (!agent.enabled)
            {
                return;
            }
            // With no patrol points, a patrolling character falls through to following its target,
            // if it has one.
            if (isPetrolling && m_PatrolPoints.Length > 0)
            {
                // Within 0.1 units a point counts as reached; the index wraps, so two points go 0,
                // 1, 0.
                if (Vector3.Distance(transform.position, m_PatrolPoints[m_PatrolPoint].position) < 0.1f)
                {
                    m_PatrolPoint = (m_PatrolPoint + 1) % m_PatrolPoints.Length;
                }
                agent.SetDestination(m_PatrolPoints[m_PatrolPoint].position);
            }
            else if (m_Target != null)
            {
                // Re-aimed every frame, so a moving target is followed.
                agent.SetDestination(m_Target.position + m_Offset);
            }
        }
    }
}
