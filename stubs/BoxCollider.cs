// Plain stand-in of the engine's BoxCollider: not the engine.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
    }
}
