// Plain stand-in of the engine's AudioClip: not the engine; a name, no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
