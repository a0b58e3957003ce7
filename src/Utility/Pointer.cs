using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Sits on an "Arrow" child: turns each frame to point, or to LevelState.pointer when point is
    /// not set, and hides itself once the arrow is no longer needed.
    /// </summary>
    public class Pointer : MonoBehaviour
    {
        public Transform point;

        void Update()
        {
            if (!LevelState.isArrowNeeded())
            {
                gameObject.SetActive(false);
            }
            else if (point != null)
            {
                transform.LookAt(point);
            }
            else
            {
                transform.LookAt(LevelState.pointer);
            }
        }

        /// <summary>
        /// Aims through the shared LevelState.pointer, which others such as TakePassenger move.
        /// </summary>
        public void setPointer(Transform target)
        {
            point = null;
            LevelState.pointer = target.position;
        }
    }
}
