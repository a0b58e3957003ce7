using UnityEngine;

namespace CameraRelated
{
    /// <summary>
    /// Follows the bike from behind while the player rides it.
    /// </summary>
    public class BikeCamera : MonoBehaviour
    {
        public Transform m_Bike;
        public Vector3 m_Offset = new Vector3(0, 2.5f, -5f);

        void LateUpdate()
        {
            transform.position = m_Bike.position + m_Bike.rotation * m_Offset;
            transform.LookAt(m_Bike);
        }
    }
}
