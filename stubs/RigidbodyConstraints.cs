// Plain stand-in of the engine's RigidbodyConstraints: not the engine.
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }
}
