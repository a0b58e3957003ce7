// Plain stand-in of the engine's WaitForSeconds: not the engine. The wait counts scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
