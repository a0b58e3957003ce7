// Plain stand-in of the engine's AvatarIKGoal: not the engine.
namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }
}
