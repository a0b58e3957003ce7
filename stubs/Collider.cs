// Plain stand-in of the engine's Collider: not the engine. The host delivers trigger contacts with
// SendMessage("OnTriggerEnter", collider).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
