// Plain stand-in of the engine's timeline player: not the engine. It advances its time each frame
// until the asset's length.
namespace UnityEngine.Playables
{
    public sealed class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public double time;
        bool m_Playing;

        public double duration { get { return playableAsset != null ? playableAsset.duration : 0; } }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            time = 0;
            m_Playing = true;
        }

        void Update()
        {
            if (m_Playing)
            {
                time = System.Math.Min(duration, time + Time.deltaTime);
                m_Playing = time < duration;
            }
        }
    }
}
