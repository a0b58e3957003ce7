// Plain stand-in of the engine's Rigidbody: not the engine; there are no physics.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
    }
}
