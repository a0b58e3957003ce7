// Plain stand-in of the engine's Sprite: not the engine; a name, no art.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
