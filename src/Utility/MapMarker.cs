using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Shows this object's minimap icon while isActive is set.
    /// </summary>
    public class MapMarker : MonoBehaviour
    {
        public bool isActive;
        public GameObject m_Icon;

        void Update()
        {
            if (m_Icon.activeSelf != isActive)
            {
                m_Icon.SetActive(isActive);
            }
        }
    }
}
