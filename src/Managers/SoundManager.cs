using UnityEngine;

namespace Managers
{
    /// <summary>
    /// Plays the game's sound effects once through the AudioSource beside it.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Each value is the index of its clip in m_Clips.
        /// </summary>
        public enum FX
        {
            CAMERA_CLICK = 1
        }

        public static SoundManager instance;

        public AudioClip[] m_Clips;

        void Awake()
        {
            instance = this;
        }

        public void PlaySound(int clip)
        {
            GetComponent<AudioSource>().PlayOneShot(m_Clips[clip]);
        }

        public void PlaySound(FX effect)
        {
            PlaySound((int)effect);
        }
    }
}
