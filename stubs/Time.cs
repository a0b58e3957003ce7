// Plain stand-in of the engine's Time: not the engine. Engine.Frame advances it.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;

        public static float timeScale = 1;
        public static float deltaTime;
    }
}
