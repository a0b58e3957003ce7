// Plain stand-in of the engine's Behaviour: not the engine, only what the game's scripts call.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool m_Started;
    }
}
