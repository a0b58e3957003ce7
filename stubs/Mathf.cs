// Plain stand-in of the engine's Mathf: not the engine, only what the game's scripts call.
namespace UnityEngine
{
    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)System.Math.Floor(f);
        }
    }
}
