using UnityEngine;

namespace CameraRelated
{
    /// <summary>
    /// The player camera: follows target by the person's camera settings, or stands at one of the
    /// switch views. CamSwitch steps through following, each switch view, and following again.
    /// </summary>
    public class VehicleCamera : MonoBehaviour
    {
        public Transform target;
        public PersonSpecCamSettings m_Settings = new PersonSpecCamSettings();
        public Transform[] cameraSwitchView;

        int m_View = 0;

        public void CamSwitch()
        {
            m_View = (m_View + 1) % (cameraSwitchView.Length + 1);
        }

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }
            if (m_View > 0)
            {
                transform.SetPositionAndRotation(cameraSwitchView[m_View - 1].position, cameraSwitchView[m_View - 1].rotation);
                return;
            }
            // The camera stands distance behind the target, turned angle degrees about it, and
            // height above it.
            Vector3 behind = target.rotation * Quaternion.Euler(0, m_Settings.angle, 0) * new Vector3(0, 0, -m_Settings.distance);
            transform.position = target.position + behind + new Vector3(0, m_Settings.height, 0);
            transform.LookAt(target);
        }
    }
}
