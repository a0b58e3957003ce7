using UnityEngine;

namespace Virtual
{
    /// <summary>
    /// The player's joystick movement; Stop halts the player.
    /// </summary>
    public class JoystickEvent : MonoBehaviour
    {
        public void Stop()
        {
            GetComponent<Animator>().SetFloat("speed", 0f);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
