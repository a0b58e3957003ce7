// Plain stand-in of the engine's AudioSource: not the engine; it plays nothing and notes what it
// was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// Stand-in only: the clips played, oldest first.
        /// </summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            played.Add(clip);
            Debug.Log("Sound: " + (clip != null ? clip.name : "none"));
        }
    }
}
