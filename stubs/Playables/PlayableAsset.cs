// Plain stand-in of the engine's timeline asset: not the engine; a length, no tracks.
namespace UnityEngine.Playables
{
    public class PlayableAsset : Object
    {
        public double duration;
    }
}
