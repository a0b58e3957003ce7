/*
 * Each LateUpdate adds m_Speed degrees per second to m_Angle, then places the camera m_Distance
 * away and m_Height above player at that yaw.
 */
using UnityEngine;

namespace CameraRelated
{
    /// <summary>
    /// Circles the camera around player, looking at it.
    /// </summary>
    public class RotateAroundObject : MonoBehaviour
    {
        public Transform player;
        public float m_Speed = 20f;
        public float m_Distance = 4f;
        public float m_Height = 2f;

        float m_Angle = 0f;

        void LateUpdate()
        {
            // At 20 degrees a second, one circle takes 18 seconds.
            m_Angle += m_Speed * Time.deltaTime;
            transform.position = player.position + Quaternion.Euler(0, m_Angle, 0) * new Vector3(0, m_Height, -m_Distance);
            transform.LookAt(player);
        }
    }
}
