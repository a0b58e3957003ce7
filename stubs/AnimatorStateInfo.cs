// Plain stand-in of the engine's AnimatorStateInfo: not the engine.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public AnimatorStateInfo(float length)
        {
            this.length = length;
        }

        public float length { get; }
    }
}
