using CameraRelated;
using Managers;
using UnityEngine;

namespace Virtual
{
    /// <summary>
    /// Sits on the bike: the player gets on and off with the bike's button (UseBike), and a
    /// passenger can be seated on the back seat, where it rides along.
    /// </summary>
    public class TakeLeaveVehicle : MonoBehaviour
    {
        public Transform m_Seat;
        public Transform m_BackSeat;

        HumanActions m_Actions = new HumanActions();
        bool m_IsRiding = false;

        public void UseBike()
        {
            LevelManager manager = LevelManager.instance;
            m_IsRiding = !m_IsRiding;
            if (m_IsRiding)
            {
                Seat(manager.m_Player, m_Seat);
            }
            else
            {
                m_Actions.GetUp(manager.m_Player);
                manager.m_Player.transform.SetParent(null);
            }
            manager.m_PlayerCamera.GetComponent<VehicleCamera>().enabled = !m_IsRiding;
            manager.m_PlayerCamera.GetComponent<BikeCamera>().enabled = m_IsRiding;
            manager.m_BikeCanas.SetActive(m_IsRiding);
            if (m_IsRiding)
            {
                manager.lbehaviours.PlayerSitOnVehicle();
            }
        }

        public void SitOnbike(GameObject person)
        {
            Seat(person, m_BackSeat);
        }

        void Seat(GameObject person, Transform seat)
        {
            m_Actions.SitDown(person, 0);
            person.transform.SetParent(seat);
            person.transform.SetPositionAndRotation(seat.position, seat.rotation);
        }
    }
}
