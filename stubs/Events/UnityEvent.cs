// Plain stand-in of the engine's UnityEvent: not the engine.
namespace UnityEngine.Events
{
    public class UnityEvent
    {
        UnityAction m_Calls;

        public void AddListener(UnityAction call) { m_Calls += call; }
        public void Invoke() { m_Calls?.Invoke(); }
    }
}
